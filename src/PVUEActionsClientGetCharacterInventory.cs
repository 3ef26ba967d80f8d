/*
 * Fetches one character's inventory through PlayFab's client API and flattens the reply into
 * PlayMaker variables. OnEnter sends the character ID and optional catalog version. The success
 * callback wraps each returned item and recharge entry in a ScriptableObject so object-typed
 * FsmArrays can hold them. It also splits the two currency dictionaries into parallel key and
 * value arrays, then finishes. On failure the error text is stored and errorEvent is sent.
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
    /// Retrieves the specified character's current inventory of virtual goods
    /// </summary>
    [ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Client")]
    [Tooltip("Retrieves the specified character's current inventory of virtual goods.")]
    public class PVUEActionsClientGetCharacterInventory : FsmStateAction
    {

        #region Fields

        // Request Properties

        [ActionSection("Request Properties")]

        [RequiredField]
        [Tooltip("Unique PlayFab assigned ID for a specific character owned by a user.")]
        public FsmString characterID;

        /// <summary>
        /// Passed straight into the request. The code does no filtering of its own.
        /// </summary>
        [Tooltip("Used to limit results to only those from a specific catalog version.")]
        public FsmString catalogVersion;

        // Response Properties

        [ActionSection("Response Properties")]

        [Tooltip("Unique identifier of the character for this inventory. (Read Only)")]
        public FsmString characterIDResponse;

        /// <summary>
        /// Receives one wrapper per returned item, in the server's order.
        /// </summary>
        [Tooltip("Array of inventory items belonging to the character. (Read Only)")]
        [UIHint(UIHint.Variable)]
        [ArrayEditor(typeof(WeltaLin.ClientModels.ItemInstance))]
        public FsmArray inventory;

        /// <summary>
        /// Paired by index with VirtualCurrency_Values: entry i here names the currency whose
        /// balance is entry i there.
        /// </summary>
        [Tooltip("Array of virtual currency balance(s) belonging to the character. Key of Key-Value Pair. (Read Only)")]
        [ArrayEditor(VariableType.String)]
        public FsmArray VirtualCurrency_Keys;
        [Tooltip("Array of virtual currency balance(s) belonging to the character. Value of Key-Value Pair. (Read Only)")]
        [ArrayEditor(VariableType.Int)]
        public FsmArray VirtualCurrency_Values;

        /// <summary>
        /// Paired by index with VirtualCurrencyRecharge_Values in the same way as the balance
        /// arrays.
        /// </summary>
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
        /// Nothing below the request runs until a callback fires. Outputs keep their old values
        /// until the success callback overwrites them.
        /// </summary>
        public override void OnEnter()
        {
            PlayFabClientAPI.GetCharacterInventory(new GetCharacterInventoryRequest
            {
                CharacterId = characterID.Value,
                CatalogVersion = catalogVersion.Value
            },
            (GetCharacterInventoryResult result) =>
            {
                characterIDResponse.Value = result.CharacterId;

                // The array is sized to the reply, so an empty inventory stores a zero-length
                // array and clears earlier contents.
                WeltaLin.ClientModels.ItemInstance[] itemInstanceArray = new WeltaLin.ClientModels.ItemInstance[result.Inventory.Count];

                for(int i = 0; i < result.Inventory.Count; i++)
				{
                    // A fresh ScriptableObject is created per item so the FsmArray, typed to the
                    // wrapper class, can hold the PlayFab item it carries.
                    itemInstanceArray[i] = ScriptableObject.CreateInstance<WeltaLin.ClientModels.ItemInstance>();
                    itemInstanceArray[i].itemInstance = result.Inventory[i];
				}

                inventory.Values = itemInstanceArray;

                // Key-Value pair breaking
                List<string> keys = new List<string>(result.VirtualCurrency.Keys);
                // Keys and Values come from the same dictionary, which lists them in matching
                // order. That keeps the two lists aligned: if the keys are [A, B], the values are
                // [balance of A, balance of B].
                List<int> values = new List<int>(result.VirtualCurrency.Values);

                List<string> remainingTimeKeys = new List<string>(result.VirtualCurrencyRechargeTimes.Keys);
                List<PlayFab.ClientModels.VirtualCurrencyRechargeTime> remainingTimeValues = new List<PlayFab.ClientModels.VirtualCurrencyRechargeTime>(result.VirtualCurrencyRechargeTimes.Values);

                // Convert to FSM proper data
                VirtualCurrency_Keys.Values = keys.ToArray();
                // FsmArray.Values is object[], so each int is boxed into a new array one by one,
                // not assigned as an int[].
                VirtualCurrency_Values.Values = new object[values.Count];
                for (int i = 0; i < values.Count; i++)
                {
                    VirtualCurrency_Values.Values[i] = values[i];
                }

                VirtualCurrencyRecharge_Keys.Values = remainingTimeKeys.ToArray();

                // Sized from the dictionary count, which equals remainingTimeValues.Count, so the
                // index i below stays in range for both.
                WeltaLin.ClientModels.VirtualCurrencyRechargeTime[] remainingTimeArray = new WeltaLin.ClientModels.VirtualCurrencyRechargeTime[result.VirtualCurrencyRechargeTimes.Count];
                for (int i = 0; i < result.VirtualCurrencyRechargeTimes.Count; i++)
                {
                    remainingTimeArray[i] = ScriptableObject.CreateInstance<WeltaLin.ClientModels.VirtualCurrencyRechargeTime>();
                    // Each wrapper at index i lines up with remainingTimeKeys[i], keeping the
                    // recharge key and value arrays paired.
                    remainingTimeArray[i].virtualCurrencyRechargeTime = remainingTimeValues[i];
                }
                VirtualCurrencyRecharge_Values.Values = remainingTimeArray;

                if (log)
                {
                    Debug.Log("PVUELog - Getting Character Inventory was successful (Client)!");
                }

                // Called only after every output array has been replaced, so nothing downstream
                // sees a partly updated inventory.
                Finish();
            },
            (PlayFabError errorCall) =>
            {
                // Written regardless of log. This path does not finish the action and relies on
                // errorEvent to leave the state.
                Debug.Log("PVUELog - There was an error Getting Character Inventory (Client)! The error is: '" + errorCall.Error + "'!");

                error.Value = errorCall.Error.ToString();

                Fsm.Event(errorEvent);
            });
        }
    }
}
