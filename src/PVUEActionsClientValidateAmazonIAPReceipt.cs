/*
 * Sends an Amazon App Store receipt to PlayFab for validation against a purchased catalog item.
 * The request is built from two required strings and three optional inputs: currency, price and
 * catalog version. OnEnter starts the asynchronous call, success finishes the action, and failure
 * stores the error code name and fires errorEvent. The success result is not read; nothing from it
 * is copied back to the FSM.
 */
using UnityEngine;
using PlayFab;
using PlayFab.ClientModels;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Client")]
	[Tooltip("Validates with Amazon that the receipt for an Amazon App Store in-app purchase is valid and that it matches the purchased catalog item.")]
	public class PVUEActionsClientValidateAmazonIAPReceipt : FsmStateAction 
	{
		[ActionSection("Request Properties")]
		[RequiredField]
		[Tooltip("ReceiptId returned by the Amazon App Store in-app purchase API.")]
		public FsmString receiptID;

		[RequiredField]
		[Tooltip("AmazonId of the user making the purchase as returned by the Amazon App Store in-app purchase API.")]
		public FsmString userID;

		[Tooltip("Currency used for the purchase.")]
		public FsmString currencyCode;

		[Tooltip("Amount of the stated currency paid for the object.")]
		public FsmInt purchasePrice;

		[Tooltip("Catalog version to use when granting receipt item. If null, defaults to primary catalog.")]
		public FsmString catalogVersion;


		[ActionSection("Miscellaneous Properties")]
		[Tooltip("Gets the error string fired.")]
		public FsmString error;

		[Tooltip("Turn on the provide the debug info.")]
		public bool log;

		[Tooltip("Fire this event when a Login error is received.")]
		public FsmEvent errorEvent;
		
		public override void OnEnter()
		{
			// All five inputs are copied straight from the FSM fields. The RequiredField marks on
			// receiptID and userID act only in the editor, and nothing here checks them.
			PlayFabClientAPI.ValidateAmazonIAPReceipt(new ValidateAmazonReceiptRequest()
			{
				// Required
				ReceiptId = receiptID.Value,
				// Required
				UserId = userID.Value,
				// Optional
				CurrencyCode = currencyCode.Value,
				// Optional
				PurchasePrice = purchasePrice.Value,
				// Optional
				CatalogVersion = catalogVersion.Value
			}, (result) =>
				{
				    if (log)
					{
						Debug.Log("PVUELog - Validating Amazon IAP Receipt was successful (Client)!");
					}

					Finish();
				}, (errorCall) =>
				{
					Debug.Log("PVUELog - There was an error Validating Amazon IAP Receipt (Client)! The error is: '" + errorCall.Error + "'!");
					// Only the error code name is kept; the receipt data remains in the FSM fields
					// for a retry.
					error.Value = errorCall.Error.ToString();
					Fsm.Event(errorEvent);
				});
		}
	}
}
