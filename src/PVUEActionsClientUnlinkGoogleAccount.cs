/*
 * Removes the Google account link from the signed-in user's PlayFab account with an empty request.
 * The asynchronous callbacks either finish the action or store the error code name and raise
 * errorEvent.
 */
using UnityEngine;
using PlayFab;
using PlayFab.ClientModels;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Client")]
	[Tooltip("Unlinks the related Google account from the user's PlayFab account (developers.google.com/android/reference/com/google/android/gms/auth/GoogleAuthUtil#public-methods).")]
	public class PVUEActionsClientUnlinkGoogleAccount : FsmStateAction 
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
			PlayFabClientAPI.UnlinkGoogleAccount(new UnlinkGoogleAccountRequest(), (result) =>
				{
				    if (log)
					{
						// Unlike the other client actions in this set, this success message and
						// the failure message below omit the "(Client)" tag.
						Debug.Log("PVUELog - Unlinking Google Account was successful!");
					}

					Finish();
				}, (errorCall) =>
				{
					Debug.Log("PVUELog - There was an error Unlinking Google Account! The error is: '" + errorCall.Error + "'!");
					// ToString on the error code gives its enum name, which later states can read
					// from this FSM string.
					error.Value = errorCall.Error.ToString();
					Fsm.Event(errorEvent);
				});
		}
	}
}
