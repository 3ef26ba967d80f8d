/*
 * Picks one store item wrapper out of a PlayMaker array by index and flattens its inner store item
 * into FSM variables. It writes the item id and two pairs of parallel arrays, one pair for
 * virtual-currency prices and one for real-currency prices. Each price dictionary is split into a
 * string key array and a boxed int value array whose positions match. After the outputs are
 * filled, the selected wrapper is written to storeTheStoreItem, and Finish ends the action in the
 * same frame.
 */
using HutongGames.PlayMaker;
using WeltaLin.ClientModels;
using PlayFab.ClientModels;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [TooltipAttribute("Retrieves the Store Item properties using given index."), ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Connected API")]
    public class PVUEActionsClientGetStoreItemPropertiesFromIndex : FsmStateAction
    {
        #region Unity Editor Variables

        /// <summary>
        /// Request Properties
        /// </summary>

        [ActionSection("Request Properties"), UIHint(UIHint.Variable)]
        [TooltipAttribute("Which store is being requested?")]
        [HutongGames.PlayMaker.Ecosystem.Utils.ArrayEditor(typeof(WeltaLin.ClientModels.StoreItem))]
        public FsmArray store;

        /// <summary>
        /// Store Item Index
        /// </summary>
        [TooltipAttribute("The index of the item requested from the Store.")]
        public FsmInt index;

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

        #region Store Data

        /// <summary>
        /// Store Data
        /// </summary>

        /// <summary>
        /// Store Store Item
        /// </summary>
        [UIHint(UIHint.Variable)]
        [TooltipAttribute("Store the current Store Item Info.")]
        [ObjectType(typeof(WeltaLin.ClientModels.StoreItem))]
        public FsmObject storeTheStoreItem;

        #endregion

        #region Miscellaneous

        /// <summary>
        /// Miscellaneous
        /// </summary>

        /// <summary>
        /// Gameobject
        /// </summary>
        [HideInInspector]
        FsmOwnerDefault gameObject;

        /// <summary>
        /// Log.
        /// </summary>
        [ActionSection("Miscellaneous Properties")]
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
            // index.Value is used without a range check, so a negative value or one at or past the
            // array length throws. An element that is not a WeltaLin StoreItem becomes null, and
            // the next line then throws.
            var storeItemData = store.Values[index.Value] as WeltaLin.ClientModels.StoreItem;
            var storeItemPlayFab = storeItemData.storeItem;

            // Everything written before an exception stays written. A failure in the price
            // conversion below leaves itemID updated while storeTheStoreItem keeps its old value.
            itemID.Value = storeItemPlayFab.ItemId;
            // The key and value lists come from one dictionary with no change in between, so their
            // positions stay paired.
            // A missing VirtualCurrencyPrices reads as an empty dictionary.
            var virtualCurrencyPrices = storeItemPlayFab.VirtualCurrencyPrices ?? new Dictionary<string, uint>();
            var VirtualCurrencyPrices_Keys_List = new List<string>(virtualCurrencyPrices.Keys);
            var VirtualCurrencyPrices_Values_List = new List<uint>(virtualCurrencyPrices.Values);

            // ToArray makes a new string array, so reassigning the key list variable later cannot
            // change what the FSM array holds.
            VirtualCurrencyPrices_Keys.Values = VirtualCurrencyPrices_Keys_List.ToArray();
            // Values are boxed as int to match the Int array type. For example, prices {GD: 100,
            // RM: 199} give keys [GD, RM] and values [100, 199].
            VirtualCurrencyPrices_Values.Values = new object[VirtualCurrencyPrices_Values_List.Count];
            for (int i = 0; i < VirtualCurrencyPrices_Values_List.Count; i++)
            {
                // Convert.ToInt32 throws OverflowException for a uint price above Int32.MaxValue
                // (2147483647), such as 3000000000. The loop stops there, and the later slots stay
                // null.
                VirtualCurrencyPrices_Values.Values[i] = Convert.ToInt32(VirtualCurrencyPrices_Values_List[i]);
            }
            // When there are no real-currency prices, both RealCurrencyPrices arrays are emptied.
            if (storeItemPlayFab.RealCurrencyPrices != null)
            {
                // The virtual-price local lists are reused here. The virtual FSM arrays already
                // hold their own copies, so they are not affected.
                VirtualCurrencyPrices_Keys_List = new List<string>(storeItemPlayFab.RealCurrencyPrices.Keys);
                VirtualCurrencyPrices_Values_List = new List<uint>(storeItemPlayFab.RealCurrencyPrices.Values);
                RealCurrencyPrices_Keys.Values = VirtualCurrencyPrices_Keys_List.ToArray();
                // Keys and values are paired and converted to int the same way as the virtual
                // prices above, with the same overflow behaviour.
                RealCurrencyPrices_Values.Values = new object[VirtualCurrencyPrices_Values_List.Count];
                for (int i = 0; i < VirtualCurrencyPrices_Values_List.Count; i++)
                {
                    RealCurrencyPrices_Values.Values[i] = Convert.ToInt32(VirtualCurrencyPrices_Values_List[i]);
                }
            }
            else
            {
                // A null dictionary and an empty one both end up as zero-length arrays, so later
                // states see the same result for either.
                RealCurrencyPrices_Keys.Values = new string[0];
                RealCurrencyPrices_Values.Values = new object[0];
            }

            // Store the object
            storeTheStoreItem.Value = storeItemData;
                    
            // End the function
            Finish();
        }

        #endregion
    }
}
