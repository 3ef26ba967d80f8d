using System.Collections.Generic;
using UnityEngine;
using HutongGames.PlayMaker;
using PlayFab;
using PlayFab.ClientModels;
using WeltaLin.ClientModels;

namespace HutongGames.PlayMaker.Actions
{
    ///<Summary>
    /// Opens a new outstanding trade.
    ///</Summary>
    [ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Client")]
    [Tooltip("Opens a new outstanding trade.")]
    public class PVUEActionsClientOpenTrade : FsmStateAction
    {
        /// <summary>
        /// REQUEST PROPERTIES/VARIABLES
        /// </summary>
        #region Request Properties
        [ActionSection("Request Properties")]

        [ArrayEditor(VariableType.String)]
        [Tooltip("Player inventory items offered for trade. If not set, the trade is effectively a gift request.")]
        public FsmArray offeredInventoryInstanceIds;

        [ArrayEditor(VariableType.String)]
        [Tooltip("Catalog items accepted for the trade. If not set, the trade is effectively a gift.")]
        public FsmArray requestedCatalogItemIds;

        [ArrayEditor(VariableType.String)]
        [Tooltip("Players who are allowed to accept the trade. If null, the trade may be accepted by any player. If empty, the trade may not be accepted by any player.")]
        public FsmArray allowedPlayerIds;
        #endregion

        /// <summary>
        /// RESULTS/RESPONSE PROPERTIES/VARIABLES
        /// </summary>
        #region Result Properties
        [ActionSection("Response Properties")]

        [UIHint(UIHint.Variable)]
        [Tooltip("Details about trade which was just accepted. (Read Only)")]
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
            // The request takes List<string>, so each FsmArray's values are copied into a new
            // list. Later edits to the FsmArray do not change a request already sent.
            List<string> offeredInventoryInstanceIds = new List<string>(System.Array.ConvertAll(this.offeredInventoryInstanceIds.Values, value => value as string));
            List<string> requestedCatalogItemIds = new List<string>(System.Array.ConvertAll(this.requestedCatalogItemIds.Values, value => value as string));
            // An empty allowed-players array is sent as null, so any player may accept the trade.
            List<string> allowedPlayerIds = this.allowedPlayerIds.Values.Length != 0 ? new List<string>(System.Array.ConvertAll(this.allowedPlayerIds.Values, value => value as string)) : null;

            // The request is asynchronous. All three lists are built at state entry, before the
            // call starts.
            PlayFabClientAPI.OpenTrade(new OpenTradeRequest{ OfferedInventoryInstanceIds = offeredInventoryInstanceIds, RequestedCatalogItemIds = requestedCatalogItemIds, AllowedPlayerIds = allowedPlayerIds }, result =>
            {
                // FsmObject holds only UnityEngine.Object values, so the returned trade is wrapped
                // in a new TradeInfo instance on every success.
                WeltaLin.ClientModels.TradeInfo tradeFound = ScriptableObject.CreateInstance<WeltaLin.ClientModels.TradeInfo>();
                tradeFound.tradeInfo = result.Trade;

                //Save the information found at the API call, and return the success debug if enabled.
                tradeInfo.Value = tradeFound;

                if(log)
                    Debug.Log("PVUELog - Opening Trade was successful (Client)!");

                // Finish is reached only on success. The failure path fires errorEvent instead.
                Finish();

            }, error => {
                // This message is logged even when log is false.
                Debug.Log("PVUELog - There was an error Opening Trade (Client)! The error is: '" + error.Error + "'!");

                //Save the error debug found at the API call.
                this.error.Value = error.Error.ToString();

                //Fire the failed call event.
                Fsm.Event(errorEvent);
            });
        }
    }
}
