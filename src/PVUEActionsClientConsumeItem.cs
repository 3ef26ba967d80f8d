/*
 * Consumes uses of an inventory item through PlayFab's client API as a PlayMaker state action. On
 * entry, OnEnter sends the instance ID, use count and optional character ID taken from FSM
 * variables. On success it writes the returned instance ID and remaining uses back into FSM
 * variables and finishes the action. On failure it stores the error text and sends errorEvent
 * instead.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using PlayFab;
using PlayFab.ClientModels;
using WeltaLin.ClientModels;

namespace HutongGames.PlayMaker.Actions
{
    /// <summary>
    /// Consume uses of a consumable item. When all uses are consumed, it will be removed from the player's inventory.
    /// </summary>
    [ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Client")]
    [Tooltip("Consume uses of a consumable item. When all uses are consumed, it will be removed from the player's inventory.")]
    public class PVUEActionsClientConsumeItem : FsmStateAction
    {
        #region Fields

        // Request Properties

        [ActionSection("Request Properties")]

        [RequiredField]
        [Tooltip("Unique instance identifier of the item to be consumed.")]
        public FsmString itemInstanceID;

        [RequiredField]
        [Tooltip("Number of uses to consume from the item.")]
        public FsmInt consumeCount;

        [Tooltip("Unique PlayFab assigned ID for a specific character owned by a user.")]
        public FsmString characterID;

        // Response Properties

        [ActionSection("Response Properties")]

        [Tooltip("Unique instance identifier of the item with uses consumed.")]
        public FsmString itemID;

        [Tooltip("Number of uses remaining on the item.")]
        public FsmInt remainingUses;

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
        /// The request is asynchronous, so OnEnter returns at once and the state stays on this
        /// action until PlayFab runs one of the two callbacks.
        /// </summary>
        public override void OnEnter()
        {
            PlayFabClientAPI.ConsumeItem(new ConsumeItemRequest
            {
                ItemInstanceId = itemInstanceID.Value,       // Required
                ConsumeCount = consumeCount.Value,      // Required
                CharacterId = characterID.Value
            },
            (ConsumeItemResult result) =>
            {
                itemID.Value = result.ItemInstanceId;
                // Read from the server reply rather than worked out locally (for example, not as a
                // known prior count minus consumeCount).
                remainingUses.Value = result.RemainingUses;

                if (log)
                {
                    Debug.Log("PVUELog - Consuming Item was successful (Client)!");
                }

                // Only the success path calls Finish, and it does so after both outputs are
                // written, so transitions on FINISHED see the new values.
                Finish();
            },
            (PlayFabError errorCall) =>
            {
                // This log line is written whether or not log is set. The failure path never calls
                // Finish, so the state only moves on if errorEvent has a transition.
                Debug.Log("PVUELog - There was an error Consuming Item (Client)! The error is: '" + errorCall.Error + "'!");

                error.Value = errorCall.Error.ToString();

                Fsm.Event(errorEvent);
            });
        }
    }
}
