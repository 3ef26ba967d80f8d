using HutongGames.PlayMaker;
using WeltaLin.ClientModels;
using PlayFab.ClientModels;
using System;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    /// <summary>
    /// Reads the first record of the shared group array into state variables and finishes in the
    /// same frame. The error field, log flag and error event are never touched by this action.
    /// </summary>
    [TooltipAttribute("Retrieves the Shared Group Data Record properties."), ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Connected API")]
    public class PVUEActionsClientGetSharedGroupDataRecordProperties : FsmStateAction
    {
        #region Unity Editor Variables

        /// <summary>
        /// Shared Group Data Records
        /// </summary>

        [ActionSection("Request Properties"), RequiredField, UIHint(UIHint.Variable)]
        [TooltipAttribute("The shared group data.")]
        [HutongGames.PlayMaker.Ecosystem.Utils.ArrayEditor(typeof(WeltaLin.ClientModels.SharedGroupDataRecord))]
        public HutongGames.PlayMaker.FsmArray sharedGroup;

        // --------------------------------------------------------------------------------
        #region Response Data

        [ActionSection("Response Properties")]

        /// <summary>
        /// Value
        /// </summary>
        [TooltipAttribute("Data stored for the specified group data key. (Read Only)")]
        public FsmString value;

        /// <summary>
        /// Last updated by PlayFab ID
        /// </summary>
        [TooltipAttribute("Unique PlayFab identifier of the user to last update this value. (Read Only)")]
        public FsmString lastUpdatedBy;

        /// <summary>
        /// Last updated
        /// </summary>
        [TooltipAttribute("Timestamp for when this data was last updated. (Read Only)")]
        public FsmString lastUpdated;

        /// <summary>
        /// The permission of the shared group data.
        /// </summary>
        [TooltipAttribute("Indicates whether this data can be read by all users (public) or only members of the group (private). (Read Only)")]
        [ObjectType(typeof(UserDataPermission))]
        public FsmEnum permission;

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
            // Only element 0 is read; any further records in the array are ignored. An empty array
            // throws here, and an element that is not a WeltaLin SharedGroupDataRecord makes the
            // "as" cast yield null, so the member access throws.
            var sharedGroupData = (sharedGroup.Values[0] as WeltaLin.ClientModels.SharedGroupDataRecord).sharedGroupDataRecord;

            value.Value = sharedGroupData.Value;
            lastUpdatedBy.Value = sharedGroupData.LastUpdatedBy;
            // LastUpdated is turned into text with the current culture's default format, so the
            // string can differ between machines.
            lastUpdated.Value = sharedGroupData.LastUpdated.ToString();
            // The FsmEnum is declared with UserDataPermission as its object type, so the value
            // assigned here has to be of that enum.
            permission.Value = sharedGroupData.Permission.Value;
                    
            // End the function
            Finish();
        }

        #endregion
    }
}
