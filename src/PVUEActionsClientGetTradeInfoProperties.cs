using HutongGames.PlayMaker;
using WeltaLin.ClientModels;
using PlayFab.ClientModels;
using System;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    /// <summary>
    /// Copies a stored trade into strings and string arrays. The error field, log flag and error
    /// event are never used.
    /// </summary>
    [TooltipAttribute("Retrieves the Trade Info properties."), ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Connected API")]
    public class PVUEActionsClientGetTradeInfoProperties : FsmStateAction
    {
        #region Unity Editor Variables

        /// <summary>
        /// Trade Info.
        /// </summary>

        [ActionSection("Request Properties"), RequiredField, UIHint(UIHint.Variable)]
        [TooltipAttribute("The Trade Info. (NOTE: Should only be a stored Trade Info; will only use the first index)")]
        [ObjectType(typeof(WeltaLin.ClientModels.TradeInfo))]
        public FsmObject tradeInfo;

        // --------------------------------------------------------------------------------
        #region Response Data

        [ActionSection("Response Properties")]

        /// <summary>
        /// Trade status.
        /// </summary>
        [TooltipAttribute("Describes the current state of this trade. (Read Only)")]
        public FsmString status;

        /// <summary>
        /// Trade Identifier.
        /// </summary>
        [TooltipAttribute("The identifier for this trade. (Read Only)")]
        public FsmString tradeID;

        /// <summary>
        /// Offering Player ID.
        /// </summary>
        [TooltipAttribute("The PlayFabId for the offering player. (Read Only)")]
        public FsmString offeringPlayerID;

        /// <summary>
        /// Offered Inventory Instance ID.
        /// </summary>
        [TooltipAttribute("The itemInstance Ids that are being offered. (Read Only)")]
        [HutongGames.PlayMaker.Ecosystem.Utils.ArrayEditor(VariableType.String)]
        public FsmArray offeredInventoryInstanceIds;

        /// <summary>
        /// Offered Catalog Item ID.
        /// </summary>
        [TooltipAttribute("The catalogItem Ids of the item instances being offered. (Read Only)")]
        [HutongGames.PlayMaker.Ecosystem.Utils.ArrayEditor(VariableType.String)]
        public FsmArray offeredCatalogItemIds;

        /// <summary>
        /// Requested Catalog Item ID.
        /// </summary>
        [TooltipAttribute("The catalogItem Ids requested in exchange. (Read Only)")]
        [HutongGames.PlayMaker.Ecosystem.Utils.ArrayEditor(VariableType.String)]
        public FsmArray requestedCatalogItemIds;

        /// <summary>
        /// Allow Player IDs.
        /// </summary>
        [TooltipAttribute("An optional list of players allowed to complete this trade. If null, anybody can complete the trade. (Read Only)")]
        [HutongGames.PlayMaker.Ecosystem.Utils.ArrayEditor(VariableType.String)]
        public FsmArray allowedPlayerIds;

        /// <summary>
        /// Accepted Player ID.
        /// </summary>
        [TooltipAttribute("The PlayFab ID of the player who accepted the trade. If null, no one has accepted the trade. (Read Only)")]
        public FsmString acceptedPlayerID;

        /// <summary>
        /// Accepted Inventory Instance ID.
        /// </summary>
        [TooltipAttribute("Item instances from the accepting player that are used to fulfill the trade. If null, no one has accepted the trade. (Read Only)")]
        [HutongGames.PlayMaker.Ecosystem.Utils.ArrayEditor(VariableType.String)]
        public FsmArray acceptedInventoryInstanceIds;

        /// <summary>
        /// Opened At.
        /// </summary>
        [TooltipAttribute("The UTC time when this trade was created. (Read Only)")]
        public FsmString openedAt;

        /// <summary>
        /// Filled At.
        /// </summary>
        [TooltipAttribute("If set, The UTC time when this trade was fulfilled. (Read Only)")]
        public FsmString filledAt;

        /// <summary>
        /// Cancelled At.
        /// </summary>
        [TooltipAttribute("If set, The UTC time when this trade was canceled. (Read Only)")]
        public FsmString cancelledAt;

        /// <summary>
        /// Invalidated At.
        /// </summary>
        [TooltipAttribute("If set, The UTC time when this trade was made invalid. (Read Only)")]
        public FsmString invalidatedAt;

        #endregion

        #region Miscellaneous

        /// <summary>
        /// Miscellaneous
        /// </summary>

        [ActionSection("Miscellaneous Properties")]

        /// <summary>
        /// Error.
        /// </summary>
        [TooltipAttribute("Gets the error string fired.")]
        public FsmString error;

        /// <summary>
        /// Log.
        /// </summary>
        [TooltipAttribute("Turn on the provide the debug info.")]
        public bool log;

        /// <summary>
        /// Login Error Event.
        /// </summary>
        [TooltipAttribute("Fire this event when a Login error is received.")]
        public FsmEvent errorEvent;

        #endregion

        #endregion

        #region Unity Functions

        /// <summary>
        /// Code that runs on entering the state.
        /// </summary>
        public override void OnEnter()
        {
            // Null when the variable is empty or not a WeltaLin TradeInfo, and then the next line
            // throws.
            var trade = tradeInfo.Value as WeltaLin.ClientModels.TradeInfo;
            var tradeInfo_PlayFab = trade.tradeInfo;

            // Status is turned into text. If Status is nullable and has no value, the result is an
            // empty string.
            status.Value = tradeInfo_PlayFab.Status.ToString();
            tradeID.Value = tradeInfo_PlayFab.TradeId;
            offeringPlayerID.Value = tradeInfo_PlayFab.OfferingPlayerId;
            // A missing offered or requested id list gives an empty array, as do the optional
            // lists below.
            offeredInventoryInstanceIds.Values = tradeInfo_PlayFab.OfferedInventoryInstanceIds != null ? tradeInfo_PlayFab.OfferedInventoryInstanceIds.ToArray() : new string[0];
            offeredCatalogItemIds.Values = tradeInfo_PlayFab.OfferedCatalogItemIds != null ? tradeInfo_PlayFab.OfferedCatalogItemIds.ToArray() : new string[0];
            requestedCatalogItemIds.Values = tradeInfo_PlayFab.RequestedCatalogItemIds != null ? tradeInfo_PlayFab.RequestedCatalogItemIds.ToArray() : new string[0];
            // A null list of allowed players becomes an empty array, so downstream actions see
            // zero entries rather than stale data.
            allowedPlayerIds.Values = tradeInfo_PlayFab.AllowedPlayerIds != null ? tradeInfo_PlayFab.AllowedPlayerIds.ToArray() : new string[0];
            acceptedPlayerID.Value = tradeInfo_PlayFab.AcceptedPlayerId;
            // Before anyone accepts the trade this list can be null. It is turned into an empty
            // array the same way.
            acceptedInventoryInstanceIds.Values = tradeInfo_PlayFab.AcceptedInventoryInstanceIds != null ? tradeInfo_PlayFab.AcceptedInventoryInstanceIds.ToArray() : new string[0];
            openedAt.Value = tradeInfo_PlayFab.OpenedAt.ToString();
            // FilledAt, CancelledAt and InvalidatedAt only have values once the trade reaches that
            // state. For an unset nullable date, ToString gives an empty string; set dates use the
            // current culture's format.
            filledAt.Value = tradeInfo_PlayFab.FilledAt.ToString();
            cancelledAt.Value = tradeInfo_PlayFab.CancelledAt.ToString();
            invalidatedAt.Value = tradeInfo_PlayFab.InvalidatedAt.ToString();
                    
            // End the function
            Finish();
        }

        #endregion
    }
}
