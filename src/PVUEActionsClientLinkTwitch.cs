/*
 * Links a Twitch account to the signed-in PlayFab user by sending the token from accessToken.
 * forceLink decides whether an existing link held by another user is replaced. The call is
 * asynchronous: success calls Finish, and failure records the error code name in error and fires
 * errorEvent, leaving the action unfinished.
 */
using UnityEngine;
using PlayFab;
using PlayFab.ClientModels;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Client")]
	[Tooltip("Links the Twitch account associated with the token to the user's PlayFab account.")]
	public class PVUEActionsClientLinkTwitch : FsmStateAction 
	{
		[ActionSection("Request Properties")]
		[RequiredField]
		[Tooltip("Valid token issued by Twitch.")]
		public FsmString accessToken;

		[Tooltip("If another user is already linked to the account, unlink the other user and re-link.")]
		public bool forceLink;

		[ActionSection("Miscellaneous Properties")]
		[Tooltip("Gets the error string fired.")]
		public FsmString error;

		[Tooltip("Turn on the provide the debug info.")]
		public bool log;

		[Tooltip("Fire this event when a Login error is received.")]
		public FsmEvent errorEvent;
		
		public override void OnEnter()
		{
			PlayFabClientAPI.LinkTwitch(new LinkTwitchAccountRequest()
			{
				AccessToken = accessToken.Value,
				ForceLink = forceLink
			}, (result) =>
				{
				    if (log)
					{
						Debug.Log("PVUELog - Linking Twitch was successful (Client)!");
					}

					Finish();
				}, (errorCall) =>
				{
					Debug.Log("PVUELog - There was an error Linking Twitch (Client)! The error is: '" + errorCall.Error + "'!");
					error.Value = errorCall.Error.ToString();
					// Finish is not called on this path, so whether the state is left depends on
					// the transition wired to errorEvent.
					Fsm.Event(errorEvent);
				});
		}
	}
}
