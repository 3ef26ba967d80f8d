/*
 * A PlayMaker state action that asks PlayFab to create a shared group on entering its state. When
 * the asynchronous reply arrives, it writes the group identifier the service returns into an FSM
 * string and then finishes. On failure it stores the error text and sends the error event instead
 * of finishing.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Client")]
    [Tooltip("Requests the creation of a shared group object, containing key/value pairs which may be updated by all members of the group. Upon creation, the current user will be the only member of the group.")]
    public class PVUEActionsClientCreateSharedGroup : FsmStateAction
    {

        [ActionSection("Request Properties")]
        [Tooltip("Unique identifier for the shared group (a random identifier will be assigned, if one is not specified).")]
        public FsmString shareGroupID;

        [ActionSection("Response Properties")]
        [Tooltip("Unique identifier for the shared group. (Read Only)")]
        public FsmString shareGroupIDResponse;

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
           // The identifier is passed as given, and the returned identifier is read back
           // separately. Later actions should therefore read shareGroupIDResponse rather than
           // shareGroupID.
           var request = new PlayFab.ClientModels.CreateSharedGroupRequest()
            {
                SharedGroupId = shareGroupID.Value
            };

            PlayFab.PlayFabClientAPI.CreateSharedGroup(request, (result) =>
            {
                shareGroupIDResponse.Value = result.SharedGroupId;

                if (log) {Debug.Log("PVUELog - Adding Shared Group Members was successful (Client)!");}
                Finish();
            }, (errorCall) =>
            {
                // errorCall.Error is turned into text with ToString, so the stored value is the
                // error code's name rather than a longer message.
                Debug.Log("PVUELog - There was an error Adding Shared Group Members (Client)! The error is: '" + errorCall.Error + "'!");
                error.Value = errorCall.Error.ToString();
                Fsm.Event(errorEvent);
            });
        }

    }
}
