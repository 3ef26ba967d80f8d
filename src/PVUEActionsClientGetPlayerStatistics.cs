using System;
using System.Collections.Generic;
using HutongGames.PlayMaker;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
		/// <summary>
		/// PlayMaker action that reads the local player's statistics, either by name or by name and
		/// version, and stores them as wrapper objects.
		/// </summary>
		[ActionCategory ("P-VUE (PlayFab Visual Unity Extensions) - Client")]
    [Tooltip("Retrieves the indicated statistics (current version and values for all statistics, if none are specified), for the local player.")]
    public class PVUEActionsClientGetPlayerStatistics : FsmStateAction
    {
        [ActionSection("Request Properties")]
        [ArrayEditor(VariableType.String)]
        [Tooltip("Statistics to return (current version will be returned for each).")]
        public FsmArray statisticNames;
        [UIHint(UIHint.FsmArray)]
        [ArrayEditor(typeof(WeltaLin.ClientModels.StatisticNameVersion))]
        [Tooltip("Statistics to return, if StatisticNames is not set (only statistics which have a version matching that provided will be returned).")]
        public FsmArray statisticNameVersions;
        [ActionSection("Response Properties")]
        [UIHint(UIHint.FsmArray)]
        [ArrayEditor(typeof(WeltaLin.ClientModels.StatisticValue))]
        [Tooltip("User statistics for the requested user. (Read Only)")]
        public FsmArray statistics;
        [ActionSection("Miscellaneous Properties")]
        [Tooltip("Gets the error string fired.")]
        public FsmString error;
        [Tooltip("Turn on the provide the debug info.")]
        public bool log;
        [Tooltip("Fire this event when a Login error is received.")]
        public FsmEvent errorEvent;

        /// <summary>
        /// Names take priority: the version list is used only when statisticNames is empty and
        /// statisticNameVersions exists. If both are empty, an empty name list is sent.
        /// </summary>
        public override void OnEnter()
        { WeltaLin.ClientModels.StatisticNameVersion[] tempStatisticNameVersions;
            // Make callback to PlayFab API
            if (statisticNames.Values.Length == 0 &&
                statisticNameVersions != null) //if no statistic names but statistic name versions...
            {
                //create a temp StatisticNameVersion[] var.
                tempStatisticNameVersions = Array.ConvertAll(statisticNameVersions.Values, nameVersion => nameVersion as WeltaLin.ClientModels.StatisticNameVersion);
                //create another temp StatisticNameVersion[] var.
                PlayFab.ClientModels.StatisticNameVersion[] requestNameVersions = new PlayFab.ClientModels.StatisticNameVersion[tempStatisticNameVersions.Length];
                // Each wrapper's PlayFab object is copied into the request array.
                for (int i = 0; i < requestNameVersions.Length; i++)
                {
                    requestNameVersions[i] = tempStatisticNameVersions[i].statisticNameVersion;
                }
                //create new statistic update list. 
                PlayFabClientAPI.GetPlayerStatistics(new GetPlayerStatisticsRequest()
                {
                    //fill in statistic version nameversions.
                    StatisticNameVersions = new List<StatisticNameVersion>(requestNameVersions),
                },
                result =>
                { //RESPONSE
                    // Both branches build the result the same way, so a change to one response
                    // handler should be repeated in the other.
                    WeltaLin.ClientModels.StatisticValue[] tempResult = new WeltaLin.ClientModels.StatisticValue[result.Statistics.Count];
                    for (int i = 0; i < result.Statistics.Count; i++)
                    {
                        tempResult[i] = ScriptableObject.CreateInstance<WeltaLin.ClientModels.StatisticValue>();
                        tempResult[i].statisticValue = result.Statistics[i];
                    }
                    statistics.Values = tempResult; //change which one holds the data.

                    if (log)
                    {
                        Debug.Log("PVUELog - Getting Player Statistics was successful (Client)!");
                    }

                    //finish the action
                    Finish();
                },
                errorCall =>
                { //ERROR
                    Debug.Log("PVUELog - There was an error Getting Player Statistics (Client)! The error is: '" + errorCall.Error + "'!"); //log to debug.
                    error.Value = errorCall.Error.ToString(); //set error message.
                    Fsm.Event(errorEvent); //call error event
                });
            }
            else
            { //otherwise statistic names have priority. (first, default)
                //create new statistic update list. 
                List<string> requestNames = new List<string>(); //create temp list.

                //assign values to temp Statistic update list backing field.
                for (int i = 0; i < statisticNames.Values.Length; i++)
                {
                    // Entries that are not strings become null through the as cast and are sent
                    // that way.
                    requestNames.Add(statisticNames.Values[i] as string);
                }

                PlayFabClientAPI.GetPlayerStatistics(new GetPlayerStatisticsRequest()
                {
                    //fill in statistic update statisticNames request field.
                    StatisticNames = requestNames,
                },
                result =>
                { //RESPONSE
                    WeltaLin.ClientModels.StatisticValue[] tempResult = new WeltaLin.ClientModels.StatisticValue[result.Statistics.Count];
                    for (int i = 0; i < result.Statistics.Count; i++)
                    {
                        tempResult[i] = ScriptableObject.CreateInstance<WeltaLin.ClientModels.StatisticValue>();
                        tempResult[i].statisticValue = result.Statistics[i];
                    }
                    statistics.Values = tempResult; //change which one holds the data.

                    if (log)
                    {
                        Debug.Log("PVUELog - Getting Player Statistics was successful (Client)!");
                    }

                    //finish the action
                    Finish();
                },
                errorCall =>
                { //ERROR
                    // As with every action here, an error fires errorEvent without Finish, leaving
                    // the state waiting on that event.
                    Debug.Log("PVUELog - There was an error Getting Player Statistics (Client)! The error is: '" + errorCall.Error + "'!"); //log to debug.
                    error.Value = errorCall.Error.ToString(); //set error message.
                    Fsm.Event(errorEvent); //call error event
                });
            }
        }
    }
}
