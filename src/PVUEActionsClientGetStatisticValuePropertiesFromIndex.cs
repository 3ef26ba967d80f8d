using HutongGames.PlayMaker;
using WeltaLin.ClientModels;
using PlayFab.ClientModels;
using System;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    /// <summary>
    /// Array variant: picks the statistic at the given index, copies its fields and stores the
    /// picked wrapper.
    /// </summary>
    [TooltipAttribute("Retrieves the Statistic Value using the given index."), ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Connected API")]
    public class PVUEActionsClientGetStatisticValuePropertiesFromIndex : FsmStateAction
    {
        #region Unity Editor Variables

        /// <summary>
        /// Request Properties
        /// </summary>

        [ActionSection("Request Properties"), UIHint(UIHint.Variable)]
        [TooltipAttribute("Array of Statistic Value.")]
        [HutongGames.PlayMaker.Ecosystem.Utils.ArrayEditor(typeof(WeltaLin.ClientModels.StatisticValue))]
        public FsmArray statistics;

        /// <summary>
        /// Statistic Value Index
        /// </summary>
        [TooltipAttribute("The index of the value in the array.")]
        public FsmInt index;

        // --------------------------------------------------------------------------------
        #region Response Data

        [ActionSection("Response Properties")]

        /// <summary>
        /// Name
        /// </summary>
        [TooltipAttribute("Unique name of the statistic. (Read Only)")]
        public FsmString statisticName;

        /// <summary>
        /// Value
        /// </summary>
        [TooltipAttribute("Statistic value for the player. (Read Only)")]
        public FsmInt value;

        /// <summary>
        /// Version
        /// </summary>
        [TooltipAttribute("For updates to an existing statistic value for a player, the version of the statistic when it was loaded. (Read Only)")]
        public FsmInt version;

        #endregion

        #region Store Data

        /// <summary>
        /// Store Data
        /// </summary>

        /// <summary>
        /// Statistic Value
        /// </summary>
        [UIHint(UIHint.Variable)]
        [TooltipAttribute("Store the current Statistic Value Info.")]
        [ObjectType(typeof(WeltaLin.ClientModels.StatisticValue))]
        public FsmObject storeStatistics;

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
            // No bounds check on the index. An index outside 0..Length-1 throws, and an element of
            // another type becomes null through the "as" cast.
            var statisticData = statistics.Values[index.Value] as WeltaLin.ClientModels.StatisticValue;
            var statistics_PlayFab = statisticData.statisticValue;

            statisticName.Value = statistics_PlayFab.StatisticName;
            value.Value = statistics_PlayFab.Value;
            // Convert.ToInt32 throws on versions outside the Int32 range rather than wrapping them.
            version.Value = Convert.ToInt32(statistics_PlayFab.Version);

            // Store the object
            storeStatistics.Value = statisticData;
                    
            // End the function
            Finish();
        }

        #endregion
    }
}
