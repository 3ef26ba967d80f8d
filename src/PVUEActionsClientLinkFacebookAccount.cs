/*
 * Sends the Facebook access token held in accessToken to PlayFab so that the Facebook account is
 * linked to the signed-in player. A success finishes the action. A failure writes the error text
 * to error and fires errorEvent.
 */
using UnityEngine;
using PlayFab;
using PlayFab.ClientModels;
using HutongGames.PlayMaker.Actions;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Client")]
	[Tooltip("Links the Facebook account associated with the provided Facebook access token to the user's PlayFab account.")]
	public class PVUEActionsClientLinkFacebookAccount : FsmStateAction
	{
		[ActionSection("Request Properties")]

		[RequiredField]
		[Tooltip("Unique identifier from Facebook for the user.")]
		public FsmString accessToken;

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
			// accessToken.Value is read once, when the request is built. Changing the variable
			// while the call is pending has no effect on that call.
			PlayFabClientAPI.LinkFacebookAccount(new LinkFacebookAccountRequest() 
			{
				AccessToken = accessToken.Value
			},
			result =>
			{
				if (log)
				{
					Debug.Log("PVUELog - Linking Facebook Account was successful (Client)!");
				}
				
				Finish();
			},
			errorCall =>
			{
				// This is logged even when log is off. The action is left unfinished here, so
				// errorEvent must lead somewhere.
				Debug.Log("PVUELog - There was an error Linking Facebook Account (Client)! The error is: '" + errorCall.Error + "'!");
				error.Value = errorCall.Error.ToString();
				Fsm.Event(errorEvent);
			});
		}
	}
}
