/*
 * Removes the Kongregate link from the signed-in user's PlayFab account by sending an empty
 * PlayFab request. The result either finishes the action or fills error with the error code name
 * and sends errorEvent.
 */
using UnityEngine;
using PlayFab;
using PlayFab.ClientModels;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Client")]
	[Tooltip("Unlinks the related Kongregate identifier from the user's PlayFab account.")]
	public class PVUEActionsClientUnlinkKongregate : FsmStateAction 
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
			PlayFabClientAPI.UnlinkKongregate(new UnlinkKongregateAccountRequest(), (result) =>
				{
				    if (log)
					{
						Debug.Log("PVUELog - Unlinking Kongregate was successful (Client)!");
					}

					// Finish marks this action done, so PlayMaker can take the state's FINISHED
					// transition once its actions have all finished.
					Finish();
				}, (errorCall) =>
				{
					Debug.Log("PVUELog - There was an error Unlinking Kongregate (Client)! The error is: '" + errorCall.Error + "'!");
					error.Value = errorCall.Error.ToString();
					Fsm.Event(errorEvent);
				});
		}
	}
}
