/*
 * Links a Steam account to the signed-in PlayFab account by sending the ticket string in
 * steamTicket to PlayFab. A success finishes the action. A failure writes the error text to error
 * and fires errorEvent.
 */
using UnityEngine;
using PlayFab;
using PlayFab.ClientModels;
using HutongGames.PlayMaker.Actions;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Client")]
	[Tooltip("Links the Steam account associated with the provided Steam authentication ticket to the user's PlayFab account.")]
	public class PVUEActionsClientLinkSteam : FsmStateAction
	{
		[ActionSection("Request Properties")]

		[RequiredField]
		[Tooltip("Authentication token for the user, returned as a byte array from Steam, and converted to a string (for example, the byte 0x08 should become '08').")]
		public FsmString steamTicket;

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
			// The ticket value is forwarded unchanged. Any conversion of Steam's bytes into a
			// string must already have happened before this action runs.
			PlayFabClientAPI.LinkSteamAccount(new LinkSteamAccountRequest() 
			{
				SteamTicket = steamTicket.Value
			},
			result =>
			{
				if (log)
				{
					Debug.Log("PVUELog - Linking Steam was successful (Client)!");
				}
				
				Finish();
			},
			errorCall =>
			{
				// This message is written even when log is off. Finish is skipped here, so
				// errorEvent needs a transition for the state to move on.
				Debug.Log("PVUELog - There was an error Linking Steam (Client)! The error is: '" + errorCall.Error + "'!");
				error.Value = errorCall.Error.ToString();
				Fsm.Event(errorEvent);
			});
		}
	}
}
