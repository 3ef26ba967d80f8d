using HutongGames.PlayMaker;
using WeltaLin.ClientModels;
using PlayFab.ClientModels;
using System;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    /// <summary>
    /// Same as the single-record action, but the record is picked from the array by index and is
    /// also stored in an object variable.
    /// </summary>
    [TooltipAttribute("Retrieves the Shared Group Data Record properties using given index."), ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Connected API")]
    public class PVUEActionsClientGetSharedGroupDataRecordPropertiesFromIndex : FsmStateAction
    {
        #region Unity Editor Variables

        /// <summary>
        /// Shared Group Data Records
        /// </summary>

        [ActionSection("Request Properties"), UIHint(UIHint.Variable)]
        [TooltipAttribute("The shared group data records.")]
        [HutongGames.PlayMaker.Ecosystem.Utils.ArrayEditor(typeof(WeltaLin.ClientModels.SharedGroupDataRecord))]
        public HutongGames.PlayMaker.FsmArray sharedGroups;

        /// <summary>
        /// Shared Group Data Records Index
        /// </summary>
        [TooltipAttribute("The index of the item requested from the Shared Group.")]
        public FsmInt index;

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

        #region Store Data

        /// <summary>
        /// Store Data
        /// </summary>

        /// <summary>
        /// Shared Group Data Records
        /// </summary>
        [UIHint(UIHint.Variable)]
        [TooltipAttribute("Store the current Store Item Info.")]
        [ObjectType(typeof(WeltaLin.ClientModels.SharedGroupDataRecord))]
        public FsmObject storeTheSharedGroup;

        #endregion

        #region Miscellaneous

        /// <summary>
        /// Miscellaneous
        /// </summary>

        [ActionSection("Miscellaneous Properties")]

        /// <summary>
        /// Log.
        /// </summary>
        [TooltipAttribute("Turn on the provide the debug info.")]
        public bool log;

        #endregion

        #endregion

        #region Unity Functions

        /// <summary>
        /// Code that runs on entering the state.
        /// </summary>
        public override void OnEnter()
        {
            // The index is used as given, with no bounds check. A negative value or one at or past
            // the array length throws; for a three-element array only 0, 1 and 2 are valid.
            var sharedGroupRecordData = sharedGroups.Values[index.Value] as WeltaLin.ClientModels.SharedGroupDataRecord;
            // The cast above gives null when the element is not a WeltaLin SharedGroupDataRecord,
            // and then this access throws.
            var sharedGroupData = sharedGroupRecordData.sharedGroupDataRecord;

            value.Value = sharedGroupData.Value;
            lastUpdatedBy.Value = sharedGroupData.LastUpdatedBy;
            lastUpdated.Value = sharedGroupData.LastUpdated.ToString();
            permission.Value = sharedGroupData.Permission.Value;

            // Store the object
            storeTheSharedGroup.Value = sharedGroupRecordData;
                    
            // End the function
            Finish();
        }

        #endregion
    }
}
