using UnityEngine;
using HutongGames.PlayMaker;
using PlayFab;
using PlayFab.ClientModels;
using WeltaLin.ClientModels;

namespace HutongGames.PlayMaker.Actions
{
    ///<Summary>
    /// Cancels an open trade.
    ///</Summary>
    [ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Client")]
    [Tooltip("Cancels an open trade.")]
    public class PVUEActionsClientCancelTrade : FsmStateAction
    {
        /// <summary>
        /// REQUEST PROPERTIES/VARIABLES
        /// </summary>
        #region Request Properties
        [ActionSection("Request Properties")]

        [RequiredField]
        [Tooltip("Trade identifier.")]
        public FsmString tradeID;
        #endregion

        /// <summary>
        /// RESULTS/RESPONSE PROPERTIES/VARIABLES
        /// </summary>
        #region Result Properties
        [ActionSection("Response Properties")]

        [UIHint(UIHint.Variable)]
        [Tooltip("Details about trade which was just canceled. (Read Only)")]
        [ObjectType(typeof(WeltaLin.ClientModels.TradeInfo))]
        public FsmObject tradeInfo;
        #endregion

        /// <summary>
        /// MISCELLANEOUS PROPERTIES/VARIABLES
        /// </summary>
        #region Miscellaneous Properties
        [ActionSection("Miscellaneous Properties")]

        [Tooltip("Gets the error string fired.")]
        public FsmString error;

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
            // The request is asynchronous. OnEnter returns at once and the state stays active
            // until one of the two callbacks runs.
            PlayFabClientAPI.CancelTrade(new CancelTradeRequest{ TradeId = tradeID.Value }, result =>
            {
                // FsmObject can hold only a UnityEngine.Object, so the PlayFab trade model is
                // wrapped in a new TradeInfo instance on every successful call.
                WeltaLin.ClientModels.TradeInfo tradeFound = ScriptableObject.CreateInstance<WeltaLin.ClientModels.TradeInfo>();
                tradeFound.tradeInfo = result.Trade;

                //Save the information found at the API call, and return the success debug if enabled.
                tradeInfo.Value = tradeFound;

                if(log)
                    Debug.Log("PVUELog - Cancelling Trade was successful (Client)!");

                // Finish is reached only on success. The failure path fires errorEvent instead, so
                // the state leaves through that event.
                Finish();

            }, error => {
                // Errors are logged whatever the log flag says. Only the success message depends
                // on it.
                Debug.Log("PVUELog - There was an error Cancelling Trade (Client)! The error is: '" + error.Error + "'!");

                //Save the error debug found at the API call.
                this.error.Value = error.Error.ToString();

                //Fire the failed call event.
                Fsm.Event(errorEvent);
            });
        }
    }
}
