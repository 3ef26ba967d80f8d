/*
 * Removes the Twitch link from the signed-in user's PlayFab account through an empty PlayFab
 * request. The callbacks either finish the action or store the error code name and send
 * errorEvent.
 */
using UnityEngine;
using PlayFab;
using PlayFab.ClientModels;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Client")]
	[Tooltip("Unlinks the related Twitch account from the user's PlayFab account.")]
	public class PVUEActionsClientUnlinkTwitch : FsmStateAction 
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
			PlayFabClientAPI.UnlinkTwitch(new UnlinkTwitchAccountRequest(), (result) =>
				{
				    if (log)
					{
						Debug.Log("PVUELog - Unlinking Twitch was successful (Client)!");
					}

					Finish();
				}, (errorCall) =>
				{
					Debug.Log("PVUELog - There was an error Unlinking Twitch (Client)! The error is: '" + errorCall.Error + "'!");
					error.Value = errorCall.Error.ToString();
					// This sends errorEvent to the FSM; the action is not finished, so only that
					// event's transition moves the state on.
					Fsm.Event(errorEvent);
				});
		}
	}
}
