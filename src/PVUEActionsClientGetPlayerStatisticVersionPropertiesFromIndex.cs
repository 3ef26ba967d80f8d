/*
 * Unpacks one player statistic version, chosen by index from an array of wrappers, into separate
 * PlayMaker variables, and also hands the chosen wrapper itself to an object variable. OnEnter
 * keeps a reference to the wrapper and reads the SDK record inside it. It writes each field as
 * text or int, stores the wrapper last and calls Finish in the same frame.
 */
using UnityEngine;
using PlayFab;
using HutongGames.PlayMaker.Actions;
using WeltaLin.ClientModels;

namespace HutongGames.PlayMaker.Actions
{
    /// <summary>
    /// Reads the element at index into separate variables, as GetPlayerStatisticVersionProperties
    /// does, and also stores the chosen wrapper.
    /// </summary>
    [ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Connected API")]
    [Tooltip("Retrieves the Player Statistic Version using the given index.")]
    public class PVUEActionsClientGetPlayerStatisticVersionPropertiesFromIndex : FsmStateAction
    {
        /// <summary>
        /// Elements must be PlayerStatisticVersion wrappers; an element of another type becomes
        /// null through the as cast.
        /// </summary>
        [ActionSection("Request Properties")]
        [UIHint(UIHint.Variable)]
        [ArrayEditor(typeof(PlayerStatisticVersion))]
        [Tooltip("Array of Player Statistic Versions.")]
        public FsmArray playerStatistics;
        /// <summary>
        /// Zero-based index. A negative value, or one not below the array length, throws before any
        /// variable is written.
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

        /// <summary>
        /// Receives the wrapper object taken from the array, rather than a newly created one.
        /// </summary>
        [UIHint(UIHint.Variable)]
        [ObjectType(typeof(PlayerStatisticVersion))]
        [Tooltip("Store the current Item Instance Info.")]
        public FsmObject storeStatistics;

        [ActionSection("Miscellaneous Properties")]
        [Tooltip("Gets the error string fired.")]
        public FsmString error;
        [Tooltip("Turn on the provide the debug info.")]
        public bool log;
        [Tooltip("Fire this event when a Login error is received.")]
        public FsmEvent errorEvent;

        public override void OnEnter()
        {
            // A null or wrong-type element leaves thePlayerStatisticVersion null, and the next
            // line throws before any output is set.
            PlayerStatisticVersion thePlayerStatisticVersion = playerStatistics.Values[index.Value] as PlayerStatisticVersion;
            PlayFab.ClientModels.PlayerStatisticVersion thePlayerStatistic = thePlayerStatisticVersion.playerStatisticVersion;

            statisticName.Value = thePlayerStatistic.StatisticName;
            // Narrowed to int for the FsmInt. A version above Int32.MaxValue throws
            // OverflowException, leaving only statisticName updated.
            version.Value = System.Convert.ToInt32(thePlayerStatistic.Version);
            // Timestamps and archive status are stored as ToString text; timestamps follow the
            // device's current culture format.
            scheduledActivationTime.Value = thePlayerStatistic.ScheduledActivationTime.ToString();
            activationTime.Value = thePlayerStatistic.ActivationTime.ToString();
            scheduledDeactivationTime.Value = thePlayerStatistic.ScheduledDeactivationTime.ToString();
            deactivationTime.Value = thePlayerStatistic.DeactivationTime.ToString();
            archiveStatus.Value = thePlayerStatistic.ArchiveStatus.ToString();
            archiveDownloadURL.Value = thePlayerStatistic.ArchiveDownloadUrl;
            // Stored after every field, so if an earlier line throws, storeStatistics keeps its
            // previous value.
            storeStatistics.Value = thePlayerStatisticVersion;

            Finish();
        }
    }
}
