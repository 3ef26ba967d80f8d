/*
 * Links a Kongregate user to the signed-in PlayFab account. It sends the user ID and the session
 * auth ticket in a single asynchronous call, then finishes on success, or on failure stores the
 * error text and fires errorEvent.
 */
using UnityEngine;
using PlayFab;
using PlayFab.ClientModels;
using HutongGames.PlayMaker.Actions;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Client")]
	[Tooltip("Links the Kongregate identifier to the user's PlayFab account.")]
	public class PVUEActionsClientLinkKongregate : FsmStateAction
	{
		[ActionSection("Request Properties")]

		[RequiredField]
		[Tooltip("Numeric user ID assigned by Kongregate.")]
		public FsmString kongregateID;
		
		[RequiredField]
		[Tooltip("Valid session auth ticket issued by Kongregate.")]
		public FsmString authTicket;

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
			// Both values are read once, when the request is built. The user ID is sent as a
			// string, so nothing here parses or checks it as a number.
			PlayFabClientAPI.LinkKongregate(new LinkKongregateAccountRequest() 
			{
				KongregateId = kongregateID.Value,
				AuthTicket = authTicket.Value
			},
			result =>
			{
				if (log)
				{
					Debug.Log("PVUELog - Linking Kongregate was successful (Client)!");
				}
				
				Finish();
			},
			errorCall =>
			{
				// This is logged regardless of the log flag. The failure path leaves the action
				// unfinished and relies on errorEvent.
				Debug.Log("PVUELog - There was an error Linking Kongregate (Client)! The error is: '" + errorCall.Error + "'!");
				error.Value = errorCall.Error.ToString();
				Fsm.Event(errorEvent);
			});
		}
	}
}
