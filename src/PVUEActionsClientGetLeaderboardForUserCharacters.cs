/*
 * PlayMaker action that fetches the current user's characters ranked on one statistic and stores
 * the entries in leaderBoard. The statistic name and entry limit are copied into the request
 * unchanged and the call is sent. Success wraps each entry in its own ScriptableObject, fills the
 * array and calls Finish. Failure stores the error text and fires errorEvent.
 */
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;

using PlayFab;
using PlayFab.ClientModels;

using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Client")]
    [Tooltip("Retrieves a list of all of the user's characters for the given statistic.")]
    public class PVUEActionsClientGetLeaderboardForUserCharacters : FsmStateAction
    {
        [ActionSection("Request Properties")]

        [RequiredField]
        [Tooltip("Unique identifier for the title-specific statistic for the leaderboard.")]
        public FsmString statisticName;

        [RequiredField]
        [Tooltip("Maximum number of entries to retrieve.")]
        public FsmInt maxResultsCount;

        [ActionSection("Response Properties")]
        
        [UIHint(UIHint.Variable), ArrayEditor(typeof(WeltaLin.ClientModels.CharacterLeaderboardEntry)), Tooltip("Ordered list of leaderboard entries. (Read Only)")]
        public FsmArray leaderBoard;

        [ActionSection("Miscellaneous Properties")]
        [Tooltip("Gets the error string fired.")]
        public FsmString error;

        [Tooltip("Turn on the provide the debug info.")]
        public bool log;

        [Tooltip("Fire this event when a Login error is received.")]
        public FsmEvent errorEvent;
        
        public override void OnEnter()
        {
            var request = new GetLeaderboardForUsersCharactersRequest();
            request.StatisticName = statisticName.Value;
            // Marked required and passed as is; this class has no Reset, so it supplies no default
            // and no bound.
            request.MaxResultsCount = maxResultsCount.Value;

            PlayFabClientAPI.GetLeaderboardForUserCharacters(request, result =>
            {
                // Sized to the reply's count, giving an empty array when the user has no ranked
                // characters; entries keep the reply's order.
                WeltaLin.ClientModels.CharacterLeaderboardEntry[] leaderBoardList = new WeltaLin.ClientModels.CharacterLeaderboardEntry[result.Leaderboard.Count];
                
                for (int i = 0; i < result.Leaderboard.Count; i++)
                {
                    // Each entry is held by a separate ScriptableObject made through
                    // CreateInstance, since the FsmArray is typed to that wrapper.
                    leaderBoardList[i] = ScriptableObject.CreateInstance<WeltaLin.ClientModels.CharacterLeaderboardEntry>();
                    leaderBoardList[i].characterLeaderboardEntry = result.Leaderboard[i];
                }

                leaderBoard.Values = leaderBoardList;

                if (log)
                {
                    Debug.Log("PVUELog - Getting Leader For User Characters was successful (Client)!");
                }
                Finish();
            }, errorCall =>
            {
                // Logged even with log off; Finish is skipped, so errorEvent carries the state
                // onward.
                Debug.Log("PVUELog - There was an error Getting Leader For User Characters (Client)! The error is: '" + errorCall.Error + "'!");
                error.Value = errorCall.Error.ToString();
                Fsm.Event(errorEvent);
            }
            );
        }
    }
}
