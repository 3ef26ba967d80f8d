/*
 * Adds an amount to one of the player's virtual currencies through PlayFab's client API when the
 * state is entered. OnEnter sends the request built from the two request fields, and the SDK later
 * invokes one of two callbacks. The success callback copies the returned id, currency code, change
 * and new balance into the response variables and finishes the action. The error callback stores
 * the error text and fires errorEvent.
 */
using System;
using HutongGames.PlayMaker;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
		[ActionCategory ("P-VUE (PlayFab Visual Unity Extensions) - Client")]
    [Tooltip("Increments the user's balance of the specified virtual currency by the stated amount.")]
    public class PVUEActionsClientAddUserVirtualCurrency : FsmStateAction
    {
        [ActionSection("Request Properties")]
        [RequiredField]
        [Tooltip("Name of the virtual currency which is to be incremented.")]
        public FsmString virtualCurrency;
        [RequiredField]
        [Tooltip("Amount to be added to the user balance of the specified virtual currency.")]
        public FsmInt amount;
        [ActionSection("Response Properties")]
        [Tooltip("User currency was subtracted from. (Read Only)")]
        public FsmString playfabID;
        [Tooltip("Name of the virtual currency which was modified. (Read Only)")]
        public FsmString virtualCurrencyResponse;
        [Tooltip("Amount added or subtracted from the user's virtual currency. Maximum VC balance is Int32 (2,147,483,647). Any increase over this value will be discarded. (Read Only)")]
        public FsmInt balanceChange;
        [Tooltip("Balance of the virtual currency after modification. (Read Only)")]
        public FsmInt balance;
        [ActionSection("Miscellaneous Properties")]
        [Tooltip("Gets the error string fired.")]
        public FsmString error;
        /// <summary>
        /// log only controls the success message; the error message is written to the console
        /// whatever its value.
        /// </summary>
        [Tooltip("Turn on the provide the debug info.")]
        public bool log;
        [Tooltip("Fire this event when a Login error is received.")]
        public FsmEvent errorEvent;

        /// <summary>
        /// The request is asynchronous, so the action stays active until one of the two callbacks
        /// below runs.
        /// </summary>
        public override void OnEnter()
        {
            PlayFabClientAPI.AddUserVirtualCurrency(new AddUserVirtualCurrencyRequest()
            {
                VirtualCurrency = virtualCurrency.Value,
                Amount = amount.Value,
            },
            result =>
            {
                // All four outputs are written before Finish, so any transition taken on finishing
                // already sees the new values.
                playfabID.Value = result.PlayFabId; //modified playfab id.
                virtualCurrencyResponse.Value = result.VirtualCurrency; //VC Modified.
                balanceChange.Value = result.BalanceChange; //Amount VC was Changed by.
                balance.Value = result.Balance; //Total VC Amount.
                if (log)
                {
                    Debug.Log("PVUELog - Adding User Virtual Currency was successful (Client)!");
                }

                //finish the action
                Finish();
            },
            errorCall =>
            { //ERROR
                Debug.Log("PVUELog - There was an error Adding User Virtual Currency (Client)! The error is: '" + errorCall.Error + "'!"); //log to debug.
                error.Value = errorCall.Error.ToString(); //set error message.
                // Finish is not called on this path, so leaving the state depends on a transition
                // bound to errorEvent.
                Fsm.Event(errorEvent); //call error event
            });
        }
    }
}
