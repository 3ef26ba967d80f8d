/*
 * PlayMaker action that fetches the part of a statistic's character leaderboard centred on one
 * character and stores the entries in leaderBoard. Reset gives maxResultsCount a starting value of
 * 10; OnEnter copies the four inputs into the request and sends it. Success wraps each entry in
 * its own ScriptableObject, fills the array and calls Finish. Failure stores the error text and
 * fires errorEvent.
 */
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;

using PlayFab;
using PlayFab.ClientModels;

using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Client")]
    [Tooltip("Retrieves a list of ranked characters for the given statistic, centered on the requested Character ID.")]
    public class PVUEActionsClientGetLeaderboardAroundCharacter : FsmStateAction
    {
        [ActionSection("Request Properties")]

        [RequiredField]
        [Tooltip("Unique identifier for the title-specific statistic for the leaderboard.")]
        public FsmString statisticName;

        [RequiredField]
        [Tooltip("Unique PlayFab assigned ID for a specific character on which to center the leaderboard.")]
        public FsmString characterID;

        [Tooltip("Optional character type on which to filter the leaderboard entries.")]
        public FsmString characterType;

        [Tooltip("Maximum number of entries to retrieve. Default 10, maximum 100.")]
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

        /// <summary>
        /// PlayMaker calls Reset when the action is added or reset in the editor; only
        /// maxResultsCount is given a value here, 10, through the int-to-FsmInt conversion.
        /// </summary>
        public override void Reset()
        {
            maxResultsCount = 10;
        }

        public override void OnEnter()
        {
            var request = new GetLeaderboardAroundCharacterRequest();
            request.StatisticName = statisticName.Value;
            request.CharacterId = characterID.Value;
            // Optional filter, passed on unchanged when empty or unset.
            request.CharacterType = characterType.Value;
            // Sent as is; whatever the variable holds at entry, not necessarily the 10 set in
            // Reset, is what the service receives.
            request.MaxResultsCount = maxResultsCount.Value;

            PlayFabClientAPI.GetLeaderboardAroundCharacter(request, result =>
            {
                // Sized to the reply's count, so no entries yields an empty array; order is the
                // service's.
                WeltaLin.ClientModels.CharacterLeaderboardEntry[] leaderBoardList = new WeltaLin.ClientModels.CharacterLeaderboardEntry[result.Leaderboard.Count];
                
                for (int i = 0; i < result.Leaderboard.Count; i++)
                {
                    // The ScriptableObject wrapper must come from CreateInstance; each entry gets
                    // its own.
                    leaderBoardList[i] = ScriptableObject.CreateInstance<WeltaLin.ClientModels.CharacterLeaderboardEntry>();
                    leaderBoardList[i].characterLeaderboardEntry = result.Leaderboard[i];
                }

                leaderBoard.Values = leaderBoardList;

                if (log)
                {
                    Debug.Log("PVUELog - Getting Leader Around Character was successful (Client)!");
                }
                Finish();
            }, errorCall =>
            {
                // Logged whatever log says; without Finish, errorEvent is what leaves the state.
                Debug.Log("PVUELog - There was an error Getting Leader Around Character (Client)! The error is: '" + errorCall.Error + "'!");
                error.Value = errorCall.Error.ToString();
                Fsm.Event(errorEvent);
            }
            );
        }
    }
}
