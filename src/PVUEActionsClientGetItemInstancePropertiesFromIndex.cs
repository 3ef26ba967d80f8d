/*
 * Picks one entry from a PlayMaker array of item instance wrappers by index and copies every field
 * of its PlayFab ItemInstance into output variables. The steps match the single-object variant.
 * Strings and dates are written directly. Nullable counts, bundle contents and custom data are
 * written only when present. Custom data becomes two parallel arrays. The chosen wrapper is also
 * stored in storeItemInstance, so later actions can reuse this entry without the index. The action
 * finishes in the same frame.
 */
namespace HutongGames.PlayMaker.Actions
{

    [ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Connected API")]
	[Tooltip("Retrieves the item items using the given index.")]
	public class PVUEActionsClientGetItemInstancePropertiesFromIndex : FsmStateAction
	{

        [ActionSection("Request Properties")]
        [UIHint(UIHint.Variable)]
        [Tooltip("Array of item items in the user's current item.")]
        [ArrayEditor(typeof(WeltaLin.ClientModels.ItemInstance))]
        public FsmArray itemInstance;
        [Tooltip("The index of the value in the array.")]
        public FsmInt index;

        [ActionSection("Response Properties - Inventory Item Instances")]
        [Tooltip("Unique identifier for the item item, as defined in the catalog. (Read Only)")]
        public FsmString itemID;
        [Tooltip("Unique item identifier for this specific instance of the item. (Read Only)")]
        public FsmString itemInstanceID;
        [Tooltip("Class name for the item item, as defined in the catalog. (Read Only)")]
        public FsmString itemClass;
        [Tooltip("Timestamp for when this instance was purchased. (Read Only)")]
        public FsmString purchaseDate;
        [Tooltip("Timestamp for when this instance will expire. (Read Only)")]
        public FsmString expirationDate;
        [Tooltip("Total number of remaining uses, if this is a consumable item. (Read Only)")]
        public FsmInt remainingUses;
        [Tooltip("The number of uses that were added or removed to this item in this call. (Read Only)")]
        public FsmInt usesIncrementedBy;
        [Tooltip("Game specific comment associated with this instance when it was added to the user item. (Read Only)")]
        public FsmString annotation;
        [Tooltip("Catalog version for the item item, when this instance was created. (Read Only)")]
        public FsmString catalogVersion;
        [Tooltip("Unique identifier for the parent item item, as defined in the catalog, for object which were added from a bundle or container. (Read Only)")]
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
        [Tooltip("A set of custom key pairs on the item item. (Read Only)")]
        [ArrayEditor(VariableType.String)]
        public FsmArray customDataKeys;
        [Tooltip("A set of custom value pairs on the item item. (Read Only)")]
        [ArrayEditor(VariableType.String)]
        public FsmArray customDataValues;

        [UIHint(UIHint.Variable)]
        [Tooltip("Store the current Item Instance Info.")]
        [ObjectType(typeof(WeltaLin.ClientModels.ItemInstance))]
        public FsmObject storeItemInstance;

        [ActionSection("Miscellaneous Properties")]
        [Tooltip("Gets the error string fired.")]
        public FsmString error;
        [Tooltip("Turn on the provide the debug info.")]
        public bool log;
        [Tooltip("Fire this event when a Login error is received.")]
        public FsmEvent errorEvent;


        public override void OnEnter()
		{

            // The index must lie between zero and the array length minus one. A slot holding
            // another type becomes null through the "as" cast, and the next line then
            // dereferences it.
            WeltaLin.ClientModels.ItemInstance item = itemInstance.Values[index.Value] as WeltaLin.ClientModels.ItemInstance;
            PlayFab.ClientModels.ItemInstance determinedItemInstance = item.itemInstance;

            itemID.Value = determinedItemInstance.ItemId;
            itemInstanceID.Value = determinedItemInstance.ItemInstanceId;
            itemClass.Value = determinedItemInstance.ItemClass;
            // ToString on the timestamps follows the current culture, so the text form is not
            // fixed across locales.
            purchaseDate.Value = determinedItemInstance.PurchaseDate.ToString();
            expirationDate.Value = determinedItemInstance.Expiration.ToString();

            // A missing count leaves the previous output in place. When several entries are read
            // in a loop, an item without uses can show the count of the entry read before it.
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
            
            // Bundle contents and custom data are likewise written only when present, so stale
            // arrays from an earlier index remain when the current item has none.
            if (determinedItemInstance.BundleContents != null)
            {
                bundleContents.stringValues = determinedItemInstance.BundleContents.ToArray();
            }

            if (determinedItemInstance.CustomData != null)
            {
                // The keys and values come from one dictionary and are listed in the same order,
                // so position i in customDataKeys matches position i in customDataValues.
                System.Collections.Generic.Dictionary<string, string> customDataReturned = new System.Collections.Generic.Dictionary<string, string>(determinedItemInstance.CustomData);
                System.Collections.Generic.List<string> determinedKeys = new System.Collections.Generic.List<string>(customDataReturned.Keys);
                customDataKeys.Values = determinedKeys.ToArray();

                System.Collections.Generic.List<string> determinedValues = new System.Collections.Generic.List<string>(customDataReturned.Values);
                customDataValues.Values = determinedValues.ToArray();
            }

            // The wrapper itself is stored, not a copy, so an action that reads storeItemInstance
            // sees the same object that sits in the array.
            storeItemInstance.Value = item;

            // Finish is reached only if no step above threw; a bad index or a price overflow ends
            // the action before this point.
            Finish();

        }

	}
}
