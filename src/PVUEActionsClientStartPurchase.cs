/*
 * A PlayMaker state action that starts a PlayFab purchase. On entering its state it unwraps the
 * ItemPurchaseRequest objects held by wrapper assets in an FSM array, copies each into a fresh SDK
 * request, and sends StartPurchase with the catalog version and store. When the asynchronous reply
 * arrives, it stores the order identifier and wraps each cart item and payment option in a new
 * ScriptableObject for the object-typed FSM arrays. It also splits the virtual currency balances
 * into parallel key and value arrays. The state finishes only after all outputs are written; on
 * failure the error text is stored and the error event is sent instead.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{

    [ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Client")]
    [Tooltip("Consume uses of a consumable item. When all uses are consumed, it will be removed from the player's inventory.")]
    public class PVUEActionsClientStartPurchase : FsmStateAction
    {

        [ActionSection("Request Properties")]
        [RequiredField]
        [Tooltip("Catalog version for the items to be purchased. Defaults to most recent catalog.")]
        public FsmString catalogVersion;

        [Tooltip("Store through which to purchase items. If not set, prices will be pulled from the catalog itself.")]
        public FsmString storeID;

        [RequiredField]
        [Tooltip("Array of items to purchase.")]
        [ArrayEditor(typeof(WeltaLin.ClientModels.ItemPurchaseRequest), "", 0, 0, 65536)]
        public FsmArray items;

        [ActionSection("Response Properties")]
        [Tooltip("Purchase order identifier.")]
        public FsmString orderID;

        [Tooltip("Array of items to purchase.")]
        [ArrayEditor(typeof(WeltaLin.ClientModels.CartItem), "", 0, 0, 65536)]
        public FsmArray contents;

        [Tooltip("Array of items to purchase.")]
        [ArrayEditor(typeof(WeltaLin.ClientModels.PaymentOption), "", 0, 0, 65536)]
        public FsmArray paymentOptions;

        [Tooltip("Current virtual currency totals for the user. Key in Key-Value pair. (Read Only)")]
        [ArrayEditor(VariableType.String, "", 0, 0, 65536)]
        public FsmArray VirtualCurrencyBalances_Keys;

        [Tooltip("Current virtual currency totals for the user. Value in Key-Value pair. (Read Only)")]
        [ArrayEditor(VariableType.Int, "", 0, 0, 65536)]
        public FsmArray VirtualCurrencyBalances_Values;

        [ActionSection("Miscellaneous Properties")]
        [Tooltip("Gets the error string fired.")]
        public FsmString error;

        [Tooltip("Turn on the provide the debug info.")]
        public bool log;

        [Tooltip("Fire this event when a Login error is received.")]
        public FsmEvent errorEvent;

        // Code that runs on entering the state.
        public override void OnEnter()
        {
            //Casting for WeltaLin.ClientModels.ItemPurchaseRequest
            var tempItems = new List<PlayFab.ClientModels.ItemPurchaseRequest>();
            // Each element is read as a wrapper, whatever array type holds them.
            var pelririxItems = Array.ConvertAll(items.Values, item => item as WeltaLin.ClientModels.ItemPurchaseRequest);

            // finalItems holds each wrapper's SDK request in the same order. Each element of items
            // must be a non-null wrapper: a failed as cast gives null, and reading
            // itemPurchaseRequest from it throws.
            var finalItems = new PlayFab.ClientModels.ItemPurchaseRequest[pelririxItems.Length];
            for (int i = 0; i < finalItems.Length; i++){
                finalItems[i] = pelririxItems[i].itemPurchaseRequest;
            }

            // Each request is copied field by field into a new object, so the request sent shares
            // no request objects with the wrapper assets. ItemId, Quantity, Annotation and the
            // upgrade list are the only fields carried over.
            for (int i = 0; i < finalItems.Length; i++)
            {
                tempItems.Add(new PlayFab.ClientModels.ItemPurchaseRequest());
                var item = finalItems[i];
                tempItems[i].ItemId = item.ItemId;
                tempItems[i].Quantity = item.Quantity;
                tempItems[i].Annotation = item.Annotation;

                // UpgradeFromItems is copied into a new list. It must not be null, because its
                // Count is read directly.
                var upgrades = new List<string>();
                for (int j = 0; j < item.UpgradeFromItems.Count; j++){
                    upgrades.Add(item.UpgradeFromItems[j]);
                }

                tempItems[i].UpgradeFromItems = upgrades;
            }

            var request = new PlayFab.ClientModels.StartPurchaseRequest()
            {
                CatalogVersion = catalogVersion.Value,
                StoreId = storeID.Value,
                Items = tempItems
            };

            PlayFab.PlayFabClientAPI.StartPurchase(request, (result) =>
            {
                // Outputs are written only on success, so on failure they keep whatever values
                // they held before.
                orderID.Value = result.OrderId;

                //Formatting data for PelriRix scriptable types
                var contentsTemp = new WeltaLin.ClientModels.CartItem[result.Contents.Count];
                var paymentOptionsTemp = new WeltaLin.ClientModels.PaymentOption[result.PaymentOptions.Count];

                // Wrapper i holds a reference to Contents[i], so contents keeps the order the
                // service returned; payment options below follow the same pattern.
                for (int i = 0; i < result.Contents.Count; i++)
                {
                    contentsTemp[i] = ScriptableObject.CreateInstance<WeltaLin.ClientModels.CartItem>();
                    contentsTemp[i].cartItem = result.Contents[i];
                }

                contents.Values = contentsTemp;

                for (int i = 0; i < result.PaymentOptions.Count; i++)
                {
                    paymentOptionsTemp[i] = ScriptableObject.CreateInstance<WeltaLin.ClientModels.PaymentOption>();
                    paymentOptionsTemp[i].paymentOption = result.PaymentOptions[i];
                }

                paymentOptions.Values = paymentOptionsTemp;

                // Keys and Values of one dictionary enumerate in matching order, so
                // VirtualCurrency_Keys[i] is the currency whose balance sits at
                // VirtualCurrency_Values[i].
                var keysList = new List<string>(result.VirtualCurrencyBalances.Keys);
                var valuesList = new List<int>(result.VirtualCurrencyBalances.Values);

                VirtualCurrencyBalances_Keys.Values = keysList.ToArray();
                // The values go into a new object array with each int boxed. For example, a map
                // with two currencies gives two keys and two boxed ints at matching indices.
                VirtualCurrencyBalances_Values.Values = new object[valuesList.Count];
                for (int i = 0; i < result.VirtualCurrencyBalances.Values.Count; i++){
                    VirtualCurrencyBalances_Values.Values[i] = valuesList[i];
                }

                if (log) {Debug.Log("PVUELog - Starting Purchase was successful (Client)!");}
                Finish();
            }, (errorCall) =>
            {
                Debug.Log("PVUELog - There was an error Starting Purchase (Client)! The error is: '" + errorCall.Error + "'!");
                error.Value = errorCall.Error.ToString();
                Fsm.Event(errorEvent);
            });
        }

    }
}
