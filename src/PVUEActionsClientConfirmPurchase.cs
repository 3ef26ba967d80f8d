/*
 * Confirms a purchase order through PlayFab's client API when the state is entered. On success the
 * order id and purchase date are copied out. Each returned inventory item is wrapped in a newly
 * created ItemInstance scriptable object so the list can sit in a PlayMaker array. On failure the
 * error text is stored and errorEvent is fired.
 */
using System;
using HutongGames.PlayMaker;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory ("P-VUE (PlayFab Visual Unity Extensions) - Client")]
	[Tooltip("Confirms with the payment provider that the purchase was approved (if applicable) and adjusts inventory and virtual currency balances as appropriate.")]
	public class PVUEActionsClientConfirmPurchase : FsmStateAction 
	{
		[ActionSection("Request Properties")]
		[RequiredField]
		[Tooltip("Purchase order identifier returned from StartPurchase.")]
		public FsmString orderID;
		[ActionSection("Response Properties")]
		[Tooltip("Purchase order identifier. (Read Only)")]
		public FsmString orderIDResponse;
		[Tooltip("Date and time of the purchase.")]
		public FsmString purchaseDate;
		[Tooltip("Array of items purchased. (Read Only)")]
		[ArrayEditor(typeof(WeltaLin.ClientModels.ItemInstance))]
		public FsmArray items;
		[ActionSection("Miscellaneous Properties")]
		[Tooltip("Gets the error string fired.")]
		public FsmString error;
		[Tooltip("Turn on the provide the debug info.")]
		public bool log;
		[Tooltip("Fire this event when a Login error is received.")]
		public FsmEvent errorEvent;

		public override void OnEnter()
		{
			PlayFabClientAPI.ConfirmPurchase(new ConfirmPurchaseRequest() 
			{ //fill in info here.
				OrderId = orderID.Value,
			}, 
			result => 
			{ //RESPONSE
				orderIDResponse.Value = result.OrderId;
				// DateTime.ToString uses the current culture's format, so this text varies with
				// the device locale.
				purchaseDate.Value = result.PurchaseDate.ToString();
				// One new wrapper is created per returned item on every successful call, and an
				// empty Items list gives an empty array.
				WeltaLin.ClientModels.ItemInstance[] tempResult = new WeltaLin.ClientModels.ItemInstance[result.Items.Count];
				for (int i = 0; i < result.Items.Count; i++)
				{
					tempResult[i] = ScriptableObject.CreateInstance<WeltaLin.ClientModels.ItemInstance>();
					tempResult[i].itemInstance = result.Items[i];
				}
				items.Values = tempResult;

				if (log)
				{
					Debug.Log("PVUELog - Confirming Purchase was successful (Client)!");
				}
				
				//finish the action
				Finish();
			}, 
			errorCall => 
			{ //ERROR
				Debug.Log("PVUELog - There was an error Confirming Purchase (Client)! The error is: '" + errorCall.Error + "'!"   ); //log to debug.
				error.Value = errorCall.Error.ToString(); //set error message.
				// The log flag is not consulted here, and Finish is not called on this path.
				Fsm.Event(errorEvent); //call error event
			} );
		}
	}
}
