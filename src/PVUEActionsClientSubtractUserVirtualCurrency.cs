/*
 * A PlayMaker state action that subtracts an amount of one virtual currency from the current user
 * through PlayFab's SubtractUserVirtualCurrency call. When the asynchronous reply arrives, it
 * copies the user identifier, currency name, change and new balance into FSM variables and then
 * finishes. On failure it logs the error, stores its text and sends the error event instead of
 * finishing.
 */
using System;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{

    [ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Client")]
    [Tooltip("Decrements the user's balance of the specified virtual currency by the stated amount.")]
    public class PVUEActionsClientSubtractUserVirtualCurrency : FsmStateAction
    {

        [ActionSection("Request Properties")]
        [RequiredField]
        [Tooltip("Name of the virtual currency which is to be decremented.")]
        public FsmString virtualCurrency;

        [RequiredField]
        [Tooltip("Amount to be subtracted from the user balance of the specified virtual currency.")]
        public FsmInt amount;

        [ActionSection("Response Properties")]
        [Tooltip("User currency was subtracted from. (Read Only)")]
        public FsmString playfabID;

        [Tooltip("Name of the virtual currency which was modified. (Read Only)")]
        public FsmString virtualCurrencyModified;

        [Tooltip("Amount added or subtracted from the user's virtual currency. Maximum VC balance is Int32 (2,147,483,647). Any increase over this value will be discarded. (Read Only)")]
        public FsmInt balanceChange;

        [Tooltip("Balance of the virtual currency after modification. (Read Only)")]
        public FsmInt balance;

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
           // amount is sent as entered with no check here, so whether it is accepted is decided by
           // the service. A rejection comes back through the error callback.
           var request = new PlayFab.ClientModels.SubtractUserVirtualCurrencyRequest()
            {
                VirtualCurrency = virtualCurrency.Value,
                Amount = amount.Value
            };

            PlayFab.PlayFabClientAPI.SubtractUserVirtualCurrency(request, (result) =>
            {
                // All four outputs are written before Finish, so states after this one can read
                // them. On failure they are untouched and keep their earlier values.
                playfabID.Value = result.PlayFabId;
                virtualCurrencyModified.Value = result.VirtualCurrency;
                // balanceChange and balance are taken straight from the response rather than
                // computed from amount, so they show what the service applied.
                balanceChange.Value = result.BalanceChange;
                balance.Value = result.Balance;

                if (log) {Debug.Log("PVUELog - Subtracting User Virtual Currency was successful (Client)!");}
                Finish();
            }, (errorCall) =>
            {
                Debug.Log("PVUELog - There was an error Subtracting User Virtual Currency (Client)! The error is: '" + errorCall.Error + "'!");
                // The stored text is the error code's name from ToString, and it is written before
                // the error event is sent so that the receiving state can read it.
                error.Value = errorCall.Error.ToString();
                Fsm.Event(errorEvent);
            });
        }

    }
}
