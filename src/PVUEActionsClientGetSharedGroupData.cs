/*
 * A PlayMaker state action that reads a PlayFab shared group. On entering its state it builds a
 * key filter from an FSM string array and sends GetSharedGroupData. When the asynchronous reply
 * arrives, it splits the returned key-to-record dictionary into two parallel FSM arrays and stores
 * the member list. Each returned record is wrapped in a newly created ScriptableObject so it can
 * sit in an object-typed FSM array. The state finishes only after all outputs are written; on
 * failure the error text is stored and the error event is sent instead.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{

    [ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Client")]
    [Tooltip("Retrieves data stored in a shared group object, as well as the list of members in the group. Non-members of the group may use this to retrieve group data, including membership, but they will not receive data for keys marked as private.")]
    public class PVUEActionsClientGetSharedGroupData : FsmStateAction
    {

        [ActionSection("Request Properties")]
        [RequiredField]
        [Tooltip("Unique identifier for the shared group.")]
        public FsmString shareGroupID;

        [Tooltip("Specific keys to retrieve from the shared group (if not specified, all keys will be returned, while an empty array indicates that no keys should be returned).")]
        [ArrayEditor(VariableType.String, "", 0, 0, 65536)]
        public FsmArray keys;

        [Tooltip("If true, return the list of all members of the shared group.")]
        public FsmBool getMembers;

        [ActionSection("Response Properties")]
        [Tooltip("Data for the requested keys. Key (String) in Key-Value pair.")]
        [ArrayEditor(VariableType.String, "", 0, 0, 65536)]
        public FsmArray Data_Keys;

        [Tooltip("Data for the requested keys. Value (Object) in Key-Value pair.")]
        [ArrayEditor(typeof(WeltaLin.ClientModels.SharedGroupDataRecord), "", 0, 0, 65536)]
        public FsmArray Data_Values;

        [Tooltip("List of PlayFabId identifiers for the members of this group, if requested.")]
        [ArrayEditor(VariableType.String, "", 0, 0, 65536)]
        public FsmArray members;

        [ActionSection("Miscellaneous Properties")]
        [Tooltip("Gets the error string fired.")]
        public FsmString error;

        [Tooltip("Turn on the provide the debug info.")]
        public bool log;

        [Tooltip("Fire this event when a Login error is received.")]
        public FsmEvent errorEvent;

        // Code that runs on entering the state.
        public override void OnEnter()
        {
            // Entries are cast with as, so a non-string entry becomes a null key in the request.
            var tempKeys = new List<string>();
            for (int i = 0; i < keys.Values.Length; i++)
            {
                tempKeys.Add(keys.Values[i] as string);
            }

           // Only the empty case is turned into null. An array with entries, say two names, sends
           // exactly those two names.
           var request = new PlayFab.ClientModels.GetSharedGroupDataRequest()
            {
                SharedGroupId = shareGroupID.Value,
                Keys = tempKeys.Count != 0 ? tempKeys : null, //no keys requests all keys.
                GetMembers = getMembers.Value
            };

            PlayFab.PlayFabClientAPI.GetSharedGroupData(request, (result) =>
            {
                // Keys and Values of one dictionary enumerate in matching order, so Data_Keys[i]
                // names the record held at Data_Values[i].
                var keysTemp = new List<string>(result.Data.Keys);
                var valuesTemp = new List<PlayFab.ClientModels.SharedGroupDataRecord>(result.Data.Values);

                Data_Keys.Values = keysTemp.ToArray();
                var valuesScriptables = new WeltaLin.ClientModels.SharedGroupDataRecord[valuesTemp.Count];
                for (int i = 0; i < valuesTemp.Count; i++)
                {
                    // Each wrapper is a fresh ScriptableObject made on every successful call, and
                    // it holds a reference to the SDK record at the same index.
                    valuesScriptables[i] = ScriptableObject.CreateInstance<WeltaLin.ClientModels.SharedGroupDataRecord>();
                    valuesScriptables[i].sharedGroupDataRecord = valuesTemp[i];
                }

                Data_Values.Values = valuesScriptables;

                members.Values = result.Members.ToArray();

                if (log) {Debug.Log("PVUELog - Getting Shared Group Data was successful (Client)!");}
                Finish();
            }, (errorCall) =>
            {
                Debug.Log("PVUELog - There was an error Getting Shared Group Data (Client)! The error is: '" + errorCall.Error + "'!");
                // errorCall.Error is stored through ToString, giving the error code's name.
                error.Value = errorCall.Error.ToString();
                Fsm.Event(errorEvent);
            });
        }

    }
}
