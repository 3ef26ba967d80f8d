using UnityEngine;
using HutongGames.PlayMaker;
using PlayFab;
using PlayFab.ClientModels;

namespace HutongGames.PlayMaker.Actions
{
    ///<Summary>
    /// Restores all in-app purchases based on the given refresh receipt.
    ///</Summary>
    [ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Client")]
    [Tooltip("Restores all in-app purchases based on the given refresh receipt.")]
    public class PVUEActionsClientRestoreIOSPurchases : FsmStateAction
    {
        /// <summary>
        /// REQUEST PROPERTIES/VARIABLES
        /// </summary>
        #region Request Properties
        [ActionSection("Request Properties")]

        [RequiredField]
        [Tooltip("Base64 encoded receipt data, passed back by the App Store as a result of a successful purchase.")]
        public FsmString receiptData;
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
            // receiptData is passed through unchanged, and the action itself does not encode or
            // check it.
            PlayFabClientAPI.RestoreIOSPurchases(new RestoreIOSPurchasesRequest{ ReceiptData = receiptData.Value }, result =>
            {
                // Nothing from the response is kept. Success is signalled only by finishing.
                if(log)
                    Debug.Log("PVUELog - Restoring iOS Purchases was successful (Client)!");

                Finish();

            }, error => {
                // This message is logged even when log is false, and errorEvent fires in place of
                // Finish.
                Debug.Log("PVUELog - There was an error Restoring iOS Purchases (Client)! The error is: '" + error.Error + "'!");

                //Save the error debug found at the API call.
                this.error.Value = error.Error.ToString();

                //Fire the failed call event.
                Fsm.Event(errorEvent);
            });
        }
    }
}
