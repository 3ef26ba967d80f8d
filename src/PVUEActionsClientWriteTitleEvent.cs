/*
 * Writes a custom title event to PlayStream, with a name, an optional timestamp and a body
 * assembled from two parallel FSM arrays. OnEnter builds the dictionary by index, turns the
 * timestamp text into a nullable DateTime, and sends the request. Success saves the event id and
 * finishes; failure saves the error code's name and fires errorEvent.
 */
using System;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Client")]
    [Tooltip("Writes a title-based event into PlayStream.")]
    public class PVUEActionsClientWriteTitleEvent : FsmStateAction
    {
        [ActionSection("Request Properties")]

        [RequiredField]
        [Tooltip("The name of this event. This field is alphanumeric and at most 64 characters long. It is internally namespaced down onto the calling title. Best practices are to name in subject_verb_object format (player_logged_in).")]
        public FsmString eventName;

        /// <summary>
        /// Left empty, the request's Timestamp is null; any other text must be parseable by
        /// Convert.ToDateTime.
        /// </summary>
        [Tooltip("The time (in UTC) associated with this event. If omitted, a timestamp of now in UTC will be applied.")]
        public FsmString timeStamp;

        [ArrayEditor(VariableType.String)]
        [Tooltip("Arbitrary json values that represent the custom body of this event. Key (String) in Key-Value pair.")]
        public FsmArray Body_Keys;

        /// <summary>
        /// Paired by index with Body_Keys; every entry is cast to WeltaLin.JsonObject, and its
        /// jsonObject member is what gets sent.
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
            // Iterates over the key count: with two keys and three values, the third value is
            // dropped, and with three keys and two values the loop throws
            // IndexOutOfRangeException.
            for (int i = 0; i < Body_Keys.Values.Length; i++)
            {
                // A repeated or null key makes Dictionary.Add throw, and a non-JsonObject value
                // turns into null under the as cast, so the jsonObject read throws; the request is
                // then never sent.
                body.Add(Body_Keys.Values[i] as string, (Body_Values.Values[i] as WeltaLin.JsonObject).jsonObject);
            }

            // The timestamp text is parsed under the current culture without converting to UTC,
            // and unparseable text throws FormatException before the call.
            PlayFabClientAPI.WriteTitleEvent(new WriteTitleEventRequest
            {
                EventName = eventName.Value, //string
                Timestamp = String.IsNullOrEmpty(timeStamp.Value) ? (DateTime?)null : Convert.ToDateTime(timeStamp.Value), //DateTime?
                Body = body //Dictionary<string, object>
            }, result =>
            {
                //Save Data
                eventID.Value = result.EventId;

                if (log) { Debug.Log("PVUELog - Writing Title Event was successful (Client)!"); }
                Finish();
            }, errorCall =>
            {
                Debug.Log("PVUELog - There was an error Writing Title Event (Client)! The error is: '" + errorCall.Error + "'!");
                error.Value = errorCall.Error.ToString();
                // The action is not finished on failure, so eventID stays unchanged and the state
                // relies on the transition bound to errorEvent.
                Fsm.Event(errorEvent);
            });
        }
    }
}
