/*
 * Copies every field of one PlayFab inventory item instance into PlayMaker variables. The input
 * variable holds a wrapper object, and the PlayFab ItemInstance is read from its itemInstance
 * field. Strings, dates as text, counts and the price are written directly. Nullable counts,
 * bundle contents and custom data are written only when present. Custom data is split into a key
 * array and a value array with matching positions. The action finishes at once and sends no event.
 */
namespace HutongGames.PlayMaker.Actions
{

    [ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Connected API")]
	[Tooltip("Retrieves all the Response Properties from the provided Item Instance.")]
	public class PVUEActionsClientGetItemInstanceProperties : FsmStateAction
	{

        [ActionSection("Request Properties")]
        [RequiredField]
        [UIHint(UIHint.Variable)]
        [Tooltip("Inventory item in the user's current inventory.")]
        [ObjectType(typeof(WeltaLin.ClientModels.ItemInstance))]
        public FsmObject itemInstance;

        [ActionSection("Response Properties")]
        [Tooltip("Unique identifier for the inventory item, as defined in the catalog. (Read Only)")]
        public FsmString itemID;
        [Tooltip("Unique item identifier for this specific instance of the item. (Read Only)")]
        public FsmString itemInstanceID;
        [Tooltip("Class name for the inventory item, as defined in the catalog. (Read Only)")]
        public FsmString itemClass;
        [Tooltip("Timestamp for when this instance was purchased. (Read Only)")]
        public FsmString purchaseDate;
        [Tooltip("Timestamp for when this instance will expire. (Read Only)")]
        public FsmString expirationDate;
        [Tooltip("Total number of remaining uses, if this is a consumable item. (Read Only)")]
        public FsmInt remainingUses;
        [Tooltip("The number of uses that were added or removed to this item in this call. (Read Only)")]
        public FsmInt usesIncrementedBy;
        [Tooltip("Game specific comment associated with this instance when it was added to the user inventory. (Read Only)")]
        public FsmString annotation;
        [Tooltip("Catalog version for the inventory item, when this instance was created. (Read Only)")]
        public FsmString catalogVersion;
        [Tooltip("Unique identifier for the parent inventory item, as defined in the catalog, for object which were added from a bundle or container. (Read Only)")]
        public FsmString bundleParent;
        [Tooltip("CatalogItem DisplayName at the time this item was purchased. (Read Only)")]
        public FsmString displayName;
        [Tooltip("Currency type for the cost of the catalog item. (Read Only)")]
        public FsmString unitCurrency;
        [Tooltip("Cost of the catalog item in the given currency. (Read Only)")]
        public FsmInt unitPrice;
        [Tooltip("Array of unique items that were awarded when this catalog item was purchased. (Read Only)")]
        [ArrayEditor(VariableType.String)]
        public FsmArray bundleContents;
        [Tooltip("A set of custom key pairs on the inventory item. (Read Only)")]
        [ArrayEditor(VariableType.String)]
        public FsmArray customDataKeys;
        [Tooltip("A set of custom value pairs on the inventory item. (Read Only)")]
        [ArrayEditor(VariableType.String)]
        public FsmArray customDataValues;

        [ActionSection("Miscellaneous Properties")]
        [Tooltip("Gets the error string fired.")]
        public FsmString error;
        [Tooltip("Turn on the provide the debug info.")]
        public bool log;
        [Tooltip("Fire this event when a Login error is received.")]
        public FsmEvent errorEvent;


        public override void OnEnter()
		{

            // A value of another type gives null through the "as" cast, and reading
            // item.itemInstance then throws before any output is set.
            WeltaLin.ClientModels.ItemInstance item = itemInstance.Value as WeltaLin.ClientModels.ItemInstance;
            PlayFab.ClientModels.ItemInstance determinedItemInstance = item.itemInstance;

            itemID.Value = determinedItemInstance.ItemId;
            itemInstanceID.Value = determinedItemInstance.ItemInstanceId;
            itemClass.Value = determinedItemInstance.ItemClass;
            // Both timestamps are turned into text with ToString, which uses the current culture,
            // so the same date can read differently on machines with different locale settings.
            purchaseDate.Value = determinedItemInstance.PurchaseDate.ToString();
            expirationDate.Value = determinedItemInstance.Expiration.ToString();

            // When a count has no value, the output is left unchanged rather than set to zero, so
            // it can still hold a number from an earlier item.
            if (determinedItemInstance.RemainingUses.HasValue)
            {
                remainingUses.Value = determinedItemInstance.RemainingUses.Value;
            }

            if (determinedItemInstance.UsesIncrementedBy.HasValue)
            {
                usesIncrementedBy.Value = determinedItemInstance.UsesIncrementedBy.Value;
            }

            annotation.Value = determinedItemInstance.Annotation;
            catalogVersion.Value = determinedItemInstance.CatalogVersion;
            bundleParent.Value = determinedItemInstance.BundleParent;
            displayName.Value = determinedItemInstance.DisplayName;
            unitCurrency.Value = determinedItemInstance.UnitCurrency;
            // Convert.ToInt32 throws if the unsigned price exceeds int.MaxValue.
            unitPrice.Value = System.Convert.ToInt32(determinedItemInstance.UnitPrice);
            
            // With no bundle list, bundleContents keeps its earlier contents. This path sets the
            // string storage through stringValues, while the custom data arrays are set through
            // Values.
            if(determinedItemInstance.BundleContents != null)
            {
                bundleContents.stringValues = determinedItemInstance.BundleContents.ToArray();
            }

            if (determinedItemInstance.CustomData != null)
            {
                // The dictionary is copied, and then its keys and values are listed in the same
                // order. For example, {"color": "red", "size": "L"} gives keys ["color", "size"]
                // and values ["red", "L"], with the same index linking each pair.
                System.Collections.Generic.Dictionary<string, string> customDataReturned = new System.Collections.Generic.Dictionary<string, string>(determinedItemInstance.CustomData);
                System.Collections.Generic.List<string> determinedKeys = new System.Collections.Generic.List<string>(customDataReturned.Keys);
                customDataKeys.Values = determinedKeys.ToArray();

                System.Collections.Generic.List<string> determinedValues = new System.Collections.Generic.List<string>(customDataReturned.Values);
                customDataValues.Values = determinedValues.ToArray();
            }
            

            // The error field and errorEvent are never set or sent here, so a failure shows up
            // only as an exception.
            Finish();

        }

	}
}
