/*
 * A PlayMaker state action that, on entering its state, copies the string entries of an FSM array
 * into a list and sends them with a group identifier to PlayFab's AddSharedGroupMembers client
 * call. The call is asynchronous: OnEnter returns at once, and the state finishes only when the
 * success callback runs. On failure the error text is stored and the error event is sent instead
 * of finishing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{

    [ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Client")]
    [Tooltip("Adds users to the set of those able to update both the shared data, as well as the set of users in the group. Only users in the group can add new members.")]
    public class PVUEActionsClientAddSharedGroupMembers : FsmStateAction
    {

        [ActionSection("Request Properties")]
        [RequiredField]
        [Tooltip("Unique identifier for the shared group.")]
        public FsmString shareGroupID;

        [RequiredField]
        [Tooltip("An array of unique PlayFab assigned ID of the user on whom the operation will be performed.")]
        [ArrayEditor(VariableType.String, "", 0, 0, 65536)]
        public FsmArray playfabIDs;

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
           // Each entry is cast with as, so a non-string entry becomes null in the list instead of
           // throwing. An empty array sends an empty list.
           var memberIds = new List<string>();
            for (int i = 0; i < playfabIDs.Values.Length; i++)
            {
                memberIds.Add(playfabIDs.Values[i] as string);
            }

            var request = new PlayFab.ClientModels.AddSharedGroupMembersRequest()
            {
                SharedGroupId = shareGroupID.Value,
                PlayFabIds = memberIds
            };

            // Finish is called only inside the success callback, so the state stays current until
            // the service answers.
            PlayFab.PlayFabClientAPI.AddSharedGroupMembers(request, (result) =>
            {
                if (log) {Debug.Log("PVUELog - Adding Shared Group Members was successful (Client)!");}
                Finish();
            }, (errorCall) =>
            {
                // Failures are always written to the Unity log, while successes are logged only
                // when log is set.
                Debug.Log("PVUELog - There was an error Adding Shared Group Members (Client)! The error is: '" + errorCall.Error + "'!");
                error.Value = errorCall.Error.ToString();
                Fsm.Event(errorEvent);
            });
        }

    }
}
