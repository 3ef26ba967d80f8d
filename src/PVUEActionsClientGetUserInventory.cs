/*
 * Fetches the signed-in user's inventory through PlayFab's client API and turns the reply into
 * PlayMaker arrays. The request carries no fields. In the success callback, each item and recharge
 * entry is wrapped in a new ScriptableObject and both currency dictionaries are split into
 * parallel key and value arrays before the action finishes. On failure the error text is stored
 * and errorEvent is sent.
 */
using System.Collections.Generic;
using UnityEngine;
using HutongGames.PlayMaker;
using PlayFab;
using PlayFab.ClientModels;
using WeltaLin.ClientModels;

namespace HutongGames.PlayMaker.Actions
{
    /// <summary>
    /// Retrieves the user's current inventory of virtual goods
    /// </summary>
    [ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Client")]
    [Tooltip("Retrieves the user's current inventory of virtual goods.")]
    public class PVUEActionsClientGetUserInventory : FsmStateAction
    {

        #region Fields

        // Response Properties

        [ActionSection("Response Properties")]

        [Tooltip("Array of inventory items belonging to the user.")]
        [UIHint(UIHint.Variable)]
        [ArrayEditor(typeof(WeltaLin.ClientModels.ItemInstance))]
        public FsmArray inventory;

        [Tooltip("Array of virtual currency balance(s) belonging to the user. Key of Key-Value Pair. (Read Only)")]
        [ArrayEditor(VariableType.String)]
        public FsmArray VirtualCurrency_Keys;
        [Tooltip("Array of virtual currency balance(s) belonging to the user. Value of Key-Value Pair. (Read Only)")]
        [ArrayEditor(VariableType.Int)]
        public FsmArray VirtualCurrency_Values;

        [Tooltip("Array of remaining times and timestamps for virtual currencies. Key of Key-Value Pair. (Read Only)")]
        [ArrayEditor(VariableType.String)]
        public FsmArray VirtualCurrencyRecharge_Keys;
        [Tooltip("Array of remaining times and timestamps for virtual currencies. Value of Key-Value Pair. (Read Only)")]
        [UIHint(UIHint.Variable)]
        [ArrayEditor(typeof(WeltaLin.ClientModels.VirtualCurrencyRechargeTime))]
        public FsmArray VirtualCurrencyRecharge_Values;

        // Misc. Properties

        [ActionSection("Miscellaneous Properties")]

        [Tooltip("Gets the error string fired.")]
        public FsmString error;

        [Tooltip("Turn on the provide the debug info.")]
        public bool log;

        [Tooltip("Fire this event when a Login error is received.")]
        public FsmEvent errorEvent;

        #endregion

        /// <summary>
        /// OnEnter returns at once. Every output is replaced only inside the success callback.
        /// </summary>
        public override void OnEnter()
        {
            // The request is sent with no fields set, so there is no character or catalog filter
            // as in the character inventory action.
            PlayFabClientAPI.GetUserInventory(new GetUserInventoryRequest
            {
            },
            (GetUserInventoryResult result) =>
            {
                // A zero-length reply gives a zero-length array, which clears what inventory held
                // before.
                WeltaLin.ClientModels.ItemInstance[] itemInstanceArray = new WeltaLin.ClientModels.ItemInstance[result.Inventory.Count];

                for (int i = 0; i < result.Inventory.Count; i++)
                {
                    // Each PlayFab item gets its own ScriptableObject wrapper, since the FsmArray
                    // element type is the wrapper class.
                    itemInstanceArray[i] = ScriptableObject.CreateInstance<WeltaLin.ClientModels.ItemInstance>();
                    itemInstanceArray[i].itemInstance = result.Inventory[i];
                }

                inventory.Values = itemInstanceArray;

                // Key-Value pair breaking
                List<string> keys = new List<string>(result.VirtualCurrency.Keys);
                // Both lists come from one dictionary's Keys and Values, which enumerate in
                // matching order. Index i in each therefore belongs to the same currency.
                List<int> values = new List<int>(result.VirtualCurrency.Values);

                List<string> remainingTimeKeys = new List<string>(result.VirtualCurrencyRechargeTimes.Keys);
                List<PlayFab.ClientModels.VirtualCurrencyRechargeTime> remainingTimeValues = new List<PlayFab.ClientModels.VirtualCurrencyRechargeTime>(result.VirtualCurrencyRechargeTimes.Values);

                // Convert to FSM proper data
                VirtualCurrency_Keys.Values = keys.ToArray();
                // FsmArray.Values is object[], so the balances are boxed one at a time into a new
                // array of the same length.
                VirtualCurrency_Values.Values = new object[values.Count];
                for (int i = 0; i < values.Count; i++)
                {
                    VirtualCurrency_Values.Values[i] = values[i];
                }

                VirtualCurrencyRecharge_Keys.Values = remainingTimeKeys.ToArray();

                // The array length equals remainingTimeValues.Count, so the index i below is valid
                // for both.
                WeltaLin.ClientModels.VirtualCurrencyRechargeTime[] remainingTimeArray = new WeltaLin.ClientModels.VirtualCurrencyRechargeTime[result.VirtualCurrencyRechargeTimes.Count];
                for (int i = 0; i < result.VirtualCurrencyRechargeTimes.Count; i++)
                {
                    remainingTimeArray[i] = ScriptableObject.CreateInstance<WeltaLin.ClientModels.VirtualCurrencyRechargeTime>();
                    remainingTimeArray[i].virtualCurrencyRechargeTime = remainingTimeValues[i];
                }
                VirtualCurrencyRecharge_Values.Values = remainingTimeArray;

                if (log)
                {
                    Debug.Log("PVUELog - Getting User Inventory was successful (Client)!");
                }

                // Reached only after all four arrays and the inventory are replaced.
                Finish();
            },
            (PlayFabError errorCall) =>
            {
                // Logged regardless of log. The action is left unfinished, and errorEvent decides
                // where the FSM goes.
                Debug.Log("PVUELog - There was an error Getting User Inventory (Client)! The error is: '" + errorCall.Error + "'!");

                error.Value = errorCall.Error.ToString();

                Fsm.Event(errorEvent);
            });
        }
    }
}
