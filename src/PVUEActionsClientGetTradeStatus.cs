using UnityEngine;
using HutongGames.PlayMaker;
using PlayFab;
using PlayFab.ClientModels;
using WeltaLin.ClientModels;

namespace HutongGames.PlayMaker.Actions
{
    ///<Summary>
    /// Gets the current status of an existing trade.
    ///</Summary>
    [ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Client")]
    [Tooltip("Gets the current status of an existing trade.")]
    public class PVUEActionsClientGetTradeStatus : FsmStateAction
    {
        /// <summary>
        /// REQUEST PROPERTIES/VARIABLES
        /// </summary>
        #region Request Properties
        [ActionSection("Request Properties")]

        [RequiredField]
        [Tooltip("Player who opened the trade.")]
        public FsmString offeringPlayerID;

        /// <summary>
        /// Both this and offeringPlayerID are required, since the request always sends the two
        /// together.
        /// </summary>
        [RequiredField]
        [Tooltip("Trade identifier as returned by OpenTradeOffer.")]
        public FsmString tradeID;
        #endregion

        /// <summary>
        /// RESULTS/RESPONSE PROPERTIES/VARIABLES
        /// </summary>
        #region Result Properties
        [ActionSection("Response Properties")]

        [UIHint(UIHint.Variable)]
        [Tooltip("Information about the requested trade. (Read Only)")]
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
            // The request is asynchronous. The state stays active until a callback runs, and both
            // IDs are read once, at state entry.
            PlayFabClientAPI.GetTradeStatus(new GetTradeStatusRequest{ OfferingPlayerId = offeringPlayerID.Value, TradeId = tradeID.Value }, result =>
            {
                // FsmObject holds only UnityEngine.Object values, so the trade model is wrapped in
                // a new TradeInfo. Each success replaces whatever tradeInfo held before.
                WeltaLin.ClientModels.TradeInfo tradeFound = ScriptableObject.CreateInstance<WeltaLin.ClientModels.TradeInfo>();
                tradeFound.tradeInfo = result.Trade;

                //Save the information found at the API call, and return the success debug if enabled.
                tradeInfo.Value = tradeFound;

                if(log)
                    Debug.Log("PVUELog - Getting Trade Status was successful (Client)!");

                // Finish is reached only on success. On failure errorEvent fires and tradeInfo
                // keeps its previous value.
                Finish();

            }, error => {
                // This message is logged whatever the log flag says.
                Debug.Log("PVUELog - There was an error Getting Trade Status (Client)! The error is: '" + error.Error + "'!");

                //Save the error debug found at the API call.
                this.error.Value = error.Error.ToString();

                //Fire the failed call event.
                Fsm.Event(errorEvent);
            });
        }
    }
}
