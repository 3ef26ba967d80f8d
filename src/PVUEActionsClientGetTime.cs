/*
 * Asks PlayFab for the current server time and stores it as text in an FSM string. Success
 * finishes the action. Failure writes error and sends errorEvent without finishing.
 */
using HutongGames.PlayMaker;
using PlayFab.ClientModels;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Client")]
    [Tooltip("Retrieves the current server time.")]
    public class PVUEActionsClientGetTime : FsmStateAction
    {
        [ActionSection("Response Properties")]
        [Tooltip("Current server time when the request was received, in UTC. (Read Only)")]
        public FsmString time;

        [ActionSection("Miscellaneous Properties")]
        [Tooltip("Gets the error string fired.")]
        public FsmString error;
        [Tooltip("Turn on the provide the debug info.")]
        public bool log;
        [Tooltip("Fire this event when a Login error is received.")]
        public FsmEvent errorEvent;

        public override void OnEnter()
        {
            PlayFab.PlayFabClientAPI.GetTime(new GetTimeRequest(), result =>
            {
                // The time is converted with the default ToString format, so the text depends on
                // the culture settings of the running machine. Anything parsing it back must
                // expect that format.
                time.Value = result.Time.ToString();
                if (log == true)
                {
                    UnityEngine.Debug.Log("PVUELog - Getting Time was successful (Client)!");
                }
                Finish();
            }, errorCall =>
            {
                // This is logged whether or not log is set. The state only moves on through
                // errorEvent.
                UnityEngine.Debug.Log("PVUELog - There was an error Getting Time (Client)! The error is: '" + errorCall.Error + "'!");
                error.Value = errorCall.Error.ToString();
                Fsm.Event(errorEvent);
            }, null, null);
        }
    }
}
