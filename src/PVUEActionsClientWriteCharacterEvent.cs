/*
 * Writes a character-scoped event to PlayStream. The body is assembled from two parallel FSM
 * arrays, one of string keys and one of wrapped JSON objects. OnEnter unwraps each value, pairs it
 * by index with its key, parses the optional timestamp, then starts the asynchronous PlayFab call.
 * Any exception during this assembly happens before the request is sent, so neither callback runs.
 * On success the returned event ID is stored; on failure the error code name is stored and
 * errorEvent fires.
 */
using System;
using System.Collections.Generic;
using WeltaLin;
using PlayFab;
using PlayFab.ClientModels;
using PlayFab.Json;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Client")]
	[Tooltip("Writes a character-based event into PlayStream.")]
	public class PVUEActionsClientWriteCharacterEvent : FsmStateAction 
	{
		[ActionSection("Request Properties")]
		[RequiredField]
		[Tooltip("Unique PlayFab assigned ID for a specific character owned by a user.")]
		public FsmString characterID;

		[RequiredField]
		[Tooltip("The name of this event. This field is alphanumeric and at most 64 characters long. It is internally namespaced down onto the calling title. Best practices are to name in subject_verb_object format (player_logged_in).")]
		public FsmString eventName;

		[Tooltip("The time (in UTC) associated with this event. If omitted, a timestamp of now in UTC will be applied.")]
		public FsmString timeStamp;

		[Tooltip("Arbitrary json values that represent the custom body of this event. Key (String) in Key-Value pair.")]
		[ArrayEditor(VariableType.String)]
		public FsmArray Body_Keys;

		[Tooltip("Arbitrary json values that represent the custom body of this event. Value (Object) in Key-Value pair.")]
		[ArrayEditor(VariableType.Object)]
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
			// Convert the FSM key-values into local variables so that the request is a dictionary of the keys and values.
			Dictionary<string, object> body = new Dictionary<string, object>();
			// Each element of Body_Values must be a WeltaLin.JsonObject wrapper. Its inner
			// jsonObject is what gets sent.
			object[] values = Body_Values.Values;
			// The array is sized by the values array, not the keys, so every value is unwrapped
			// even if it has no key.
			PlayFab.Json.JsonObject[] jsonObjectValues = new PlayFab.Json.JsonObject[values.Length];

			for (int i = 0; i < jsonObjectValues.Length; i++)
			{
				// The as cast yields null for any element that is not the expected wrapper, and
				// reading jsonObject then throws NullReferenceException.
				jsonObjectValues[i] = (values[i] as WeltaLin.JsonObject).jsonObject;
			}

			// Keys and values are paired by index. For example, keys ["level","score"] with values
			// [a,b] give {"level": a.jsonObject, "score": b.jsonObject}. Extra values are ignored,
			// while a third key with only two values throws IndexOutOfRangeException.
			for (int u = 0; u < Body_Keys.Values.Length; u++)
			{
				// Dictionary.Add throws ArgumentException on a repeated key and
				// ArgumentNullException when a key element is not a string, because as then gives
				// null.
				body.Add(Body_Keys.Values[u] as string, jsonObjectValues[u]);
			}

			PlayFabClientAPI.WriteCharacterEvent(new WriteClientCharacterEventRequest()
			{
				// Required
				CharacterId = characterID.Value,
				// Required
				EventName = eventName.Value,
				// Optional
				Timestamp = string.IsNullOrEmpty(timeStamp.Value) ? (DateTime?)null : Convert.ToDateTime(timeStamp.Value),
				// Optional
				Body = body
			}, (result) =>
				{
					// This stores the ID the server assigned to the written event, so later states
					// can refer to it.
					eventID.Value = result.EventId;

				    if (log)
					{
						Debug.Log("PVUELog - Writing Character Event was successful (Client)!");
					}

					Finish();
				}, (errorCall) =>
				{
					Debug.Log("PVUELog - There was an error Writing Character Event (Client)! The error is: '" + errorCall.Error + "'!");
					error.Value = errorCall.Error.ToString();
					Fsm.Event(errorEvent);
				});
		}
	}
}
