/*
 * Looks up a purchase order through PlayFab's client API and copies its details into PlayMaker
 * string variables. OnEnter sends the order ID. The success callback writes the order ID,
 * provider, provider transaction ID, status and purchase date, then finishes. On failure it stores
 * the error text and fires errorEvent.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using PlayFab;
using PlayFab.ClientModels;
using WeltaLin.ClientModels;

namespace HutongGames.PlayMaker.Actions
{
    /// <summary>
    /// Retrieves a completed purchase along with its current PlayFab status.
    /// </summary>
    [ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Client")]
    [Tooltip("Retrieves a completed purchase along with its current PlayFab status.")]
    public class PVUEActionsClientGetPurchase : FsmStateAction
    {
        #region Fields

        // Request Properties

        [ActionSection("Request Properties")]

        [RequiredField]
        [Tooltip("Purchase order identifier.")]
        public FsmString orderID;

        // Response Properties

        [ActionSection("Response Properties")]

        [Tooltip("Purchase order identifier. (Read Only)")]
        public FsmString orderIDResponse;

        [Tooltip("Payment provider used for transaction (If not VC). (Read Only)")]
        public FsmString paymentProvider;

        [Tooltip("Provider transaction ID (If not VC). (Read Only)")]
        public FsmString transactionID;

        [Tooltip("PlayFab transaction status. (Read Only)")]
        public FsmString transactionStatus;

        /// <summary>
        /// Stored as text because the date is turned into a string before assignment.
        /// </summary>
        [Tooltip("Date and time of the purchase. (Read Only)")]
        public FsmString purchaseDate;

        // Misc. Properties

        [ActionSection("Miscellaneous Properties")]

        [Tooltip("Gets the error string fired.")]
        public FsmString error;

        [Tooltip("Turn on the provide the debug info.")]
        public bool log;

        [Tooltip("Fire this event when a Login error is received.")]
        public FsmEvent errorEvent;

        #endregion

        /// <summary>
        /// Asynchronous: the outputs stay unchanged and the action stays active until PlayFab
        /// answers.
        /// </summary>
        public override void OnEnter()
        {
            PlayFabClientAPI.GetPurchase(new GetPurchaseRequest
            {
                OrderId = orderID.Value
            },
            (GetPurchaseResult result) =>
            {
                orderIDResponse.Value = result.OrderId;
                paymentProvider.Value = result.PaymentProvider;
                transactionID.Value = result.TransactionId;
                transactionStatus.Value = result.TransactionStatus;
                // ToString uses the current culture's default format, so the stored text can
                // differ between machines.
                purchaseDate.Value = result.PurchaseDate.ToString();

                if (log)
                {
                    Debug.Log("PVUELog - Getting Purchase was successful (Client)!");
                }

                // Finish follows the writes, so a FINISHED transition sees all five outputs
                // filled.
                Finish();
            },
            (PlayFabError errorCall) =>
            {
                // Logged even when log is off. Only errorEvent moves the FSM on after a failure,
                // because Finish is not called here.
                Debug.Log("PVUELog - There was an error Getting Purchase (Client)! The error is: '" + errorCall.Error + "'!");

                error.Value = errorCall.Error.ToString();

                Fsm.Event(errorEvent);
            });
        }
    }
}
