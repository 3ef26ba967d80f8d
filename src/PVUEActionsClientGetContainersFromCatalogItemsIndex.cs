/*
 * Reads one catalog entry from a PlayMaker array by index and copies its container contents into
 * output variables. The array slot holds a wrapper whose catalogItem field is a PlayFab
 * CatalogItem, and only that item's Container is read. A non-null container fills the key item,
 * item and result-table lists, and the virtual currency codes and amounts as two matching arrays.
 * Without a container, no output is written and a message is logged if log is on. The action
 * finishes in the same frame it starts.
 */
namespace HutongGames.PlayMaker.Actions
{

    [ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Connected API")]
	[Tooltip("Retrieves the Item Catalog Container properties using given index.")]
	public class PVUEActionsClientGetContainersFromCatalogItemsIndex : FsmStateAction
	{

        [ActionSection("Request Properties")]
        [Tooltip("Which catalog is being requested?")]
        [UIHint(UIHint.Variable)]
        [ArrayEditor(typeof(WeltaLin.ClientModels.CatalogItem))]
        public FsmArray catalog;
        [Tooltip("The index of the item requested from the Catalog.")]
        public FsmInt index;

        [ActionSection("Response Properties")]
        [Tooltip("ItemId for the catalog item used to unlock the container, if any (if not specified, a call to UnlockContainerItem will open the container, adding the contents to the player inventory and currency balances). (Read Only)")]
        public FsmString keyItemId;
        [Tooltip("Unique ItemId values for all items which will be added to the player inventory, once the container has been unlocked. (Read Only)")]
        [ArrayEditor(VariableType.String)]
        public FsmArray itemContents;
        [Tooltip("Unique TableId values for all RandomResultTable objects which are part of the container (once unlocked, random tables will be resolved and add the relevant items to the player inventory). (Read Only)")]
        [ArrayEditor(VariableType.String)]
        public FsmArray resultTableContents;
        [Tooltip("Virtual currency types and balances which will be added to the player inventory when the container is unlocked. Key of Key-Value Pair. (Read Only)")]
        [ArrayEditor(VariableType.String)]
        public FsmArray VirtualCurrencyContents_Keys;
        [Tooltip("Virtual currency types and balances which will be added to the player inventory when the container is unlocked. Value of Key-Value Pair. (Read Only)")]
        [ArrayEditor(VariableType.Int)]
        public FsmArray VirtualCurrencyContents_Values;

        [ActionSection("Miscellaneous Properties")]
        [Tooltip("Turn on the provide the debug info.")]
        public bool log;


        public override void OnEnter()
		{

            // The index must lie between zero and the array length minus one. The "as" cast gives
            // null for a slot of another type, and the next line dereferences the result.
            WeltaLin.ClientModels.CatalogItem item = catalog.Values[index.Value] as WeltaLin.ClientModels.CatalogItem;
            PlayFab.ClientModels.CatalogItem determinedItem = item.catalogItem;

            // Without a container, none of the output variables are changed, so they keep whatever
            // an earlier run stored in them.
            if (determinedItem.Container != null)
            {
                keyItemId.Value = determinedItem.Container.KeyItemId;

                System.Collections.Generic.List<string> determinedItemContents = determinedItem.Container.ItemContents;
                System.Collections.Generic.List<string> determinedResultTableContents = determinedItem.Container.ResultTableContents;

                // The currency map is split into two parallel arrays, and a Dictionary lists Keys
                // and Values in the same order, so the key at position i belongs with the value at
                // position i.
                if (determinedItem.Container.VirtualCurrencyContents != null)
                {
                    System.Collections.Generic.List<string> keys = new System.Collections.Generic.List<string>(determinedItem.Container.VirtualCurrencyContents.Keys);
                    System.Collections.Generic.List<uint> values = new System.Collections.Generic.List<uint>(determinedItem.Container.VirtualCurrencyContents.Values);

                    VirtualCurrencyContents_Keys.Values = keys.ToArray();
                    // Each unsigned amount is boxed as an int. A balance of 500 becomes 500, while
                    // one above int.MaxValue (2,147,483,647) makes Convert.ToInt32 throw and the
                    // action stops before Finish.
                    VirtualCurrencyContents_Values.Values = new object[values.Count];
                    for (int i = 0; i < values.Count; i++)
                    {
                        VirtualCurrencyContents_Values.Values[i] = System.Convert.ToInt32(values[i]);
                    }
                }
                else
                {
                    // Empty arrays replace the earlier contents, so no currency from a previously
                    // read container survives when this one has none.
                    VirtualCurrencyContents_Keys.Values = new string[0];
                    VirtualCurrencyContents_Values.Values = new object[0];
                    if (log)
                    {
                        UnityEngine.Debug.Log("PVUEError - The Item index " + index.Value + " in the Catalog's Container does not have Virtual Currency Contents (Client)!");
                    }
                }

                // A missing list gives an empty array.
                itemContents.Values = determinedItemContents != null ? determinedItemContents.ToArray() : new string[0];
                resultTableContents.Values = determinedResultTableContents != null ? determinedResultTableContents.ToArray() : new string[0];
            }
            else if (log)
            {
                UnityEngine.Debug.Log("PVUEError - The Item index " + index.Value + " in the Catalog is not a container (Client)!");
            }

            // Finish runs on every path that does not throw, so the state moves on after one pass.
            Finish();
            
        }

	}
}
