/*
 * Reads one catalog entry, picked by index from a PlayMaker array of wrapped catalog items, and
 * copies its bundle contents into four output arrays: granted item IDs, random result table IDs,
 * and the granted virtual currencies split into parallel code and amount arrays. Everything
 * happens in OnEnter, which unwraps the PlayFab CatalogItem, fills the outputs and calls Finish.
 * No PlayFab request is made, so the action completes within the state entry.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using System.Collections.Generic;
using PlayFab;
using PlayFab.ClientModels;
using WeltaLin.ClientModels;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Connected API")]
    [Tooltip("Retrieves the Item Catalog Bundle properties using given index.")]
    public class PVUEActionsClientGetBundlesFromCatalogItemsIndex : FsmStateAction
    {
        /// <summary>
        /// Each element must be the wrapper type whose catalogItem field holds the PlayFab item;
        /// OnEnter casts the chosen element, so another type at that index throws
        /// InvalidCastException.
        /// </summary>
        [ActionSection("Request Properties")]
        [Tooltip("Which catalog is being requested?")]
        [UIHint(UIHint.Variable)]
        [ArrayEditor(typeof(WeltaLin.ClientModels.CatalogItem))]
        public FsmArray catalog;
        /// <summary>
        /// Zero-based; it must lie in 0 to catalog.Length - 1, or reading catalog.Values throws
        /// IndexOutOfRangeException.
        /// </summary>
        [Tooltip("The index of the item requested from the Catalog.")]
        public FsmInt index;
        [ActionSection("Response Properties")]
        [Tooltip("Unique ItemId values for all items which will be added to the player inventory when the bundle is added. (Read Only)")]
        [ArrayEditor(VariableType.String)]
        public FsmArray bundleItems;
        [Tooltip("Unique TableId values for all RandomResultTable objects which are part of the bundle (random tables will be resolved and add the relevant items to the player inventory when the bundle is added). (Read Only)")]
        [ArrayEditor(VariableType.String)]
        public FsmArray bundleResultsTable;
        /// <summary>
        /// Filled in step with BundleVirtualCurrency_Values, so entry i here is the currency whose
        /// amount is entry i there.
        /// </summary>
        [Tooltip("Virtual currency types and balances which will be added to the player inventory when the bundle is added. Key (String) of Key-Value Pair in Dictionary. (Read Only)")]
        [ArrayEditor(VariableType.String)]
        public FsmArray BundleVirtualCurrency_Keys;
        [Tooltip("Virtual currency types and balances which will be added to the player inventory when the bundle is added. Value (Int) of Key-Value Pair in Dictionary. (Read Only)")]
        [ArrayEditor(VariableType.Int)]
        public FsmArray BundleVirtualCurrency_Values;
        [ActionSection("Miscellaneous Properties")]
        [Tooltip("Turn on the provide the debug info.")]
        public bool log;
        
		public override void OnEnter()
        {
			PlayFab.ClientModels.CatalogItem valueCatalogItem = ((WeltaLin.ClientModels.CatalogItem)catalog.Values[index.Value]).catalogItem;

            // An item without a bundle skips every assignment, so the four output arrays keep
            // whatever they held before.
            if(valueCatalogItem.Bundle != null)
            {
                List<string> items = valueCatalogItem.Bundle.BundledItems;
                List<string> resultsTable = valueCatalogItem.Bundle.BundledResultTables;
                // Currency keys and amounts are read from the same dictionary without changes in
                // between, so position i of the key array matches position i of the value array.
                // A missing list or dictionary gives empty arrays.
                Dictionary<string, uint> currencies = valueCatalogItem.Bundle.BundledVirtualCurrencies ?? new Dictionary<string, uint>();
                List<string> BundleVirtualCurrency_KeysValue = new List<string>(currencies.Keys);
                List<uint> BundleVirtualCurrency_ValuesValue = new List<uint>(currencies.Values);

				// A null list becomes an empty array instead of leaving the previous contents in
				// place.
				bundleItems.Values = items != null ? items.ToArray() : new string[0];
                bundleResultsTable.Values = resultsTable != null ? resultsTable.ToArray() : new string[0];
                BundleVirtualCurrency_Keys.Values = BundleVirtualCurrency_KeysValue.ToArray();
                // Amounts are uint but the array holds PlayMaker ints, so each one is converted in
                // turn: an amount of 250 becomes the int 250, while one above 2147483647 makes
                // Convert.ToInt32 throw OverflowException.
                BundleVirtualCurrency_Values.Values = new object[BundleVirtualCurrency_ValuesValue.Count];
                for (int i = 0; i < BundleVirtualCurrency_ValuesValue.Count; i++)
                {
                    BundleVirtualCurrency_Values.Values[i] = System.Convert.ToInt32(BundleVirtualCurrency_ValuesValue[i]);
                }
            }

            Finish();
        }
    }
}
