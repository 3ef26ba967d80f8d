/*
 * Picks one region wrapper from an array by index and copies its region, name, availability and
 * ping address into separate PlayMaker variables. It also stores the picked wrapper in an object
 * variable. Everything happens in OnEnter, which calls Finish in the same frame.
 */
using UnityEngine;
using PlayFab;
using HutongGames.PlayMaker.Actions;
using WeltaLin.ClientModels;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Connected API")]
    [Tooltip("Retrieves the Region Info properties using given index.")]
    public class PVUEActionsClientGetRegionInfoPropertiesFromIndex : FsmStateAction
    {
        [ActionSection("Request Properties")]
        [RequiredField]
        [UIHint(UIHint.Variable)]
        [ArrayEditor(typeof(RegionInfo))]
        [Tooltip("Array of regions found.")]
        public FsmArray regions;
        /// <summary>
        /// Zero-based. A negative value, or one not below the array length, throws before any
        /// variable is written.
        /// </summary>
        [Tooltip("The index of the item requested from the Cart Items.")]
        public FsmInt index;

        [ActionSection("Response Properties")]
        [ObjectType(typeof(PlayFab.ClientModels.Region))]
        [Tooltip("Region to check for game instances. (Read Only)")]
        public FsmEnum region;
        [Tooltip("Unique lobby identifier for this game server. (Read Only)")]
        public FsmString name;
        [Tooltip("Version of build to match against.")]
        public FsmBool available;
        [Tooltip("Game mode to look for (optional).")]
        public FsmString pingURL;

        [UIHint(UIHint.Variable)]
        [ObjectType(typeof(RegionInfo))]
        [Tooltip("Store the current Region Info.")]
        public FsmObject storeRegionInfo;

        [ActionSection("Miscellaneous Properties")]
        [Tooltip("Gets the error string fired.")]
        public FsmString error;
        [Tooltip("Turn on the provide the debug info.")]
        public bool log;
        [Tooltip("Fire this event when a Login error is received.")]
        public FsmEvent errorEvent;

        public override void OnEnter()
        {
            // An element that is null or not a RegionInfo wrapper gives null here, and the next
            // line throws.
            RegionInfo theRegion = regions.Values[index.Value] as RegionInfo;

            PlayFab.ClientModels.RegionInfo theRegionInfo = theRegion.regionInfo;

            region.Value = theRegionInfo.Region;
            name.Value = theRegionInfo.Name;
            available.Value = theRegionInfo.Available;
            pingURL.Value = theRegionInfo.PingUrl;
            // The wrapper taken from the array is stored, and only after the other fields have
            // been written.
            storeRegionInfo.Value = theRegion;

            Finish();
        }
    }
}
