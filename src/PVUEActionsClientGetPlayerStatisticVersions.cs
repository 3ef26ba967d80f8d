/*
 * Fetches the version history of one named statistic from PlayFab for the signed-in player. Each
 * returned version is wrapped in a fresh PlayerStatisticVersion scriptable object and stored in
 * statisticVersions, after which the action finishes. An error instead fills error and fires
 * errorEvent.
 */
using System;
using HutongGames.PlayMaker;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
		[ActionCategory ("P-VUE (PlayFab Visual Unity Extensions) - Client")]
    [Tooltip("Retrieves the information on the available versions of the specified statistic.")]
    public class PVUEActionsClientGetPlayerStatisticVersions : FsmStateAction
    {
        /// <summary>
        /// statisticName carries no RequiredField attribute, so the editor does not insist on a
        /// value here.
        /// </summary>
        [ActionSection("Request Properties")]
        [Tooltip("Unique name of the statistic.")]
        public FsmString statisticName;
        [ActionSection("Response Properties")]
        [ArrayEditor(typeof(WeltaLin.ClientModels.PlayerStatisticVersion))]
        [Tooltip("Version change history of the statistic. (Read Only)")]
        public FsmArray statisticVersions;
        [ActionSection("Miscellaneous Properties")]
        [Tooltip("Gets the error string fired.")]
        public FsmString error;
        [Tooltip("Turn on the provide the debug info.")]
        public bool log;
        [Tooltip("Fire this event when a Login error is received.")]
        public FsmEvent errorEvent;

        public override void OnEnter()
        {
            // Make callback to PlayFab API
            PlayFabClientAPI.GetPlayerStatisticVersions(new GetPlayerStatisticVersionsRequest()
            { //fill in info here.
                StatisticName = statisticName.Value
            },
            result =>
            { //RESPONSE
                // The wrapper array is sized from the response list, so each call replaces the
                // previous contents rather than adding to them.
                WeltaLin.ClientModels.PlayerStatisticVersion[] tempResult = new WeltaLin.ClientModels.PlayerStatisticVersion[result.StatisticVersions.Count];
                for (int i = 0; i < result.StatisticVersions.Count; i++)
                {
                    tempResult[i] = ScriptableObject.CreateInstance<WeltaLin.ClientModels.PlayerStatisticVersion>();
                    tempResult[i].playerStatisticVersion = result.StatisticVersions[i];
                }
                // Earlier wrappers held by this variable stop being referenced once Values is
                // reassigned.
                statisticVersions.Values = tempResult; //change which one holds the data.

                if (log)
                {
                    Debug.Log("PVUELog - Getting Player Statistics Versions was successful (Client)!");
                }

                //finish the action
                Finish();
            },
            errorCall =>
            { //ERROR
                Debug.Log("PVUELog - There was an error Getting Player Statistics Versions (Client)! The error is: '" + errorCall.Error + "'!"); //log to debug.
                error.Value = errorCall.Error.ToString(); //set error message.
                // Finish is not called on this path, so the state waits on whatever errorEvent
                // transitions to.
                Fsm.Event(errorEvent); //call error event
            });
        }
    }
}
