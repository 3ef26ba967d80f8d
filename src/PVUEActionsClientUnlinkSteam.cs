/*
 * Removes the Steam link from the signed-in user's PlayFab account with an empty request. Success
 * finishes the action; failure always logs, stores the error code name in error, and fires
 * errorEvent.
 */
using UnityEngine;
using PlayFab;
using PlayFab.ClientModels;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Client")]
	[Tooltip("Unlinks the related Steam account from the user's PlayFab account.")]
	public class PVUEActionsClientUnlinkSteam : FsmStateAction 
	{
		[ActionSection("Miscellaneous Properties")]
		[Tooltip("Gets the error string fired.")]
		public FsmString error;

		[Tooltip("Turn on the provide the debug info.")]
		public bool log;

		[Tooltip("Fire this event when a Login error is received.")]
		public FsmEvent errorEvent;
		
		public override void OnEnter()
		{
			PlayFabClientAPI.UnlinkSteamAccount(new UnlinkSteamAccountRequest(), (result) =>
				{
				    if (log)
					{
						Debug.Log("PVUELog - Unlinking Steam was successful (Client)!");
					}

					// This runs only after the server has answered, so any later actions that rely
					// on the unlink should follow FINISHED.
					Finish();
				}, (errorCall) =>
				{
					Debug.Log("PVUELog - There was an error Unlinking Steam (Client)! The error is: '" + errorCall.Error + "'!");
					error.Value = errorCall.Error.ToString();
					Fsm.Event(errorEvent);
				});
		}
	}
}
