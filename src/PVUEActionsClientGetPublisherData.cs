/*
 * Fetches publisher-level key-value data from PlayFab. An empty keys array sends no key list, and
 * a filled one sends its entries as strings. The answer is split into two parallel string arrays,
 * Data_Keys and Data_Values. The call is asynchronous: success fills both arrays and finishes,
 * while failure fills error and sends errorEvent without finishing.
 */
using System.Collections.Generic;
using HutongGames.PlayMaker;
using PlayFab.ClientModels;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Client")]
    [Tooltip("Retrieves the key-value store of custom publisher settings.")]
    public class PVUEActionsClientGetPublisherData : FsmStateAction
    {
        [ActionSection("Request Properties")]
        [RequiredField]
        [Tooltip("Array of keys to get back data from the Publisher data blob, set by the admin tools.")]
		[ArrayEditor(VariableType.String)]
        public FsmArray keys;
		
        [ActionSection("Response Properties")]
        [ArrayEditor(VariableType.String)]
        [Tooltip("Publisher specific data for this title. Key of Key-Value Pair (Read Only)")]
		public FsmArray Data_Keys;
		
        [ArrayEditor(VariableType.String)]
        [Tooltip("Publisher specific data for this title. Value of Key-Value Pair. (Read Only)")]
		public FsmArray Data_Values;

        [ActionSection("Miscellaneous Properties")]
        [Tooltip("Gets the error string fired.")]
        public FsmString error;
        [Tooltip("Turn on the provide the debug info.")]
        public bool log;
        [Tooltip("Fire this event when a Login error is received.")]
        public FsmEvent errorEvent;

        public override void OnEnter()
        {
			// searchKeys stays null when the keys array is empty, so the request then carries no
			// key list instead of an empty one.
			List<string> searchKeys = null;
			if (keys.Values.Length != 0)
			{
				// Each value is read as a string, whatever array type holds them.
				searchKeys = new List<string>(System.Array.ConvertAll(keys.Values, value => value as string));
			}
			
            PlayFab.PlayFabClientAPI.GetPublisherData(new GetPublisherDataRequest()
            {
                Keys = searchKeys
            }, result =>
            {
                // Keys and Values of the same dictionary enumerate in matching order, so
                // Data_Keys[i] pairs with Data_Values[i]. For example, {a:"1", b:"2"} gives
                // ["a","b"] and ["1","2"].
                List<string> dataKeys = new List<string>(result.Data.Keys);
                Data_Keys.Values = dataKeys.ToArray();
                List<string> dataValues = new List<string>(result.Data.Values);
                Data_Values.Values = dataValues.ToArray();
                if (log == true)
                {
                    UnityEngine.Debug.Log("PVUELog - Getting Publisher Data was successful (Client)!");
                }
                Finish();
            }, errorCall =>
            {
                // This is logged regardless of log. The action stays in its state, and only
                // errorEvent leads out.
                UnityEngine.Debug.Log("PVUELog - There was an error Getting Publisher Data (Client)! The error is: '" + errorCall.Error + "'!");
                error.Value = errorCall.Error.ToString();
                Fsm.Event(errorEvent);
            }, null, null);
        }
    }
}
