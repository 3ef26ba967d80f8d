/*
 * Copies one player statistic version, picked by index from an array of wrapper objects, into
 * separate PlayMaker variables when the state is entered. OnEnter unwraps the SDK record and
 * writes its name, version, timestamps, archive status and download address. It then calls Finish
 * in the same frame.
 */
using UnityEngine;
using PlayFab;
using HutongGames.PlayMaker.Actions;
using WeltaLin.ClientModels;

namespace HutongGames.PlayMaker.Actions
{
    /// <summary>
    /// Reads the element at index of a stored statistic-version array into separate variables.
    /// </summary>
    [ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Connected API")]
    [Tooltip("Retrieves the Player Statistic Version.")]
    public class PVUEActionsClientGetPlayerStatisticVersionProperties : FsmStateAction
    {
        /// <summary>
        /// Each element must be the WeltaLin wrapper type. An element of another type reads as null
        /// through the as cast and throws like a null element.
        /// </summary>
        [ActionSection("Request Properties")]
        [UIHint(UIHint.Variable)]
        [ArrayEditor(typeof(PlayerStatisticVersion))]
        [Tooltip("Array of Player Statistic Versions.")]
        public FsmArray playerStatistics;
        /// <summary>
        /// Zero-based: 0 selects the first element, and a value equal to the array length is
        /// already out of range.
        /// </summary>
        [Tooltip("The index of the value in the array.")]
        public FsmInt index;

        [ActionSection("Response Properties")]
        [Tooltip("Name of the statistic when the version became active. (Read Only)")]
        public FsmString statisticName;
        [Tooltip("Version of the statistic. (Read Only)")]
        public FsmInt version;
        [Tooltip("Time at which the statistic version was scheduled to become active, based on the configured ResetInterval. (Read Only)")]
        public FsmString scheduledActivationTime;
        [Tooltip("Time when the statistic version became active. (Read Only)")]
        public FsmString activationTime;
        [Tooltip("Time at which the statistic version was scheduled to become inactive, based on the configured ResetInterval. (Read Only)")]
        public FsmString scheduledDeactivationTime;
        [Tooltip("Time when the statistic version became inactive due to statistic version incrementing. (Read Only)")]
        public FsmString deactivationTime;
        [Tooltip("Status of the process of saving player statistic values of the previous version to a downloadable archive. (Read Only)")]
        public FsmString archiveStatus;
        [Tooltip("URL for the downloadable archive of player statistic values, if available. (Read Only)")]
        public FsmString archiveDownloadURL;

        [ActionSection("Miscellaneous Properties")]
        [Tooltip("Gets the error string fired.")]
        public FsmString error;
        [Tooltip("Turn on the provide the debug info.")]
        public bool log;
        [Tooltip("Fire this event when a Login error is received.")]
        public FsmEvent errorEvent;

        /// <summary>
        /// Reads the element at index. An index outside the array or a null element throws before
        /// anything is written.
        /// </summary>
        public override void OnEnter()
        {
            PlayFab.ClientModels.PlayerStatisticVersion thePlayerStatistic = (playerStatistics.Values[index.Value] as PlayerStatisticVersion).playerStatisticVersion;

            statisticName.Value = thePlayerStatistic.StatisticName;
            // The SDK version number is narrowed to int for the FsmInt. A version above
            // Int32.MaxValue throws OverflowException after statisticName is already written.
            version.Value = System.Convert.ToInt32(thePlayerStatistic.Version);
            // Times are stored as ToString text, so their format follows the device's current
            // culture. A nullable time with no value would become an empty string.
            scheduledActivationTime.Value = thePlayerStatistic.ScheduledActivationTime.ToString();
            activationTime.Value = thePlayerStatistic.ActivationTime.ToString();
            scheduledDeactivationTime.Value = thePlayerStatistic.ScheduledDeactivationTime.ToString();
            deactivationTime.Value = thePlayerStatistic.DeactivationTime.ToString();
            // Archive status is stored as the text ToString gives for it.
            archiveStatus.Value = thePlayerStatistic.ArchiveStatus.ToString();
            archiveDownloadURL.Value = thePlayerStatistic.ArchiveDownloadUrl;

            // Finish ends the action at once; nothing here waits on a request.
            Finish();
        }
    }
}
