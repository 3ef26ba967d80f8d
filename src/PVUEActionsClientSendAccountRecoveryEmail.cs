/*
 * Asks PlayFab to send a password-recovery email to the given address for the given title ID, both
 * taken from required FSM strings. OnEnter starts the asynchronous call. Success finishes the
 * action; failure stores the error code name and fires errorEvent.
 */
using UnityEngine;
using PlayFab;
using PlayFab.ClientModels;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Client")]
	[Tooltip("Forces an email to be sent to the registered email address for the user's account, with a link allowing the user to change the password.")]
	public class PVUEActionsClientSendAccountRecoveryEmail : FsmStateAction 
	{
		[ActionSection("Request Properties")]
		[RequiredField]
		[Tooltip("User email address attached to their account.")]
		public FsmString email;

		[RequiredField]
		[Tooltip("Unique identifier for the title, found in the Settings > Game Properties section of the PlayFab developer site when a title has been selected.")]
		public FsmString titleID;

		[ActionSection("Miscellaneous Properties")]
		[Tooltip("Gets the error string fired.")]
		public FsmString error;

		[Tooltip("Turn on the provide the debug info.")]
		public bool log;

		[Tooltip("Fire this event when a Login error is received.")]
		public FsmEvent errorEvent;
		
		public override void OnEnter()
		{
			PlayFabClientAPI.SendAccountRecoveryEmail(new SendAccountRecoveryEmailRequest()
			{
				// Required
				Email = email.Value,
				// Required
				TitleId = titleID.Value	
			}, (result) =>
				{
				    if (log)
					{
						Debug.Log("PVUELog - Sending Account Recovery Email was successful (Client)!");
					}

					Finish();
				}, (errorCall) =>
				{
					// Unlike the other actions' failure logs, this one also prints ErrorMessage,
					// but only the code reaches the error variable.
					Debug.Log("PVUELog - There was an error Sending Account Recovery Email (Client)! The error is: '" + errorCall.Error + "' with description '"+ errorCall.ErrorMessage + "'!");
					error.Value = errorCall.Error.ToString();
					Fsm.Event(errorEvent);
				});
		}
	}
}
