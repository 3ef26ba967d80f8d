/*
 * A PlayMaker state action that opens one container instance through PlayFab's
 * UnlockContainerInstance call, optionally naming a character, a key instance and a catalog
 * version. When the asynchronous reply arrives, it stores the container and key instance
 * identifiers. It then wraps each granted item in a new ScriptableObject for an object-typed FSM
 * array, and splits the granted virtual currency map into parallel key and value arrays before
 * finishing. On failure it logs the error, stores its text and sends the error event instead of
 * finishing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{

    [ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Client")]
    [Tooltip("Opens the specified container, with the specified key (when required), and returns the contents of the opened container. If the container (and key when relevant) are consumable (RemainingUses > 0), their RemainingUses will be decremented, consistent with the operation of ConsumeItem.")]
    public class PVUEActionsClientUnlockContainerInstance : FsmStateAction
    {

        [ActionSection("Request Properties")]
        [RequiredField]
        [Tooltip("ItemInstanceId of the container to unlock.")]
        public FsmString containerItemInstanceID;

        [Tooltip("Unique PlayFab assigned ID for a specific character owned by a user.")]
        public FsmString characterID;

        [Tooltip("ItemInstanceId of the key that will be consumed by unlocking this container. If the container requires a key, this parameter is required.")]
        public FsmString keyItemInstanceID;

        [Tooltip("Specifies the catalog version that should be used to determine container contents. If unspecified, uses catalog associated with the item instance.")]
        public FsmString catalogVersion;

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
           // All four strings are copied into the request without checks; the key instance is
           // needed only for containers that require a key.
           var request = new PlayFab.ClientModels.UnlockContainerInstanceRequest()
            {
                ContainerItemInstanceId = containerItemInstanceID.Value,
                CharacterId = characterID.Value,
                KeyItemInstanceId = keyItemInstanceID.Value,
                CatalogVersion = catalogVersion.Value
            };

            PlayFab.PlayFabClientAPI.UnlockContainerInstance(request, (result) =>
            {
                unlockedItemInstanceID.Value = result.UnlockedItemInstanceId;
                // This takes whatever the response holds and is meaningful only when a key was
                // used.
                unlockedWithItemInstanceID.Value = result.UnlockedWithItemInstanceId;

                //Formating data for PelriRix scriptable types
                var grantedItemsTemp = new WeltaLin.ClientModels.ItemInstance[result.GrantedItems.Count];
                // Wrapper i holds a reference to GrantedItems[i], so grantedItems keeps the order
                // the service returned.
                for (int i = 0; i < result.GrantedItems.Count; i++)
                {
                    grantedItemsTemp[i] = ScriptableObject.CreateInstance<WeltaLin.ClientModels.ItemInstance>();
                    grantedItemsTemp[i].itemInstance = result.GrantedItems[i];
                }

                grantedItems.Values = grantedItemsTemp;

                // Keys and Values of one dictionary enumerate in matching order, so
                // VirtualCurrency_Keys[i] pairs with VirtualCurrency_Values[i].
                var keysList = new List<string>(result.VirtualCurrency.Keys);
                var valuesList = new List<uint>(result.VirtualCurrency.Values);

                VirtualCurrency_Keys.Values = keysList.ToArray();
                // A new object array is allocated so each converted int can be boxed into it.
                VirtualCurrency_Values.Values = new object[valuesList.Count];
                for (int i = 0; i < valuesList.Count; i++)
                {
                    // Amounts arrive as uint but the FSM array holds ints, so each goes through
                    // Convert.ToInt32. That call throws OverflowException above 2,147,483,647. For
                    // example, 500u is stored as the boxed int 500.
                    VirtualCurrency_Values.Values[i] = Convert.ToInt32(valuesList[i]);
                }

                if (log) {Debug.Log("PVUELog - Unlocking Container Instance was successful (Client)!");}
                Finish();
            }, (errorCall) =>
            {
                Debug.Log("PVUELog - There was an error Unlocking Container Instance (Client)! The error is: '" + errorCall.Error + "'!");
                error.Value = errorCall.Error.ToString();
                Fsm.Event(errorEvent);
            });
        }

    }
}
