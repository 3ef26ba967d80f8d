/*
 * Sends statistic updates for the signed-in player to PlayFab. OnEnter unwraps each
 * StatisticUpdate scriptable object in the statistics array into the PlayFab StatisticUpdate it
 * holds and sends them as one list. On success the action only logs and finishes, since no
 * response data is copied out. On failure the error is stored and errorEvent is fired.
 */
using System.Collections.Generic;
using HutongGames.PlayMaker;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
		[ActionCategory ("P-VUE (PlayFab Visual Unity Extensions) - Client")]
    [Tooltip("Updates the values of the specified title-specific statistics for the user. By default, clients are not permitted to update statistics. Developers may override this setting in the Playfab Game Manager > Settings > API Features.")]
    public class PVUEActionsClientUpdatePlayerStatistics : FsmStateAction
    {
        /// <summary>
        /// RequiredField only makes the editor demand a variable; an empty array still sends an
        /// empty update list.
        /// </summary>
        [ActionSection("Request Properties")]
        [RequiredField]
        [UIHint(UIHint.FsmArray)]
        [ArrayEditor(typeof(WeltaLin.ClientModels.StatisticUpdate))]
        [Tooltip("Statistics to be updated with the provided values.")]
        public FsmArray statistics;
        [ActionSection("Miscellaneous Properties")]
        [Tooltip("Gets the error string fired.")]
        public FsmString error;
        [Tooltip("Turn on the provide the debug info.")]
        public bool log;
        [Tooltip("Fire this event when a Login error is received.")]
        public FsmEvent errorEvent;

        /// <summary>
        /// statistics must hold wrapper StatisticUpdate objects; each element is read as one.
        /// </summary>
        public override void OnEnter()
        {
            // Make callback to PlayFab API
            WeltaLin.ClientModels.StatisticUpdate[] statisticWrappers = System.Array.ConvertAll(statistics.Values, statistic => statistic as WeltaLin.ClientModels.StatisticUpdate);
            // An element that is not a wrapper becomes null through the 'as' cast above, and
            // reading statisticUpdate then throws NullReferenceException before any request is
            // sent.
            PlayFab.ClientModels.StatisticUpdate[] requestStatistics = new PlayFab.ClientModels.StatisticUpdate[statisticWrappers.Length];
            for (int i = 0; i < requestStatistics.Length; i++)
            {
                // The request refers to the wrappers' own PlayFab instances.
                requestStatistics[i] = statisticWrappers[i].statisticUpdate;
            }
            //create new statistic update list.
            PlayFabClientAPI.UpdatePlayerStatistics(new UpdatePlayerStatisticsRequest()
            {
                Statistics = new List<StatisticUpdate>(requestStatistics),
            },
            result =>
            { //RESPONSE
                // The response carries nothing used here, so success is signalled only by Finish.
                if (log)
                {
                    Debug.Log("PVUELog - Updating Player Statistics was successful (Client)!");
                }

                //finish the action
                Finish();
            },
            errorCall =>
            { //ERROR
                Debug.Log("PVUELog - There was an error Updating Player Statistics (Client)! The error is: '" + errorCall.Error + "'!"); //log to debug.
                error.Value = errorCall.Error.ToString(); //set error message.
                // Finish is not called here, so a transition on errorEvent is needed to leave the
                // state.
                Fsm.Event(errorEvent); //call error event
            });
        }
    }
}
