/*
 * Removes the Game Center link from the signed-in user's PlayFab account through an empty PlayFab
 * client request. Success finishes the action. Failure always logs, keeps the error code name in
 * error, and fires errorEvent.
 */
using UnityEngine;
using PlayFab;
using PlayFab.ClientModels;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Client")]
	[Tooltip("Unlinks the related Game Center account from the user's PlayFab account.")]
	public class PVUEActionsClientUnlinkGameCenter : FsmStateAction 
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
			PlayFabClientAPI.UnlinkGameCenterAccount(new UnlinkGameCenterAccountRequest(), (result) =>
				{
				    if (log)
					{
						Debug.Log("PVUELog - Unlinking GameCenter was successful (Client)!");
					}

					Finish();
				}, (errorCall) =>
				{
					Debug.Log("PVUELog - There was an error Unlinking GameCenter (Client)! The error is: '" + errorCall.Error + "'!");
					error.Value = errorCall.Error.ToString();
					// Because Finish is not called on this path, leaving the state depends
					// entirely on the transition wired to errorEvent.
					Fsm.Event(errorEvent);
				});
		}
	}
}
