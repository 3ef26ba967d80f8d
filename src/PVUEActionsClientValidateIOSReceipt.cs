using UnityEngine;
using HutongGames.PlayMaker;
using PlayFab;
using PlayFab.ClientModels;

namespace HutongGames.PlayMaker.Actions
{
    ///<Summary>
    /// Validates with Apple's server that the receipt for an iOS store transaction is valid.
    ///</Summary>
    [ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Client")]
    [Tooltip("Restores all in-app purchases based on the given refresh receipt.")]
    public class PVUEActionsClientValidateIOSReceipt : FsmStateAction
    {
        /// <summary>
        /// REQUEST PROPERTIES/VARIABLES
        /// </summary>
        #region Request Properties
        [ActionSection("Request Properties")]

        [RequiredField]
        [Tooltip("Base64 encoded receipt data, passed back by the App Store as a result of a successful purchase.")]
        public FsmString receiptData;

        [Tooltip("Currency used for the purchase.")]
        public FsmString currencyCode;

        [Tooltip("Amount of the stated currency paid for the object.")]
        public FsmInt purchasePrice;
        #endregion

        /// <summary>
        /// MISCELLANEOUS PROPERTIES/VARIABLES
        /// </summary>
        #region Miscellaneous Properties
        [ActionSection("Miscellaneous Properties")]

        [Tooltip("Gets the error string fired.")]
        public FsmString error;

        [Tooltip("Turn on the provide the debug info.")]
        public bool log = false;

        [Tooltip("Fire this event when a Login error is received.")]
        public FsmEvent errorEvent;
        #endregion

        ///<Summary>
        /// Executes the API method when the action state is activated.
        ///</Summary>
        public override void OnEnter()
        {
            // The price is sent as the int held by purchasePrice. No conversion from a decimal
            // amount is done here.
            PlayFabClientAPI.ValidateIOSReceipt(new ValidateIOSReceiptRequest{ ReceiptData = receiptData.Value, CurrencyCode = currencyCode.Value, PurchasePrice = purchasePrice.Value }, result =>
            {
                // The response carries nothing this action stores, so success only logs and
                // finishes.
                if(log)
                    Debug.Log("PVUELog - Validating iOS Receipt was successful (Client)!");

                // Finish is reached only on success. Failure fires errorEvent instead.
                Finish();

            }, error => {
                // This message is logged whatever the log flag says.
                Debug.Log("PVUELog - There was an error Validating iOS Receipt (Client)! The error is: '" + error.Error + "'!");

                //Save the error debug found at the API call.
                this.error.Value = error.Error.ToString();

                //Fire the failed call event.
                Fsm.Event(errorEvent);
            });
        }
    }
}
