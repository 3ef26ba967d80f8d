/*
 * Runs when its state is entered and asks PlayFab for the current player's trades, optionally
 * limited to one status. Each returned trade is wrapped in a new TradeInfo ScriptableObject, and
 * opened and accepted trades are written to two separate FsmArray outputs. Both arrays are filled
 * before Finish, so later states read complete results. On failure the action logs, stores the
 * error text and fires errorEvent, and it does not call Finish.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using PlayFab;
using PlayFab.ClientModels;
using WeltaLin.ClientModels;

namespace HutongGames.PlayMaker.Actions
{
    ///<Summary>
    /// Gets the trades the player has opened or accepted.
    ///</Summary>
    [ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Client")]
    [Tooltip("Cancels an open trade.")]
    public class PVUEActionsClientGetPlayerTrades : FsmStateAction
    {
        /// <summary>
        /// REQUEST PROPERTIES/VARIABLES
        /// </summary>
        #region Request Properties
        [ActionSection("Request Properties")]

        [Tooltip("Returns only trades with the given status. If null, returns all trades.")]
        public TradeStatus? statusFilter;
        #endregion

        /// <summary>
        /// RESULTS/RESPONSE PROPERTIES/VARIABLES
        /// </summary>
        #region Result Properties
        [ActionSection("Response Properties")]

        [UIHint(UIHint.Variable)]
        [Tooltip("The trades for this player which are currently available to be accepted. (Read Only)")]
        [ArrayEditor(typeof(WeltaLin.ClientModels.TradeInfo))]
        public FsmArray openedTrades;

        [UIHint(UIHint.Variable)]
        [Tooltip("History of trades which this player has accepted. (Read Only)")]
        [ArrayEditor(typeof(WeltaLin.ClientModels.TradeInfo))]
        public FsmArray acceptedTrades;
        #endregion

        /// <summary>
        /// MISCELLANEOUS PROPERTIES/VARIABLES
        /// </summary>
        #region Miscellaneous Properties
        [ActionSection("Miscellaneous Properties")]

        [Tooltip("Gets the error string fired.")]
        public FsmString error;

        /// <summary>
        /// Only gates the success message; the failure message is logged whatever this is set to.
        /// </summary>
        [Tooltip("Turn on the provide the debug info.")]
        public bool log = false;

        [Tooltip("Fire this event when a Login error is received.")]
        public FsmEvent errorEvent;
        #endregion

        ///<Summary>
        /// Executes the API method when the action state is activated.
        ///</Summary>
        public override void OnEnter()
        {
            // The call is asynchronous, so the state stays active until one of the two callbacks
            // runs; statusFilter is passed unchanged, including when it has no value.
            PlayFabClientAPI.GetPlayerTrades(new GetPlayerTradesRequest{ StatusFilter = statusFilter }, result =>
            {
                // Sized to the server's count, so an empty list gives a zero-length array and
                // still replaces the previous output.
                WeltaLin.ClientModels.TradeInfo[] openTrades = new WeltaLin.ClientModels.TradeInfo[result.OpenedTrades.Count];

                for (int i = 0; i < result.OpenedTrades.Count; i++)
                {
                    // TradeInfo is a ScriptableObject, so each element needs its own
                    // CreateInstance; three opened trades give three new objects.
                    openTrades[i] = ScriptableObject.CreateInstance<WeltaLin.ClientModels.TradeInfo>();
                    openTrades[i].tradeInfo = result.OpenedTrades[i]; 
                }

                openedTrades.Values = openTrades;

                WeltaLin.ClientModels.TradeInfo[] acceptTrades = new WeltaLin.ClientModels.TradeInfo[result.AcceptedTrades.Count];

                // Filled the same way as the opened trades, and its length does not depend on
                // theirs.
                for (int i = 0; i < result.AcceptedTrades.Count; i++)
                {
                    acceptTrades[i] = ScriptableObject.CreateInstance<WeltaLin.ClientModels.TradeInfo>();
                    acceptTrades[i].tradeInfo = result.AcceptedTrades[i]; 
                }

                acceptedTrades.Values = acceptTrades;

                if(log)
                    Debug.Log("PVUELog - Getting Player Trades was successful (Client)!");

                Finish();

            }, error => {
                Debug.Log("PVUELog - There was an error Getting Player Trades (Client)! The error is: '" + error.Error + "'!");

                //Save the error debug found at the API call.
                this.error.Value = error.Error.ToString();

                //Fire the failed call event.
                Fsm.Event(errorEvent);
            });
        }
    }
}
