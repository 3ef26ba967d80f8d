/*
 * Picks one cart item by index from a PlayMaker array of wrapped cart items and copies its fields
 * into output variables: five strings and three currency dictionaries, each split into parallel
 * key and value arrays. OnEnter casts the selected element, unwraps the PlayFab CartItem and
 * writes the strings. It then converts the virtual prices, real prices and granted
 * virtual-currency amounts, stores the selected wrapper in storeCartItem and calls Finish. No
 * request is sent, so the action completes inside OnEnter.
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
    [Tooltip("Retrieves the Cart Item properties using given index.")]
    public class PVUEActionsClientGetCartItemPropertiesFromIndex : FsmStateAction
    {
        /// <summary>
        /// Every element should be the wrapper type, but only the element at index is read and
        /// cast; a wrong type there throws InvalidCastException, while other elements are never
        /// touched.
        /// </summary>
        [ActionSection("Request Properties")]
        [RequiredField]
        [UIHint(UIHint.Variable)]
        [Tooltip("Array of items to purchase.")]
        [ArrayEditor(typeof(WeltaLin.ClientModels.CartItem))]
        public FsmArray contents;
        /// <summary>
        /// Zero-based; it must lie in 0 to contents.Length - 1, or the array access throws
        /// IndexOutOfRangeException.
        /// </summary>
        [Tooltip("The index of the item requested from the Cart Items.")]
        public FsmInt index;
        [ActionSection("Response Properties")]
		[Tooltip("Unique identifier for the catalog item. (Read Only)")]
        public FsmString itemID;
        [Tooltip("Class name to which catalog item belongs. (Read Only)")]
        public FsmString itemClass;
        [Tooltip("Unique instance identifier for this catalog item. (Read Only)")]
        public FsmString itemInstanceID;
        [Tooltip("Display name for the catalog item. (Read Only)")]
        public FsmString displayName;
        [Tooltip("Description of the catalog item. (Read Only)")]
        public FsmString description;
        /// <summary>
        /// Each Keys array pairs with the Values array of the same name by position.
        /// </summary>
        [Tooltip("Cost of the catalog item for each applicable virtual currency. Key (String) in Key-Value pair. (Read Only)")]
        [ArrayEditor(VariableType.String)]
        public FsmArray VirtualCurrencyPrices_Keys;
        [Tooltip("Cost of the catalog item for each applicable virtual currency. Value (Int) in Key-Value pair. (Read Only)")]
        [ArrayEditor(VariableType.Int)]
        public FsmArray VirtualCurrencyPrices_Values;
        [Tooltip("Cost of the catalog item for each applicable real world currency. Key (String) in Key-Value pair. (Read Only)")]
        [ArrayEditor(VariableType.String)]
        public FsmArray RealCurrencyPrices_Keys;
        [Tooltip("Cost of the catalog item for each applicable real world currency. Value (Int) in Key-Value pair. (Read Only)")]
        [ArrayEditor(VariableType.Int)]
        public FsmArray RealCurrencyPrices_Values;
        [Tooltip("Amount of each applicable virtual currency which will be received as a result of purchasing this catalog item. Key (String) in Key-Value pair. (Read Only)")]
        [ArrayEditor(VariableType.String)]
        public FsmArray VCAmounts_Keys;
        [Tooltip("Amount of each applicable virtual currency which will be received as a result of purchasing this catalog item. Value (Int) in Key-Value pair. (Read Only)")]
        [ArrayEditor(VariableType.Int)]
        public FsmArray VCAmounts_Values;
        /// <summary>
        /// Receives the selected wrapper itself, so a later action that takes a single cart item
        /// object can use it without the array and index.
        /// </summary>
        [UIHint(UIHint.Variable)]
        [Tooltip("Store the current Cart Item Info.")]
        [ObjectType(typeof(WeltaLin.ClientModels.CartItem))]
        public FsmObject storeCartItem;
        [ActionSection("Miscellaneous Properties")]
        [Tooltip("Gets the error string fired.")]
        public FsmString error;
        [Tooltip("Turn on the provide the debug info.")]
        public bool log;
        [Tooltip("Fire this event when a Login error is received.")]
        public FsmEvent errorEvent;
        
		public override void OnEnter()
        {
			WeltaLin.ClientModels.CartItem valueCartItem = (WeltaLin.ClientModels.CartItem)contents.Values[index.Value];
			// The wrapper's cartItem field carries the PlayFab item whose fields feed the outputs;
			// the wrapper itself is kept for storeCartItem.
			PlayFab.ClientModels.CartItem valueCartItemCartItem = valueCartItem.cartItem;
			itemID.Value = valueCartItemCartItem.ItemId;
			itemClass.Value = valueCartItemCartItem.ItemClass;
			itemInstanceID.Value = valueCartItemCartItem.ItemInstanceId;
			displayName.Value = valueCartItemCartItem.DisplayName;
			description.Value = valueCartItemCartItem.Description;
            
            // Keys and values come from the same dictionary, so their positions line up. A
            // missing dictionary reads as an empty one, so its two arrays are emptied.
            Dictionary<string, uint> noAmounts = new Dictionary<string, uint>();
            List<string> VirtualCurrencyPrices_KeysValue = new List<string>((valueCartItemCartItem.VirtualCurrencyPrices ?? noAmounts).Keys);
            List<uint> VirtualCurrencyPrices_ValuesValue = new List<uint>((valueCartItemCartItem.VirtualCurrencyPrices ?? noAmounts).Values);
            VirtualCurrencyPrices_Keys.Values = VirtualCurrencyPrices_KeysValue.ToArray();
            // Each uint amount is converted to an int for the PlayMaker int array: a price of 75
            // becomes 75, while one above 2147483647 makes Convert.ToInt32 throw
            // OverflowException.
            VirtualCurrencyPrices_Values.Values = new object[VirtualCurrencyPrices_ValuesValue.Count];
            for (int i = 0; i < VirtualCurrencyPrices_ValuesValue.Count; i++)
            {
                VirtualCurrencyPrices_Values.Values[i] = System.Convert.ToInt32(VirtualCurrencyPrices_ValuesValue[i]);
            }

			// Handled the same way as the virtual prices.
			List<string> RealCurrencyPrices_KeysValue = new List<string>((valueCartItemCartItem.RealCurrencyPrices ?? noAmounts).Keys);
            List<uint> RealCurrencyPrices_ValuesValue = new List<uint>((valueCartItemCartItem.RealCurrencyPrices ?? noAmounts).Values);
            RealCurrencyPrices_Keys.Values = RealCurrencyPrices_KeysValue.ToArray();
            RealCurrencyPrices_Values.Values = new object[RealCurrencyPrices_ValuesValue.Count];
            for (int i = 0; i < RealCurrencyPrices_ValuesValue.Count; i++)
            {
                RealCurrencyPrices_Values.Values[i] = System.Convert.ToInt32(RealCurrencyPrices_ValuesValue[i]);
            }
			
            // VCAmount holds the virtual currency granted by the purchase rather than a price, but
            // it is split and converted the same way.
            List<string> VCAmounts_KeysValue = new List<string>((valueCartItemCartItem.VCAmount ?? noAmounts).Keys);
            List<uint> VCAmounts_ValuesValue = new List<uint>((valueCartItemCartItem.VCAmount ?? noAmounts).Values);
            VCAmounts_Keys.Values = VCAmounts_KeysValue.ToArray();
            VCAmounts_Values.Values = new object[VCAmounts_ValuesValue.Count];
            for (int i = 0; i < VCAmounts_ValuesValue.Count; i++)
            {
                VCAmounts_Values.Values[i] = System.Convert.ToInt32(VCAmounts_ValuesValue[i]);
            }
			
			// Written after all outputs, so when a conversion throws, storeCartItem still holds
			// the previously selected item.
			storeCartItem.Value = valueCartItem;
            
            Finish();
        }
    }
}
