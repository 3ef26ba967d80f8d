/*
 * Writes, overwrites and removes keys in a PlayFab shared group's data. OnEnter pairs Data_Keys
 * with Data_Values by index into a dictionary, collects KeysToRemove, and casts permission to
 * UserDataPermission. It then sends one asynchronous update. Success finishes the action, while
 * failure fills error and sends errorEvent without finishing.
 */
using System.Collections.Generic;
using HutongGames.PlayMaker;
using PlayFab.ClientModels;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Client")]
    [Tooltip("Adds, updates, and removes data keys for a shared group object. If the permission is set to Public, all fields updated or added in this call will be readable by users not in the group. By default, data permissions are set to Private. Regardless of the permission setting, only members of the group can update the data.")]
    public class PVUEActionsClientUpdateSharedGroupData : FsmStateAction
    {
        [ActionSection("Request Properties")]
        [RequiredField]
        [Tooltip("Unique identifier for the shared group.")]
        public FsmString shareGroupID;
		
		[ArrayEditor(VariableType.String)]
        [Tooltip("Key-value pairs to be written to the custom data. Key (String) in Key-Value pair.")]
		public FsmArray Data_Keys;
		
		[ArrayEditor(VariableType.String)]
        [Tooltip("Key-value pairs to be written to the custom data. Value (String) in Key-Value pair.")]
		public FsmArray Data_Values;

		[ArrayEditor(VariableType.String)]
        [Tooltip("Optional list of Data-keys to remove from UserData. Some SDKs cannot insert null-values into Data due to language constraints. Use this to delete the keys directly.")]
		public FsmArray KeysToRemove;

        [ObjectType(typeof(UserDataPermission))]
        [Tooltip("Permission to be applied to all user data keys in this request.")]
        public FsmEnum permission;

        [ActionSection("Miscellaneous Properties")]
        [Tooltip("Gets the error string fired.")]
        public FsmString error;
        [Tooltip("Turn on the provide the debug info.")]
        public bool log;
        [Tooltip("Fire this event when a Login error is received.")]
        public FsmEvent errorEvent;

        public override void OnEnter()
        {
			Dictionary<string, string> data = new Dictionary<string, string>();
			// Pairs are matched by index, so Data_Values needs at least as many entries as
			// Data_Keys or the indexing throws, and extra values are ignored. A repeated key makes
			// Dictionary.Add throw ArgumentException. A null key from a non-string entry makes it
			// throw ArgumentNullException.
			for(int i = 0; i < Data_Keys.Values.Length; i++)
			{
				string key = Data_Keys.Values[i] as string;
				string value = Data_Values.Values[i] as string;
				data.Add(key, value);
			}
			
			// An empty KeysToRemove array sends an empty list, not null. A non-string entry is
			// added as null.
			List<string> keysToRemove = new List<string>();
			for(int i = 0; i < KeysToRemove.Values.Length; i++)
			{
				string key = KeysToRemove.Values[i] as string;
				keysToRemove.Add(key);
			}
			
			// The cast holds only when the field's ObjectType stays UserDataPermission.
			UserDataPermission permission = (UserDataPermission)this.permission.Value;
		
			// The request is built only after both collections are complete, so an exception while
			// building them stops the action before any server call.
			PlayFab.PlayFabClientAPI.UpdateSharedGroupData(new UpdateSharedGroupDataRequest()
			{
				SharedGroupId = shareGroupID.Value,
				Data = data,
				KeysToRemove = keysToRemove,
				Permission = permission
			}, result =>
			{
				// Success carries no data to store, so it only logs when asked and finishes.
				if (log == true)
				{
					UnityEngine.Debug.Log("PVUELog - Updating Shared Group Data was successful (Client)!");
				}
				Finish();
			}, errorCall =>
			{
				// This error log is not gated by log. Finish is not called, and errorEvent is the
				// only way out.
				UnityEngine.Debug.Log("PVUELog - There was an error Updating Shared Group Data (Client)! The error is: '" + errorCall.Error + "'!");
				error.Value = errorCall.Error.ToString();
				Fsm.Event(errorEvent);
			}, null, null);
        }
    }
}
