/*
 * Reads a statistic wrapper object from a PlayMaker variable and copies its name, value and
 * version into separate FSM variables, all inside one call to OnEnter. The wrapper is unwrapped to
 * its inner statisticValue, and that object's fields are written out. The same wrapper is then
 * written to storeStatistics so later states can reuse it. Finish is called at the end, so the
 * action completes in the frame it is entered and never stays running.
 */
using HutongGames.PlayMaker;
using WeltaLin.ClientModels;
using PlayFab.ClientModels;
using System;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    /// <summary>
    /// OnEnter reads only the statistics variable. It writes the three Response fields and
    /// storeStatistics.
    /// </summary>
    [TooltipAttribute("Retrieves the Statistic Value properties."), ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Connected API")]
    public class PVUEActionsClientGetStatisticValueProperties : FsmStateAction
    {
        #region Unity Editor Variables

        /// <summary>
        /// Request Properties
        /// </summary>

        [ActionSection("Request Properties"), UIHint(UIHint.Variable)]
        [TooltipAttribute("Stored properties of Statistic Value.")]
        [ObjectType(typeof(WeltaLin.ClientModels.StatisticValue))]
        public FsmObject statistics;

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
            // The as cast gives null when the variable is empty or holds another type. The next
            // line then throws before any output is written.
            var statisticData = statistics.Value as WeltaLin.ClientModels.StatisticValue;
            var statistics_PlayFab = statisticData.statisticValue;

            // Outputs are written one at a time before Finish. If the version conversion below
            // throws, the name and value are already updated and storeStatistics keeps its
            // previous object.
            statisticName.Value = statistics_PlayFab.StatisticName;
            value.Value = statistics_PlayFab.Value;
            // Convert.ToInt32 throws OverflowException when the unsigned version is outside the
            // Int32 range.
            version.Value = Convert.ToInt32(statistics_PlayFab.Version);

            // Store the object
            storeStatistics.Value = statisticData;
                    
            // End the function
            Finish();
        }

        #endregion
    }
}
