/*
 * Picks one catalog item by index and reports whether it is consumable, writing "Consumable" or
 * "Durable" to isConsumableOrDurable and filling the usage count, period and period group from the
 * item's consumable settings. Items with no Consumable object are treated as durable and get
 * zeroed outputs. The action calls Finish within OnEnter.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using PlayFab;
using PlayFab.ClientModels;
using WeltaLin.ClientModels;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Connected API")]
    [Tooltip("Retrieves the properties from the Item Catalog.")]
    public class PVUEActionsClientGetConsumableFromCatalogItemsIndex : FsmStateAction
    {
        [ActionSection("Request Properties")]
        [Tooltip("Which catalog is being requested?")]
        [UIHint(UIHint.Variable)]
        [ArrayEditor(typeof(WeltaLin.ClientModels.CatalogItem))]
        public FsmArray catalog;
        [Tooltip("The index of the value in the array.")]
        public FsmInt index;
        /// <summary>
        /// Receives only the text "Consumable" or "Durable", chosen by whether the item has a
        /// Consumable object.
        /// </summary>
        [ActionSection("Response Properties")]
        [Tooltip("Unique identifier for this item. (Read Only)")]
        public FsmString isConsumableOrDurable;
        [Tooltip("Class to which the item belongs. (Read Only)")]
        public FsmInt usageCount;
        [Tooltip("Catalog version for this item. (Read Only)")]
        public FsmFloat usagePeriod;
        [Tooltip("Catalog version for this item. (Read Only)")]
        public FsmString usagePeriodGroup;
        [ActionSection("Miscellaneous Properties")]
        [Tooltip("Turn on the provide the debug info.")]
        public bool log;
        
		public override void OnEnter()
        {
			PlayFab.ClientModels.CatalogItem valueCatalogItem = ((WeltaLin.ClientModels.CatalogItem)catalog.Values[index.Value]).catalogItem;
            if(valueCatalogItem.Consumable != null)
            {
                isConsumableOrDurable.Value = "Consumable";
    			// Count and period are optional; when either is missing, its output keeps the
    			// value it had before, unlike the durable branch, which zeroes them.
    			if(valueCatalogItem.Consumable.UsageCount.HasValue)
    			{
    				// Converted to int for the FsmInt; a count above 2147483647 throws
    				// OverflowException.
    				usageCount.Value = System.Convert.ToInt32(valueCatalogItem.Consumable.UsageCount.Value);
    			}
    			if(valueCatalogItem.Consumable.UsagePeriod.HasValue)
    			{
    				usagePeriod.Value = valueCatalogItem.Consumable.UsagePeriod.Value;
    			}
    			usagePeriodGroup.Value = valueCatalogItem.Consumable.UsagePeriodGroup;
            } else {
                // A durable item has no usage, so the usage outputs are cleared.
                isConsumableOrDurable.Value = "Durable";
                usageCount.Value = 0;
                usagePeriod.Value = 0;
                usagePeriodGroup.Value = "";
            }

            Finish();
        }
    }
}
