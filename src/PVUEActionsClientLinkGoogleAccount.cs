/*
 * Links a Google account to the signed-in PlayFab account. It uses the server auth code and the
 * forceLink choice to make one asynchronous call. Success finishes the action. Failure stores the
 * error text and fires errorEvent.
 */
using UnityEngine;
using PlayFab;
using PlayFab.ClientModels;
using HutongGames.PlayMaker.Actions;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Client")]
	[Tooltip("Links the currently signed-in user account to the Google account specified by the Google account access token (developers.google.com/android/reference/com/google/android/gms/auth/GoogleAuthUtil#public-methods).")]
	public class PVUEActionsClientLinkGoogleAccount : FsmStateAction
	{
		[ActionSection("Request Properties")]

		[RequiredField]
		[Tooltip("Unique token (developers.google.com/android/reference/com/google/android/gms/auth/GoogleAuthUtil#public-methods) from Google Play for the user.")]
		public FsmString serverAuthCode;

		/// <summary>
		/// This is a plain bool rather than an FSM variable, so it is fixed per action instance in
		/// the inspector and cannot be changed at runtime through FSM variables.
		/// </summary>
		[Tooltip("If another user is already linked to the account, unlink the other user and re-link.")]
		public bool forceLink;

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
			// Both values are captured when OnEnter builds the request. forceLink is sent as is,
			// with false as its default.
			PlayFabClientAPI.LinkGoogleAccount(new LinkGoogleAccountRequest() 
			{
				ServerAuthCode = serverAuthCode.Value,
				ForceLink = forceLink
			},
			result =>
			{
				if (log)
				{
					Debug.Log("PVUELog - Linking Google Account was successful (Client)!");
				}
				
				Finish();
			},
			errorCall =>
			{
				// This is logged regardless of log. On failure the action does not finish, so
				// errorEvent needs a transition.
				Debug.Log("PVUELog - There was an error Linking Google Account (Client)! The error is: '" + errorCall.Error + "'!");
				error.Value = errorCall.Error.ToString();
				Fsm.Event(errorEvent);
			});
		}
	}
}
