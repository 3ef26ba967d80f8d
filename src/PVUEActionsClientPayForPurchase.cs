/*
 * Pays for an existing purchase order through PlayFab's client API and unpacks the reply into
 * PlayMaker variables. OnEnter sends the order ID, provider, currency and optional provider
 * transaction ID. On success, scalar fields are copied and two currency dictionaries are each
 * split into paired key and value arrays; prices are narrowed to int before the action finishes.
 * On failure the error text is stored and errorEvent fires.
 */
using System.Collections.Generic;
using UnityEngine;
using HutongGames.PlayMaker;
using PlayFab;
using PlayFab.ClientModels;
using WeltaLin.ClientModels;

namespace HutongGames.PlayMaker.Actions
{
    /// <summary>
    /// Selects a payment option for purchase order created via StartPurchase
    /// </summary>
    [ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Client")]
    [Tooltip("Selects a payment option for purchase order created via StartPurchase.")]
    public class PVUEActionsClientPayForPurchase : FsmStateAction
    {
        #region Fields

        // Request Properties

        [ActionSection("Request Properties")]

        [RequiredField]
        [Tooltip("Purchase order identifier returned from StartPurchase.")]
        public FsmString orderID;

        [RequiredField]
        [Tooltip("Payment provider to use to fund the purchase.")]
        public FsmString providerName;

        [RequiredField]
        [Tooltip("Currency to use to fund the purchase.")]
        public FsmString currency;

        /// <summary>
        /// Optional in this form: the current value is passed on as it stands.
        /// </summary>
        [Tooltip("Payment provider transaction identifier. Required for Facebook Payments.")]
        public FsmString providerTransactionID;

        // Response Properties

        [ActionSection("Response Properties")]

        [Tooltip("Purchase order identifier. (Read Only)")]
        public FsmString orderIDResponse;

        [Tooltip("Status of the transaction. (Read Only)")]
        public FsmString status;

        /// <summary>
        /// Index i here pairs with index i in VCAmount_Values, because both are built from the same
        /// dictionary.
        /// </summary>
        [Tooltip("Virtual currency cost of the transaction. Key (String) of Key-Value Pair. (Read Only)")]
        [ArrayEditor(VariableType.String)]
        public FsmArray VCAmount_Keys;
        [Tooltip("Virtual currency cost of the transaction. Value (Int) of Key-Value Pair. (Read Only)")]
        [ArrayEditor(VariableType.Int)]
        public FsmArray VCAmount_Values;

        [Tooltip("Real world currency for the transaction. (Read Only)")]
        public FsmString purchaseCurrency;

        /// <summary>
        /// Holds the reply's price after Convert.ToInt32, not the raw value.
        /// </summary>
        [Tooltip("Real world cost of the transaction. (Read Only)")]
        public FsmInt purchasePrice;

        [Tooltip("Local credit applied to the transaction (provider specific). (Read Only)")]
        public FsmInt creditApplied;

        [Tooltip("Provider used for the transaction. (Read Only)")]
        public FsmString providerData;

        [Tooltip("URL to the purchase provider page that details the purchase. (Read Only)")]
        public FsmString purchaseConfirmationPageURL;

        /// <summary>
        /// This holds the user's currency totals, a separate dictionary from VCAmount, and is split
        /// the same way.
        /// </summary>
        [Tooltip("Current virtual currency totals for the user. Key (String) of Key-Value Pair. (Read Only)")]
        [ArrayEditor(VariableType.String)]
        public FsmArray VirtualCurrency_Keys;
        [Tooltip("Current virtual currency totals for the user. Value (Int) of Key-Value Pair. (Read Only)")]
        [ArrayEditor(VariableType.Int)]
        public FsmArray VirtualCurrency_Values;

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
        /// The request is asynchronous. All outputs stay unchanged until the success callback runs.
        /// </summary>
        public override void OnEnter()
        {
            PlayFabClientAPI.PayForPurchase(new PayForPurchaseRequest
            {
                OrderId  = orderID.Value,
                ProviderName = providerName.Value,
                Currency = currency.Value,
                ProviderTransactionId = providerTransactionID.Value
            },
            (PayForPurchaseResult result) =>
            {
                orderIDResponse.Value = result.OrderId;
                // Status is converted with ToString, so the variable holds its text form.
                status.Value = result.Status.ToString();

                // Key-Value pair breaking
                List<string> vcAmountKeys = new List<string>(result.VCAmount.Keys);
                // Keys and Values of one dictionary enumerate in the same order, so the two lists
                // stay aligned by index.
                List<int> vcAmountValues = new List<int>(result.VCAmount.Values);

                // Convert to FSM proper data
                VCAmount_Keys.Values = vcAmountKeys.ToArray();
                // FsmArray.Values is object[], so each int is boxed into a fresh array of matching
                // length.
                VCAmount_Values.Values = new object[vcAmountValues.Count];
                for (int i = 0; i < vcAmountValues.Count; i++)
                {
                    VCAmount_Values.Values[i] = vcAmountValues[i];
                }

                // Convert.ToInt32 narrows the reply value to fit FsmInt. A value outside the int
                // range throws OverflowException inside the callback.
                purchasePrice.Value = System.Convert.ToInt32(result.PurchasePrice);
                creditApplied.Value = System.Convert.ToInt32(result.CreditApplied);

                purchaseCurrency.Value = result.PurchaseCurrency;
                providerData.Value = result.ProviderData;
                purchaseConfirmationPageURL.Value = result.PurchaseConfirmationPageURL;

                // This second split repeats the VCAmount pattern for the user's currency totals.
                List<string> keys = new List<string>(result.VirtualCurrency.Keys);
                List<int> values = new List<int>(result.VirtualCurrency.Values);

                VirtualCurrency_Keys.Values = keys.ToArray();
                VirtualCurrency_Values.Values = new object[values.Count];
                for (int i = 0; i < values.Count; i++)
                {
                    VirtualCurrency_Values.Values[i] = values[i];
                }

                if (log)
                {
                    Debug.Log("PVUELog - Paying For Purchase was successful (Client)!");
                }

                // Finish runs only after every output has been written.
                Finish();
            },
            (PlayFabError errorCall) =>
            {
                // Logged whether or not log is set. Without a transition on errorEvent, the FSM
                // stays in this state.
                Debug.Log("PVUELog - There was an error Paying For Purchase (Client)! The error is: '" + errorCall.Error + "'!");

                error.Value = errorCall.Error.ToString();

                Fsm.Event(errorEvent);
            });
        }
    }
}
