/*
 * Writes a custom player event to PlayStream with a name, an optional timestamp and a key-value
 * body built from two parallel FSM arrays. OnEnter pairs Body_Keys[i] with Body_Values[i] in a
 * dictionary, parses the timestamp text if there is any, and sends the request. The callback
 * stores the returned event id and finishes, or stores the error code's name and fires errorEvent.
 */
using System;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Client")]
    [Tooltip("Writes a player-based event into PlayStream.")]
    public class PVUEActionsClientWritePlayerEvent : FsmStateAction
    {
        [ActionSection("Request Properties")]

        [RequiredField]
        [Tooltip("The name of this event. This field is alphanumeric and at most 64 characters long. It is internally namespaced down onto the calling title. Best practices are to name in subject_verb_object format (player_logged_in).")]
        public FsmString eventName;

        [Tooltip("The time (in UTC) associated with this event. If omitted, a timestamp of now in UTC will be applied.")]
        public FsmString timeStamp;

        [ArrayEditor(VariableType.String)]
        [Tooltip("Arbitrary json values that represent the custom body of this event. Key (String) in Key-Value pair.")]
        public FsmArray Body_Keys;

        /// <summary>
        /// Must hold at least as many entries as Body_Keys, in the same order; each entry must be a
        /// WeltaLin.JsonObject, whose jsonObject member becomes the dictionary value.
        /// </summary>
        [ArrayEditor(VariableType.Object)]
        [Tooltip("Arbitrary json values that represent the custom body of this event. Value (Object) in Key-Value pair.")]
        public FsmArray Body_Values;


        [ActionSection("Response Properties")]

        [Tooltip("The ID of the event as it was written to PlayStream. This is an alphanumeric GUID. (Read Only)")]
        public FsmString eventID;


        [ActionSection("Miscellaneous Properties")]

        [Tooltip("Gets the error string fired.")]
        public FsmString error;

        [Tooltip("Turn on the provide the debug info.")]
        public bool log;

        [Tooltip("Fire this event when a Login error is received.")]
        public FsmEvent errorEvent;


        public override void OnEnter()
        {
            var body = new System.Collections.Generic.Dictionary<string, object>();
            // The key array's length drives the loop, so extra values are ignored and a shorter
            // value array throws IndexOutOfRangeException; with no keys the body is sent empty.
            for (int i = 0; i < Body_Keys.Values.Length; i++)
            {
                // Dictionary.Add throws on a duplicate or null key, and a value that is not a
                // WeltaLin.JsonObject becomes null through the as cast, so reading jsonObject
                // throws; either stops OnEnter before the request.
                body.Add(Body_Keys.Values[i] as string, (Body_Values.Values[i] as WeltaLin.JsonObject).jsonObject);
            }

            // An empty timestamp sends null; otherwise Convert.ToDateTime parses the text under
            // the current culture with no UTC conversion, and text it cannot parse throws
            // FormatException.
            PlayFabClientAPI.WritePlayerEvent(new WriteClientPlayerEventRequest
            {
                EventName = eventName.Value, //string
                Timestamp = String.IsNullOrEmpty(timeStamp.Value) ? (DateTime?)null : Convert.ToDateTime(timeStamp.Value), //DateTime?
                Body = body //Dictionary<string, object>
            }, result =>
            {
                //Save Data
                eventID.Value = result.EventId;

                if (log) { Debug.Log("PVUELog - Writing Player Event was successful (Client)!"); }
                Finish();
            }, errorCall =>
            {
                Debug.Log("PVUELog - There was an error Writing Player Event (Client)! The error is: '" + errorCall.Error + "'!");
                error.Value = errorCall.Error.ToString();
                // No Finish here, so eventID keeps its earlier value and the state leaves only
                // through errorEvent's transition.
                Fsm.Event(errorEvent);
            });
        }
    }
}
