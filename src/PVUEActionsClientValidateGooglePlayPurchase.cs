/*
 * Sends a Google Play purchase receipt and its signature to PlayFab for validation, together with
 * a currency code and price. The request is built in OnEnter from the FSM variables; success only
 * logs and finishes, returning no data to the FSM, while failure stores the error code's name and
 * fires errorEvent.
 */
using System;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Client")]
    [Tooltip("Validates a Google Play purchase and gives the corresponding item to the player.")]
    public class PVUEActionsClientValidateGooglePlayPurchase : FsmStateAction
    {
        [ActionSection("Request Properties")]

        [RequiredField]
        [Tooltip("Original JSON string returned by the Google Play IAB API..")]
        public FsmString receiptJson;

        [RequiredField]
        [Tooltip("Signature returned by the Google Play IAB API..")]
        public FsmString signature;

        [Tooltip("Currency used for the purchase.")]
        public FsmString currencyCode;

        /// <summary>
        /// Held as a signed FsmInt but sent as an unsigned value; the conversion happens in
        /// OnEnter.
        /// </summary>
        [Tooltip("Amount of the stated currency paid for the object.")]
        public FsmInt purchasePrice;


        [ActionSection("Miscellaneous Properties")]

        [Tooltip("Gets the error string fired.")]
        public FsmString error;

        [Tooltip("Turn on the provide the debug info.")]
        public bool log;

        [Tooltip("Fire this event when a Login error is received.")]
        public FsmEvent errorEvent;


        public override void OnEnter()
        {
            // Convert.ToUInt32 turns purchasePrice into the unsigned field the request needs: 0
            // and positive values pass through unchanged, so 199 stays 199, while a negative value
            // throws OverflowException here before any request is sent.
            PlayFabClientAPI.ValidateGooglePlayPurchase(new ValidateGooglePlayPurchaseRequest
            {
                ReceiptJson = receiptJson.Value,
                Signature = signature.Value,
                CurrencyCode = currencyCode.Value,
                PurchasePrice = Convert.ToUInt32(purchasePrice.Value)
            }, result =>
            {
                if (log) { Debug.Log("PVUELog - Validating Google Play Purchase was successful (Client)!"); }
                Finish();
            }, errorCall =>
            {
                Debug.Log("PVUELog - There was an error Validating Google Play Purchase (Client)! The error is: '" + errorCall.Error + "'!");
                error.Value = errorCall.Error.ToString();
                // Finish is not called, so the state waits on the transition bound to errorEvent.
                Fsm.Event(errorEvent);
            });
        }
    }
}
