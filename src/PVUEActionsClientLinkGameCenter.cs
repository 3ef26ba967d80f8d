/*
 * Links a Game Center ID to the signed-in PlayFab account with one asynchronous client call. The
 * success callback finishes the action. The error callback copies the error text into error and
 * fires errorEvent.
 */
using UnityEngine;
using PlayFab;
using PlayFab.ClientModels;
using HutongGames.PlayMaker.Actions;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Client")]
	[Tooltip("Links the Game Center account associated with the provided Game Center ID to the user's PlayFab account.")]
	public class PVUEActionsClientLinkGameCenter : FsmStateAction
	{
		[ActionSection("Request Properties")]

		[RequiredField]
		[Tooltip("Game Center identifier for the player account to be linked.")]
		public FsmString gameCenterID;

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
			// The ID string is passed as given. An empty value still goes to PlayFab, and any
			// rejection comes back through the error callback.
			PlayFabClientAPI.LinkGameCenterAccount(new LinkGameCenterAccountRequest() 
			{
				GameCenterId = gameCenterID.Value
			},
			result =>
			{
				if (log)
				{
					Debug.Log("PVUELog - Linking GameCenter ID was successful (Client)!");
				}
				
				Finish();
			},
			errorCall =>
			{
				// This logging ignores the log flag. Finish is skipped on failure, so the state
				// moves on only through errorEvent.
				Debug.Log("PVUELog - There was an error Linking GameCenter ID (Client)! The error is: '" + errorCall.Error + "'!");
				error.Value = errorCall.Error.ToString();
				Fsm.Event(errorEvent);
			});
		}
	}
}
