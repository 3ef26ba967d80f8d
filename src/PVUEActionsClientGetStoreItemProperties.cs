using HutongGames.PlayMaker;
using WeltaLin.ClientModels;
using PlayFab.ClientModels;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    /// <summary>
    /// Flattens the item's two price dictionaries into parallel key and value arrays, because the
    /// state variables can't hold a dictionary.
    /// </summary>
    [TooltipAttribute("Retrieves the Store Item properties."), ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Connected API")]
    public class PVUEActionsClientGetStoreItemProperties : FsmStateAction
    {
        #region Unity Editor Variables

        /// <summary>
        /// Request Properties
        /// </summary>

        [ActionSection("Request Properties"), UIHint(UIHint.Variable)]
        [TooltipAttribute("Which store is being requested?")]
        [ObjectType(typeof(WeltaLin.ClientModels.StoreItem))]
        public FsmObject store;

        // --------------------------------------------------------------------------------
        #region Response Data

        [ActionSection("Response Properties")]

        /// <summary>
        /// Item ID
        /// </summary>
        [TooltipAttribute("Unique identifier of the item as it exists in the catalog - note that this must exactly match the ItemId from the catalog. (Read Only)")]
        public FsmString itemID;

        /// <summary>
        /// Virtual Currency Price Array
        /// </summary>
        [TooltipAttribute("Price of this item in virtual currencies and 'RM' (the base Real Money purchase price, in USD pennies). Key in Key-Value pair. (Read Only)")]
        [HutongGames.PlayMaker.Ecosystem.Utils.ArrayEditor(VariableType.String)]
        public FsmArray VirtualCurrencyPrices_Keys;

        /// <summary>
        /// Virtual Currency Price Array
        /// </summary>
        [TooltipAttribute("Price of this item in virtual currencies and 'RM' (the base Real Money purchase price, in USD pennies). Value in Key-Value pair. (Read Only)")]
        [HutongGames.PlayMaker.Ecosystem.Utils.ArrayEditor(VariableType.Int)]
        public FsmArray VirtualCurrencyPrices_Values;

        /// <summary>
        /// Real Currency Price Array
        /// </summary>
        [TooltipAttribute("Override prices for this item for specific currencies. Key in Key-Value pair. (Read Only)")]
        [HutongGames.PlayMaker.Ecosystem.Utils.ArrayEditor(VariableType.String)]
        public FsmArray RealCurrencyPrices_Keys;

        /// <summary>
        /// Real Currency Price Array
        /// </summary>
        [TooltipAttribute("Override prices for this item for specific currencies. Value in Key-Value pair. (Read Only)")]
        [HutongGames.PlayMaker.Ecosystem.Utils.ArrayEditor(VariableType.Int)]
        public FsmArray RealCurrencyPrices_Values;

        #endregion

        #region Miscellaneous

        /// <summary>
        /// Miscellaneous
        /// </summary>

        [ActionSection("Miscellaneous Properties")]

        /// <summary>
        /// Log.
        /// </summary>
        [TooltipAttribute("Turn on the provide the debug info.")]
        public bool log;

        #endregion

        #endregion

        #region Unity Functions

        /// <summary>
        /// Code that runs on entering the state.
        /// </summary>
        public override void OnEnter()
        {
            // Null when the variable is empty or not a WeltaLin StoreItem, and then the next line
            // throws.
            var storeItemData = store.Value as WeltaLin.ClientModels.StoreItem;
            var storeItem = storeItemData.storeItem;

            itemID.Value = storeItem.ItemId;
            // Keys and values are copied from the same dictionary with no change in between, so
            // their orders line up. Entry i of the key array pairs with entry i of the value
            // array.
            // A missing VirtualCurrencyPrices reads as an empty dictionary.
            var virtualCurrencyPrices = storeItem.VirtualCurrencyPrices ?? new Dictionary<string, uint>();
            var VirtualCurrencyPrices_Keys_List = new List<string>(virtualCurrencyPrices.Keys);
            var VirtualCurrencyPrices_Values_List = new List<uint>(virtualCurrencyPrices.Values);

            VirtualCurrencyPrices_Keys.Values = VirtualCurrencyPrices_Keys_List.ToArray();
            VirtualCurrencyPrices_Values.Values = new object[VirtualCurrencyPrices_Values_List.Count];
            for (int i = 0; i < VirtualCurrencyPrices_Values_List.Count; i++)
            {
                // The uint prices are converted to int for Int-typed arrays. Convert.ToInt32
                // throws OverflowException on values above 2147483647; 500 stays 500.
                VirtualCurrencyPrices_Values.Values[i] = Convert.ToInt32(VirtualCurrencyPrices_Values_List[i]);
            }
            // Real-currency prices are optional. When they are absent, both RealCurrencyPrices
            // arrays are emptied.
            if (storeItem.RealCurrencyPrices != null)
            {
                // The virtual-currency list variables are reused here to hold the real-currency
                // data. The virtual arrays were already filled from fresh arrays, so overwriting
                // the lists leaves them unchanged.
                VirtualCurrencyPrices_Keys_List = new List<string>(storeItem.RealCurrencyPrices.Keys);
                VirtualCurrencyPrices_Values_List = new List<uint>(storeItem.RealCurrencyPrices.Values);
                RealCurrencyPrices_Keys.Values = VirtualCurrencyPrices_Keys_List.ToArray();
                RealCurrencyPrices_Values.Values = new object[VirtualCurrencyPrices_Values_List.Count];
                for (int i = 0; i < VirtualCurrencyPrices_Values_List.Count; i++)
                {
                    // Same uint-to-int conversion, with the same overflow limit.
                    RealCurrencyPrices_Values.Values[i] = Convert.ToInt32(VirtualCurrencyPrices_Values_List[i]);
                }
            }
            else
            {
                RealCurrencyPrices_Keys.Values = new string[0];
                RealCurrencyPrices_Values.Values = new object[0];
            }

            // End the function
            Finish();
        }

        #endregion
    }
}
