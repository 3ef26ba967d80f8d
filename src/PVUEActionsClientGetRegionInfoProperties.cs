/*
 * Copies the fields of one region record, held in a wrapper object variable, into separate
 * PlayMaker variables when the state is entered. OnEnter unwraps the SDK record and writes its
 * region, name, availability flag and ping address. It then calls Finish in the same frame.
 */
using UnityEngine;
using PlayFab;
using HutongGames.PlayMaker.Actions;
using WeltaLin.ClientModels;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Connected API")]
    [Tooltip("Retrieves the Region Info for regions.")]
    public class PVUEActionsClientGetRegionInfoProperties : FsmStateAction
    {
        /// <summary>
        /// Read only on state entry. Changing it later has no effect until the state is entered
        /// again.
        /// </summary>
        [ActionSection("Request Properties")]
        [RequiredField]
        [UIHint(UIHint.Variable)]
        [ObjectType(typeof(RegionInfo))]
        [Tooltip("The region found.")]
        public FsmObject regionFound;

        /// <summary>
        /// The ObjectType ties this FsmEnum to the SDK Region enum, so the assigned Region value
        /// appears as that enum in the editor.
        /// </summary>
        [ActionSection("Response Properties")]
        [ObjectType(typeof(PlayFab.ClientModels.Region))]
        [Tooltip("Region to check for game instances. (Read Only)")]
        public FsmEnum region;
        [Tooltip("Unique lobby identifier for this game server. (Read Only)")]
        public FsmString name;
        [Tooltip("Version of build to match against. (Read Only)")]
        public FsmBool available;
        [Tooltip("Game mode to look for (optional). (Read Only)")]
        public FsmString pingURL;

        [ActionSection("Miscellaneous Properties")]
        [Tooltip("Gets the error string fired.")]
        public FsmString error;
        [Tooltip("Turn on the provide the debug info.")]
        public bool log;
        [Tooltip("Fire this event when a Login error is received.")]
        public FsmEvent errorEvent;

        /// <summary>
        /// The variable must hold the WeltaLin RegionInfo wrapper; a null or a different type
        /// throws when .regionInfo is read.
        /// </summary>
        public override void OnEnter()
        {
            PlayFab.ClientModels.RegionInfo theRegionInfo = (regionFound.Value as WeltaLin.ClientModels.RegionInfo).regionInfo;

            region.Value = theRegionInfo.Region;
            name.Value = theRegionInfo.Name;
            available.Value = theRegionInfo.Available;
            pingURL.Value = theRegionInfo.PingUrl;

            // Finish ends the action right away; it does not wait for anything.
            Finish();
        }
    }
}
