/*
 * Copies the fields of one cart item, held in a PlayMaker object variable, into separate output
 * variables: five strings and three currency dictionaries, each split into a key array and a value
 * array. OnEnter unwraps the PlayFab CartItem from its wrapper and writes the strings. It then
 * runs the same split-and-convert pattern for virtual prices, real prices and the virtual currency
 * granted on purchase, and finally calls Finish. No request is sent, so the action completes
 * inside OnEnter.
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
    [Tooltip("Retrieves all the Response Properties from the provided Cart Item.")]
    public class PVUEActionsClientGetCartItemProperties : FsmStateAction
    {
        /// <summary>
        /// Must hold the wrapper whose cartItem field carries the PlayFab cart item; OnEnter casts
        /// it, so another object type throws InvalidCastException and an empty variable throws
        /// NullReferenceException.
        /// </summary>
        [ActionSection("Request Properties")]
        [RequiredField]
        [UIHint(UIHint.Variable)]
        [Tooltip("Item in the cart.")]
        [ObjectType(typeof(WeltaLin.ClientModels.CartItem))]
        public FsmObject cartItem;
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
        /// Each Keys array pairs with the Values array of the same name by position: entry i of
        /// VirtualCurrencyPrices_Keys is the currency whose price is entry i of
        /// VirtualCurrencyPrices_Values.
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
        [ActionSection("Miscellaneous Properties")]
        [Tooltip("Gets the error string fired.")]
        public FsmString error;
        [Tooltip("Turn on the provide the debug info.")]
        public bool log;
        [Tooltip("Fire this event when a Login error is received.")]
        public FsmEvent errorEvent;
        
		public override void OnEnter()
        {
			PlayFab.ClientModels.CartItem valueCartItem = ((WeltaLin.ClientModels.CartItem)cartItem.Value).cartItem;
			// The five strings are copied straight from the PlayFab item with no null checks.
			itemID.Value = valueCartItem.ItemId;
			itemClass.Value = valueCartItem.ItemClass;
			itemInstanceID.Value = valueCartItem.ItemInstanceId;
			displayName.Value = valueCartItem.DisplayName;
			description.Value = valueCartItem.Description;
            
            // A missing dictionary reads as an empty one, so its two arrays are emptied.
            Dictionary<string, uint> noAmounts = new Dictionary<string, uint>();
            // Keys and values are both read from the same unchanged dictionary, which keeps their
            // positions lined up.
            List<string> VirtualCurrencyPrices_KeysValue = new List<string>((valueCartItem.VirtualCurrencyPrices ?? noAmounts).Keys);
            List<uint> VirtualCurrencyPrices_ValuesValue = new List<uint>((valueCartItem.VirtualCurrencyPrices ?? noAmounts).Values);
            VirtualCurrencyPrices_Keys.Values = VirtualCurrencyPrices_KeysValue.ToArray();
            // The value array is sized first and then filled, because each uint price has to be
            // converted to an int for the PlayMaker int array; a price of 120 becomes 120, and one
            // above 2147483647 throws OverflowException.
            VirtualCurrencyPrices_Values.Values = new object[VirtualCurrencyPrices_ValuesValue.Count];
            for (int i = 0; i < VirtualCurrencyPrices_ValuesValue.Count; i++)
            {
                VirtualCurrencyPrices_Values.Values[i] = System.Convert.ToInt32(VirtualCurrencyPrices_ValuesValue[i]);
            }

			// Real-world prices follow the same steps, with noAmounts used when the dictionary is
			// null.
			List<string> RealCurrencyPrices_KeysValue = new List<string>((valueCartItem.RealCurrencyPrices ?? noAmounts).Keys);
            List<uint> RealCurrencyPrices_ValuesValue = new List<uint>((valueCartItem.RealCurrencyPrices ?? noAmounts).Values);
            RealCurrencyPrices_Keys.Values = RealCurrencyPrices_KeysValue.ToArray();
            RealCurrencyPrices_Values.Values = new object[RealCurrencyPrices_ValuesValue.Count];
            for (int i = 0; i < RealCurrencyPrices_ValuesValue.Count; i++)
            {
                RealCurrencyPrices_Values.Values[i] = System.Convert.ToInt32(RealCurrencyPrices_ValuesValue[i]);
            }
			
            // VCAmount holds the virtual currency the purchase grants rather than a price, but it
            // is split and converted exactly like the two price dictionaries.
            List<string> VCAmounts_KeysValue = new List<string>((valueCartItem.VCAmount ?? noAmounts).Keys);
            List<uint> VCAmounts_ValuesValue = new List<uint>((valueCartItem.VCAmount ?? noAmounts).Values);
            VCAmounts_Keys.Values = VCAmounts_KeysValue.ToArray();
            VCAmounts_Values.Values = new object[VCAmounts_ValuesValue.Count];
            for (int i = 0; i < VCAmounts_ValuesValue.Count; i++)
            {
                VCAmounts_Values.Values[i] = System.Convert.ToInt32(VCAmounts_ValuesValue[i]);
            }

            // Finish is reached only if every conversion above succeeded; an OverflowException
            // leaves the later outputs unwritten.
            Finish();
        }
    }
}
