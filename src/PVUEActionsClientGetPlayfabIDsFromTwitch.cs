/*
 * Asks PlayFab for the PlayFab account IDs that match a list of Twitch IDs, as a PlayMaker state
 * action. OnEnter copies the input array into a list and sends one asynchronous request. The
 * success callback fills two parallel output arrays and finishes the action. The error callback
 * stores the error text and fires errorEvent instead.
 */
using UnityEngine;
using PlayFab;
using PlayFab.ClientModels;
using HutongGames.PlayMaker.Actions;
using System.Collections.Generic;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Client")]
	[Tooltip("Retrieves the unique PlayFab identifiers for the given set of Twitch identifiers. The Twitch identifiers are the IDs for the user accounts, available as '_id' from the Twitch API methods (ex: github.com/justintv/Twitch-API/blob/master/v3_resources/users.md#get-usersuser).")]
	public class PVUEActionsClientGetPlayfabIDsFromTwitch : FsmStateAction
	{
		[ActionSection("Request Properties")]

		[RequiredField]		
		[Tooltip("Array of unique Steam identifiers (Steam profile IDs) for which the title needs to get PlayFab identifiers.")]
		[ArrayEditor(VariableType.String)]
		public FsmArray twitchIDs;

		[ActionSection("Response Properties")]

		[Tooltip("Unique Twitch identifiers for a user. (Read Only)")]
		[ArrayEditor(VariableType.String)]
		public FsmArray twitchIDsResult;

		[Tooltip("Unique PlayFab identifiers for a user, or null if no PlayFab accounts are linked to the Twitch identifier. (Read Only)")]
		[ArrayEditor(VariableType.String)]
		public FsmArray playfabIDs;

		[ActionSection("Miscellaneous Properties")]

		[Tooltip("Gets the error string fired.")]
		public FsmString error;

		[Tooltip("Turn on the provide the debug info.")]
		public bool log;

		[Tooltip("Fire this event when a Login error is received.")]
		public FsmEvent errorEvent;

		/// <summary>
		/// Called when any call enters this action.
		/// </summary>
		public override void OnEnter()
		{
			// The `as string` cast turns any non-string array element into null rather than
			// throwing, and that null is sent in the request.
			List<string> requestedIds = new List<string>();

			for (int i = 0; i < twitchIDs.Values.Length; i++)
			{
				requestedIds.Add(twitchIDs.Values[i] as string);
			}

			PlayFabClientAPI.GetPlayFabIDsFromTwitchIDs(new GetPlayFabIDsFromTwitchIDsRequest() 
			{
				TwitchIds = requestedIds,
			},
			result =>
			{
				// Both output arrays are replaced rather than appended to. For 3 result entries,
				// each array gets length 3, and index 1 of twitchIDsResult and index 1 of
				// playfabIDs describe the same entry.
				twitchIDsResult.Values = new string[result.Data.Count];
				
				for (int k = 0; k < result.Data.Count; k++)
				{
					twitchIDsResult.Values[k] = result.Data[k].TwitchId;
				}
				
				playfabIDs.Values = new string[result.Data.Count];
				
				for (int j = 0; j < result.Data.Count; j++)
				{
					playfabIDs.Values[j] = result.Data[j].PlayFabId;
				}
				
				if (log)
				{
					Debug.Log("PVUELog - Getting Playfab IDs From Twitch was successful (Client)!");
				}
				
				// Finish is reached only on success.
				Finish();
			},
			errorCall =>
			{
				Debug.Log("PVUELog - There was an error Getting Playfab IDs From Twitch (Client)! The error is: '" + errorCall.Error + "'!");
				error.Value = errorCall.Error.ToString();
				// The error path does not call Finish, so leaving the state depends on a
				// transition bound to errorEvent.
				Fsm.Event(errorEvent);
			});
		}
	}
}
