/*
 * Removes the Facebook link from the signed-in user's PlayFab account with a request that carries
 * no fields. The asynchronous result either finishes the action or stores the error code name and
 * fires errorEvent.
 */
using UnityEngine;
using PlayFab;
using PlayFab.ClientModels;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Client")]
	[Tooltip("Unlinks the related Facebook account from the user's PlayFab account.")]
	public class PVUEActionsClientUnlinkFacebookAccount : FsmStateAction 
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
			// The request is built with no fields set, so nothing from the FSM shapes it; error,
			// log and errorEvent affect only the callbacks.
			PlayFabClientAPI.UnlinkFacebookAccount(new UnlinkFacebookAccountRequest(), (result) =>
				{
				    if (log)
					{
						Debug.Log("PVUELog - Unlinking Facebook Account was successful (Client)!");
					}

					Finish();
				}, (errorCall) =>
				{
					Debug.Log("PVUELog - There was an error Unlinking Facebook Account (Client)! The error is: '" + errorCall.Error + "'!");
					error.Value = errorCall.Error.ToString();
					// Finish is skipped here, so the state leaves only if errorEvent has a
					// transition.
					Fsm.Event(errorEvent);
				});
		}
	}
}
