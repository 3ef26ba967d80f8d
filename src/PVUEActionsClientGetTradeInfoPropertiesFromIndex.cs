using HutongGames.PlayMaker;
using WeltaLin.ClientModels;
using PlayFab.ClientModels;
using System;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    /// <summary>
    /// Array variant of the trade action: picks a trade by index, copies its fields and stores the
    /// picked wrapper.
    /// </summary>
    [TooltipAttribute("Retrieves the Trade Info properties using given index."), ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Connected API")]
    public class PVUEActionsClientGetTradeInfoPropertiesFromIndex : FsmStateAction
    {
        #region Unity Editor Variables

        /// <summary>
        /// Trade Info.
        /// </summary>

        [ActionSection("Request Properties"), RequiredField, UIHint(UIHint.Variable)]
        [TooltipAttribute("Array of User Data Records.")]
        [HutongGames.PlayMaker.Ecosystem.Utils.ArrayEditor(typeof(WeltaLin.ClientModels.TradeInfo))]
        public FsmArray tradeInfos;

        /// <summary>
        /// Trade Info Index
        /// </summary>
        [TooltipAttribute("The index of the item requested from the Trade Info.")]
        public FsmInt index;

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

        #region Store Data

        /// <summary>
        /// Store Data
        /// </summary>

        /// <summary>
        /// Store Trade Info.
        /// </summary>
        [UIHint(UIHint.Variable)]
        [TooltipAttribute("Store the current Trade Info. Only the current index is stored in this array.")]
        [ObjectType(typeof(WeltaLin.ClientModels.TradeInfo))]
        public FsmObject storeTradeInfo;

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
            // The index is used unchecked. Outside 0..Length-1 it throws, and an element that is
            // not a WeltaLin TradeInfo gives null, so the next line throws.
            var trade = tradeInfos.Values[index.Value] as WeltaLin.ClientModels.TradeInfo;
            var tradeInfo_PlayFab = trade.tradeInfo;

            // If Status is nullable and has no value, this produces an empty string.
            status.Value = tradeInfo_PlayFab.Status.ToString();
            tradeID.Value = tradeInfo_PlayFab.TradeId;
            offeringPlayerID.Value = tradeInfo_PlayFab.OfferingPlayerId;
            // A missing list gives an empty array.
            offeredInventoryInstanceIds.Values = tradeInfo_PlayFab.OfferedInventoryInstanceIds != null ? tradeInfo_PlayFab.OfferedInventoryInstanceIds.ToArray() : new string[0];
            offeredCatalogItemIds.Values = tradeInfo_PlayFab.OfferedCatalogItemIds != null ? tradeInfo_PlayFab.OfferedCatalogItemIds.ToArray() : new string[0];
            requestedCatalogItemIds.Values = tradeInfo_PlayFab.RequestedCatalogItemIds != null ? tradeInfo_PlayFab.RequestedCatalogItemIds.ToArray() : new string[0];
            // A missing allowed-player list becomes an empty array rather than leaving the
            // previous contents.
            allowedPlayerIds.Values = tradeInfo_PlayFab.AllowedPlayerIds != null ? tradeInfo_PlayFab.AllowedPlayerIds.ToArray() : new string[0];
            acceptedPlayerID.Value = tradeInfo_PlayFab.AcceptedPlayerId;
            // Before acceptance this list is often null and becomes an empty array.
            acceptedInventoryInstanceIds.Values = tradeInfo_PlayFab.AcceptedInventoryInstanceIds != null ? tradeInfo_PlayFab.AcceptedInventoryInstanceIds.ToArray() : new string[0];
            openedAt.Value = tradeInfo_PlayFab.OpenedAt.ToString();
            // Unset nullable dates become empty strings. Set dates are formatted with the current
            // culture.
            filledAt.Value = tradeInfo_PlayFab.FilledAt.ToString();
            cancelledAt.Value = tradeInfo_PlayFab.CancelledAt.ToString();
            invalidatedAt.Value = tradeInfo_PlayFab.InvalidatedAt.ToString();
                    
            // Store the object
            storeTradeInfo.Value = trade;

            // End the function
            Finish();
        }

        #endregion
    }
}
