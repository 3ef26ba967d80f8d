/*
 * A PlayMaker state action that asks PlayFab's UnlockContainerItem call to open a container found
 * by its catalog item identifier, optionally for a character and catalog version. No key instance
 * is named; per the action's description, the service finds the container and any needed key
 * itself. When the asynchronous reply arrives, it stores the unlocked instance identifiers, wraps
 * granted items in new ScriptableObjects, and splits granted currency into parallel arrays before
 * finishing. On failure it logs, stores the error text and sends the error event instead.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{

    [ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Client")]
    [Tooltip("Searches target inventory for an ItemInstance matching the given CatalogItemId, if necessary unlocks it using an appropriate key, and returns the contents of the opened container. If the container (and key when relevant) are consumable (RemainingUses > 0), their RemainingUses will be decremented, consistent with the operation of ConsumeItem.")]
    public class PVUEActionsClientUnlockContainerItem : FsmStateAction
    {

        [ActionSection("Request Properties")]
        [RequiredField]
        [Tooltip("Catalog ItemId of the container type to unlock.")]
        public FsmString containerItemID;

        [Tooltip("Specifies the catalog version that should be used to determine container contents. If unspecified, uses default/primary catalog.")]
        public FsmString catalogVersion;

        [Tooltip("Unique PlayFab assigned ID for a specific character owned by a user")]
        public FsmString characterID;

        [ActionSection("Response Properties")]
        [Tooltip("Unique instance identifier of the container unlocked. (Read Only)")]
        public FsmString unlockedItemInstanceID;

        [Tooltip("Unique instance identifier of the key used to unlock the container, if applicable. (Read Only)")]
        public FsmString unlockedWithItemInstanceID;

        [Tooltip("Items granted to the player as a result of unlocking the container. (Read Only)")]
        [ArrayEditor(typeof(WeltaLin.ClientModels.ItemInstance), "", 0, 0, 65536)]
        public FsmArray grantedItems;

        [Tooltip("Virtual currency granted to the player as a result of unlocking the container. Key (String) of Key-Value Pair. (Read Only)")]
        [ArrayEditor(VariableType.String, "", 0, 0, 65536)]
        public FsmArray VirtualCurrency_Keys;

        [Tooltip("Virtual currency granted to the player as a result of unlocking the container. Value (Int) of Key-Value Pair. (Read Only)")]
        [ArrayEditor(VariableType.Int, "", 0, 0, 65536)]
        public FsmArray VirtualCurrency_Values;

        [ActionSection("Miscellaneous Properties")]
        [Tooltip("Gets the error string fired.")]
        public FsmString error;

        [Tooltip("Turn on the provide the debug info.")]
        public bool log;

        [Tooltip("Fire this event when a Login error is received.")]
        public FsmEvent errorEvent;

        // Code that runs on entering the state.
        public override void OnEnter()
        {
           // The three strings are copied into the request without checks; catalogVersion and
           // characterID are optional.
           var request = new PlayFab.ClientModels.UnlockContainerItemRequest()
            {
                ContainerItemId = containerItemID.Value,
                CharacterId = characterID.Value,
                CatalogVersion = catalogVersion.Value
            };

            PlayFab.PlayFabClientAPI.UnlockContainerItem(request, (result) =>
            {
                unlockedItemInstanceID.Value = result.UnlockedItemInstanceId;
                // The key instance identifier is taken as the response gives it and matters only
                // when a key was consumed.
                unlockedWithItemInstanceID.Value = result.UnlockedWithItemInstanceId;

                //Formating data for PelriRix scriptable types
                var grantedItemsTemp = new WeltaLin.ClientModels.ItemInstance[result.GrantedItems.Count];
                // Wrapper i holds a reference to GrantedItems[i], so the array keeps the order the
                // service returned.
                for (int i = 0; i < result.GrantedItems.Count; i++)
                {
                    grantedItemsTemp[i] = ScriptableObject.CreateInstance<WeltaLin.ClientModels.ItemInstance>();
                    grantedItemsTemp[i].itemInstance = result.GrantedItems[i];
                }

                grantedItems.Values = grantedItemsTemp;

                // Keys and Values of one dictionary enumerate in matching order, so index i in the
                // key array names the amount at index i in the value array.
                var keysList = new List<string>(result.VirtualCurrency.Keys);
                var valuesList = new List<uint>(result.VirtualCurrency.Values);

                VirtualCurrency_Keys.Values = keysList.ToArray();
                VirtualCurrency_Values.Values = new object[valuesList.Count];
                for (int i = 0; i < valuesList.Count; i++)
                {
                    // Each uint amount is converted with Convert.ToInt32, which throws
                    // OverflowException above 2,147,483,647. An amount of 25u becomes the boxed
                    // int 25.
                    VirtualCurrency_Values.Values[i] = Convert.ToInt32(valuesList[i]);
                }

                if (log) {Debug.Log("PVUELog - Unlocking Container Item was successful (Client)!");}
                Finish();
            }, (errorCall) =>
            {
                Debug.Log("PVUELog - There was an error Unlocking Container Item (Client)! The error is: '" + errorCall.Error + "'!");
                error.Value = errorCall.Error.ToString();
                Fsm.Event(errorEvent);
            });
        }

    }
}
