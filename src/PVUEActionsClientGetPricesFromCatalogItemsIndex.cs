/*
 * Splits one catalog item's virtual-currency and real-currency price dictionaries into parallel
 * FSM arrays, with currency codes in one array and amounts in the other. The item is picked by
 * index from an array that GetCatalogItems filled. The whole step runs synchronously and finishes
 * in the same call.
 */
using System.Collections.Generic;
using HutongGames.PlayMaker;
using PlayFab.ClientModels;
using WeltaLin.ClientModels;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Connected API")]
    [Tooltip("Retrieves the Item Catalog Currency properties using given index.")]
    public class PVUEActionsClientGetPricesFromCatalogItemsIndex : FsmStateAction
    {
        [ActionSection("Request Properties")]
        [UIHint(UIHint.Variable)]
        [ArrayEditor(typeof(WeltaLin.ClientModels.CatalogItem))]
        [Tooltip("Which catalog is being requested?")]
        public FsmArray catalog;

		[Tooltip("The index of the item requested from the Catalog.")]
		public FsmInt index;

        [ActionSection("Response Properties")]
        [ArrayEditor(VariableType.String)]
        [Tooltip("The virtual currencies being used. (Read Only)")]
        public FsmArray VirtualCurrency_Currencies;

        [ArrayEditor(VariableType.Int)]
        [Tooltip("The virtual currency values. (Read Only)")]
        public FsmArray VirtualCurrency_Amounts;
		
        [ArrayEditor(VariableType.String)]
        [Tooltip("The real currencies being used. (Read Only)")]
        public FsmArray RealCurrency_Currencies;

        [ArrayEditor(VariableType.Int)]
        [Tooltip("The real currency values. (Read Only)")]
        public FsmArray RealCurrency_Amounts;

        [ActionSection("Miscellaneous Properties")]
        [Tooltip("Turn on the provide the debug info.")]
        public bool log;

        public override void OnEnter()
        {
            // This has the same precondition as the other index readers: index must be in range
            // and the entry must be a CatalogItem wrapper, or this line throws.
            PlayFab.ClientModels.CatalogItem itemCurrency = (catalog.Values[index.Value] as WeltaLin.ClientModels.CatalogItem).catalogItem;
            
            //Virtual Currency
            // A missing VirtualCurrencyPrices reads as an empty dictionary.
            Dictionary<string, uint> virtualCurrencyPrices = itemCurrency.VirtualCurrencyPrices ?? new Dictionary<string, uint>();
            // The Keys and Values of one Dictionary enumerate in matching order, so keys[i] pairs
            // with values[i]. For example, {"X":100,"Y":5} gives Currencies ["X","Y"] and Amounts
            // [100,5].
            List<string> keys = new List<string>(virtualCurrencyPrices.Keys);
            List<uint> values = new List<uint>(virtualCurrencyPrices.Values);
            // New arrays sized to the dictionary replace the old ones, so no entries from a
            // previous item are left over.
            VirtualCurrency_Currencies.Values = new object[keys.Count];
            VirtualCurrency_Amounts.Values = new object[values.Count];
            for (int i = 0; i < values.Count; i++)
            {
                VirtualCurrency_Currencies.Values[i] = keys[i];
                // Prices are uint, while FSM int arrays hold Int32. Convert.ToInt32 throws
                // OverflowException for any price above 2,147,483,647.
                VirtualCurrency_Amounts.Values[i] = System.Convert.ToInt32(values[i]);
            }

            //Real Currency
            if (itemCurrency.RealCurrencyPrices != null)
            {
                // The list variables from the virtual-currency step are reused here. The same key
                // and value pairing by index holds, and the same overflow limit applies to the
                // amounts.
                keys = new List<string>(itemCurrency.RealCurrencyPrices.Keys);
                values = new List<uint>(itemCurrency.RealCurrencyPrices.Values);
                RealCurrency_Currencies.Values = new object[keys.Count];
                RealCurrency_Amounts.Values = new object[values.Count];
                for (int i = 0; i < values.Count; i++)
                {
                    RealCurrency_Currencies.Values[i] = keys[i];
                    RealCurrency_Amounts.Values[i] = System.Convert.ToInt32(values[i]);
                }
            }
            else
            {
                // Without real-currency prices, the real-currency arrays are emptied.
                RealCurrency_Currencies.Values = new object[0];
                RealCurrency_Amounts.Values = new object[0];
            }

            // Both currency pairs of arrays are always set before Finish, either filled or empty.
            Finish();
        }
    }
}
