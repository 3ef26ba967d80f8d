/*
 * PlayMaker action that reads one character's read-only custom data from PlayFab and splits the
 * reply's dictionary into parallel key and record arrays. OnEnter converts the editor inputs into
 * a GetCharacterDataRequest, with an empty key array becoming null and the int version becoming
 * unsigned, and sends it. The success callback writes the character ID, the keys, the wrapped
 * records in the same order and the data version, then calls Finish. The failure callback stores
 * the error text and fires errorEvent.
 */
using System;
using System.Collections.Generic;

using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;

using PlayFab;
using PlayFab.ClientModels;

using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Client")]
    [Tooltip("Retrieves the title-specific custom data for the character which can only be read by the client.")]
    public class PVUEActionsClientGetCharacterReadOnlyData : FsmStateAction
    {
        [ActionSection("Request Properties")]

        [RequiredField]
        [Tooltip("Unique PlayFab assigned ID for a specific character owned by a user.")]
        public FsmString characterID;

        [Tooltip("Unique PlayFab identifier of the user to load data for. Optional, defaults to yourself if not set.")]
        public FsmString playfabID;

        [ArrayEditor(VariableType.String), Tooltip("Specific keys to search for in the custom user data.")]
        public FsmArray keys;

        [Tooltip("The version that currently exists according to the caller. The call will return the data for all of the keys if the version in the system is greater than this.")]
        public FsmInt ifChangedFromDataVersion;

        [ActionSection("Response Properties")]
        
        [Tooltip("Unique PlayFab assigned ID for a specific character owned by a user. (Read Only)")]
        public FsmString characterIDResponse;
        
        [ArrayEditor(VariableType.String), Tooltip("Statistics to be updated with the provided values. Key (String) of Key-Value Pair (Read Only)")]
        public FsmArray Data_Keys;

        [UIHint(UIHint.Variable), ArrayEditor(typeof(WeltaLin.ClientModels.UserDataRecord)), Tooltip("User specific data for this title. Value (UserDataRecord) of Key-Value Pair. Data stored for the specified user data key. (Read Only)")]
        public FsmArray Data_Values;

        [Tooltip("Indicates the current version of the data that has been set. This is incremented with every set call for that type of data (read-only, internal, etc). This version can be provided in Get calls to find updated data.. (Read Only)")]
        public FsmInt dataVersion;

        [ActionSection("Miscellaneous Properties")]
        
        [Tooltip("Gets the error string fired.")]
        public FsmString error;
        
        [Tooltip("Turn on the provide the debug info.")]
        public bool log;

        [Tooltip("Fire this event when a Login error is received.")]
        public FsmEvent errorEvent;

        public override void OnEnter()
        {
            // The read-only call takes the same request type as the client-writable data call;
            // only the API method called below differs.
            var request = new GetCharacterDataRequest();
            request.CharacterId = characterID.Value;
            request.PlayFabId = playfabID.Value;
            
            List<string> ourKeys;
            
            // An empty key array sends null instead of an empty list, so the request carries no
            // key list.
            if (keys.Values.Length == 0)
            {
                ourKeys = null;
            }
            else
            {
                // The as cast turns any non-string entry into a null element rather than throwing.
                ourKeys = new List<string>(Array.ConvertAll(keys.Values, value => value as string));
            }
            
            request.Keys = ourKeys;
            // A negative version, e.g. -1, makes Convert.ToUInt32 throw OverflowException before
            // anything is sent; 0 and positive values pass through unchanged.
            request.IfChangedFromDataVersion = Convert.ToUInt32(ifChangedFromDataVersion.Value);
            
            PlayFabClientAPI.GetCharacterReadOnlyData(request, result =>
            {
                characterIDResponse.Value = result.CharacterId;
                
                // Shadows the keys field within the callback. A Dictionary's Keys and Values
                // enumerate in matching order, so index i in Data_Keys lines up with index i in
                // Data_Values.
                List<string> keys = new List<string>(result.Data.Keys);
                Data_Keys.Values = keys.ToArray();

                List<UserDataRecord> values = new List<UserDataRecord>(result.Data.Values);
                // One ScriptableObject wrapper per record, because the FsmArray is typed to the
                // wrapper; an empty reply leaves both arrays empty.
                WeltaLin.ClientModels.UserDataRecord[] valueList = new WeltaLin.ClientModels.UserDataRecord[result.Data.Count];

                for (int i = 0; i < values.Count; i++)
                {
                    valueList[i] = ScriptableObject.CreateInstance<WeltaLin.ClientModels.UserDataRecord>();
                    valueList[i].userDataRecord = values[i];
                }

                Data_Values.Values = valueList;

                // Throws OverflowException when the unsigned version exceeds int.MaxValue
                // (2147483647), which skips Finish.
                dataVersion.Value = Convert.ToInt32(result.DataVersion);

                if (log)
                {
                    Debug.Log("PVUELog - Getting Character Read Only Data was successful (Client)!");
                }
                Finish();
            }, errorCall =>
            {
                // Written whatever log is set to; no Finish here, so errorEvent must lead out of
                // the state.
                Debug.Log("PVUELog - There was an error Getting Character Read Only Data (Client)! The error is: '" + errorCall.Error + "'!");
                error.Value = errorCall.Error.ToString();
                Fsm.Event(errorEvent);
            }
            );
        }
    }
}
