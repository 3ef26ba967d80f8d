/*
 * PlayMaker action that reads one character's client-writable custom data from PlayFab and splits
 * the reply's dictionary into two parallel array variables. OnEnter turns the editor inputs into a
 * GetCharacterDataRequest, mapping an empty key array to null and the int version to an unsigned
 * value, then sends it. The success callback writes the character ID, the keys, the wrapped
 * records in matching order and the data version, then calls Finish. The failure callback stores
 * the error text and fires errorEvent. Data_Keys[i] and Data_Values[i] describe the same entry.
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
    [Tooltip("Retrieves the title-specific custom data for the character which is readable and writable by the client.")]
    public class PVUEActionsClientGetCharacterData : FsmStateAction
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
            var request = new GetCharacterDataRequest();
            request.CharacterId = characterID.Value;
            request.PlayFabId = playfabID.Value;
            
            List<string> ourKeys;
            
            // With no keys given, the request carries null rather than an empty list, so no key
            // list is sent.
            if (keys.Values.Length == 0)
            {
                ourKeys = null;
            }
            else
            {
                // Entries are cast with as, so a non-string entry becomes a null element in the
                // list instead of throwing here.
                ourKeys = new List<string>(Array.ConvertAll(keys.Values, value => value as string));
            }
            
            request.Keys = ourKeys;
            // Convert.ToUInt32 throws OverflowException for a negative value such as -1, and then
            // no request is sent; values like 0 or 5 pass through unchanged.
            request.IfChangedFromDataVersion = Convert.ToUInt32(ifChangedFromDataVersion.Value);
            
            PlayFabClientAPI.GetCharacterData(request, result =>
            {
                characterIDResponse.Value = result.CharacterId;
                
                // This local shadows the keys field inside the callback. Keys and Values of one
                // Dictionary enumerate in the same order, which keeps this array aligned with
                // Data_Values.
                List<string> keys = new List<string>(result.Data.Keys);
                Data_Keys.Values = keys.ToArray();

                List<UserDataRecord> values = new List<UserDataRecord>(result.Data.Values);
                // Each UserDataRecord is wrapped in a new ScriptableObject so the FsmArray, typed
                // to the wrapper, can hold it; a reply with no data gives empty arrays.
                WeltaLin.ClientModels.UserDataRecord[] valueList = new WeltaLin.ClientModels.UserDataRecord[result.Data.Count];
                
                for (int i = 0; i < values.Count; i++)
                {
                    valueList[i] = ScriptableObject.CreateInstance<WeltaLin.ClientModels.UserDataRecord>();
                    valueList[i].userDataRecord = values[i];
                }
                
                Data_Values.Values = valueList;
                // Convert.ToInt32 throws OverflowException if the unsigned version is above
                // int.MaxValue (2147483647); in that case Finish is not reached.
                dataVersion.Value = Convert.ToInt32(result.DataVersion);

                if (log)
                {
                    Debug.Log("PVUELog - Getting Character Data was successful (Client)!");
                }
                Finish();
            }, errorCall =>
            {
                // Logged regardless of the log flag; Finish is not called here, so errorEvent is
                // what moves the state on.
                Debug.Log("PVUELog - There was an error Getting Character Data (Client)! The error is: '" + errorCall.Error + "'!");
                error.Value = errorCall.Error.ToString();
                Fsm.Event(errorEvent);
            }
            );
        }
    }
}
