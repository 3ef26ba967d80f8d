/*
 * Buys one catalog item with virtual currency through PlayFab's client API as a PlayMaker state
 * action. OnEnter sends the item ID, the currency, the price the client expects, and optional
 * catalog, store and character IDs. The success callback wraps each purchased item in a new
 * ScriptableObject, stores the array and finishes. On failure it keeps the error text and sends
 * errorEvent.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using PlayFab;
using PlayFab.ClientModels;
using WeltaLin.ClientModels;

namespace HutongGames.PlayMaker.Actions
{
    /// <summary>
    /// Buys a single item with virtual currency. You must specify both the virtual currency to use to purchase, as well as what the client believes the price to be. This lets the server fail the purchase if the price has changed.
    /// </summary>
    [ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Client")]
    [Tooltip("Buys a single item with virtual currency. You must specify both the virtual currency to use to purchase, as well as what the client believes the price to be. This lets the server fail the purchase if the price has changed.")]
    public class PVUEActionsClientPurchaseItem : FsmStateAction
    {
        #region Fields

        // Request Properties

        [ActionSection("Request Properties")]

        [RequiredField]
        [Tooltip("Unique identifier of the item to purchase.")]
        public FsmString itemID;

        [RequiredField]
        [Tooltip("Virtual currency to use to purchase the item.")]
        public FsmString virtualCurrency;

        /// <summary>
        /// Sent as the expected price. If it differs from the server's current price, the purchase
        /// is rejected and the error callback runs.
        /// </summary>
        [RequiredField]
        [Tooltip("Price the client expects to pay for the item (in case a new catalog or store was uploaded, with new prices).")]
        public FsmInt price;

        /// <summary>
        /// The catalog version and store ID are passed through as they stand, with no check here.
        /// </summary>
        [Tooltip("Catalog version for the items to be purchased (defaults to most recent version.")]
        public FsmString catalogVersion;

        [Tooltip("Store to buy this item through. If not set, prices default to those in the catalog.")]
        public FsmString storeID;

        /// <summary>
        /// Passed on as given, so the purchase request carries whatever character ID is set.
        /// </summary>
        [Tooltip("Unique PlayFab assigned ID for a specific character owned by a user.")]
        public FsmString characterID;

        // Response Properties

        [ActionSection("Response Properties")]

        [Tooltip("Details for the items purchased. (Read Only)")]
        [UIHint(UIHint.Variable)]
        [ArrayEditor(typeof(WeltaLin.ClientModels.ItemInstance))]
        public FsmArray items;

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
        /// Asynchronous: items keeps its old contents until the success reply arrives.
        /// </summary>
        public override void OnEnter()
        {
            PlayFabClientAPI.PurchaseItem(new PurchaseItemRequest
            {
                ItemId        = itemID.Value,
                VirtualCurrency = virtualCurrency.Value,
                Price         = price.Value,
                CatalogVersion = catalogVersion.Value,
                StoreId = storeID.Value,
                CharacterId = characterID.Value
            },
            (PurchaseItemResult result) =>
            {
                // Sized from the reply, because one purchase can return more than one item
                // instance.
                WeltaLin.ClientModels.ItemInstance[] itemInstanceArray = new WeltaLin.ClientModels.ItemInstance[result.Items.Count];

                for (int i = 0; i < result.Items.Count; i++)
                {
                    // A new wrapper per item lets the object-typed FsmArray hold the PlayFab item
                    // it carries.
                    itemInstanceArray[i] = ScriptableObject.CreateInstance<WeltaLin.ClientModels.ItemInstance>();
                    itemInstanceArray[i].itemInstance = result.Items[i];
                }

                items.Values = itemInstanceArray;

                if (log)
                {
                    Debug.Log("PVUELog - Purchasing Item was successful (Client)!");
                }

                // Called only after items is replaced, so FINISHED transitions see the purchased
                // items.
                Finish();
            },
            (PlayFabError errorCall) =>
            {
                // Logged regardless of log. A price mismatch or a shortfall of currency ends up
                // here, and only errorEvent moves the state on.
                Debug.Log("PVUELog - There was an error Purchasing Item (Client)! The error is: '" + errorCall.Error + "'!");

                error.Value = errorCall.Error.ToString();

                Fsm.Event(errorEvent);
            });
        }
    }
}
