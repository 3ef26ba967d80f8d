/*
 * PlayMaker action that fetches one page of the character leaderboard for a statistic from PlayFab
 * and stores the entries in leaderBoard. Request fields are copied straight from the editor
 * variables with no checks or defaults, then the call is sent and OnEnter returns. Success wraps
 * each entry in its own ScriptableObject, fills the array and calls Finish. Failure stores the
 * error text and fires errorEvent.
 */
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;

using PlayFab;
using PlayFab.ClientModels;

using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Client")]
    [Tooltip("Retrieves a list of ranked characters for the given statistic, starting from the indicated point in the leaderboard.")]
    public class PVUEActionsClientGetCharacterLeaderboard : FsmStateAction
    {
        [ActionSection("Request Properties")]

        [RequiredField]
        [Tooltip("Unique identifier for the title-specific statistic for the leaderboard.")]
        public FsmString statisticName;

        [RequiredField]
        [Tooltip("First entry in the leaderboard to be retrieved.")]
        public FsmInt startPosition;

        [Tooltip("Maximum number of entries to retrieve. Default 10, maximum 100.")]
        public FsmInt maxResultsCount;

        [Tooltip("Optional character type on which to filter the leaderboard entries.")]
        public FsmString characterType;

        [ActionSection("Response Properties")]
        
        [UIHint(UIHint.Variable), ArrayEditor(typeof(WeltaLin.ClientModels.CharacterLeaderboardEntry)), Tooltip("PlayFab unique identifier of the user for this leaderboard entry. (Read Only)")]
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
            var request = new GetCharacterLeaderboardRequest();
            request.StatisticName = statisticName.Value;
            request.StartPosition = startPosition.Value;
            // Passed as is; this class applies no default or upper bound, and it has no Reset that
            // would give this field a starting value.
            request.MaxResultsCount = maxResultsCount.Value;
            // Optional filter; an empty or unset value goes into the request unchanged.
            request.CharacterType = characterType.Value;

            PlayFabClientAPI.GetCharacterLeaderboard(request, result =>
            {
                // Sized to the reply's count, so an empty leaderboard yields an empty array;
                // entries keep the order the service returned.
                WeltaLin.ClientModels.CharacterLeaderboardEntry[] leaderBoardList = new WeltaLin.ClientModels.CharacterLeaderboardEntry[result.Leaderboard.Count];
                
                for (int i = 0; i < result.Leaderboard.Count; i++)
                {
                    // CreateInstance is required because the wrapper is a ScriptableObject; each
                    // entry gets a separate instance holding the PlayFab entry.
                    leaderBoardList[i] = ScriptableObject.CreateInstance<WeltaLin.ClientModels.CharacterLeaderboardEntry>();
                    leaderBoardList[i].characterLeaderboardEntry = result.Leaderboard[i];
                }

                leaderBoard.Values = leaderBoardList;

                if (log)
                {
                    Debug.Log("PVUELog - Getting Character Leaderboard was successful (Client)!");
                }
                Finish();
            }, errorCall =>
            {
                // Logged regardless of the log flag; Finish is skipped and errorEvent drives the
                // transition.
                Debug.Log("PVUELog - There was an error Getting Character Leaderboard (Client)! The error is: '" + errorCall.Error + "'!");
                error.Value = errorCall.Error.ToString();
                Fsm.Event(errorEvent);
            }
            );
        }
    }
}
