/*
 * Builds a statistics dictionary from two parallel PlayMaker arrays of names and values and sends
 * it, with a character ID, through PlayFabClientAPI.UpdateCharacterStatistics. OnEnter does not
 * finish the action itself; it stays active until PlayFab answers. The success callback then calls
 * Finish, while the error callback stores the error text and fires errorEvent.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using System.Collections.Generic;
using PlayFab;
using PlayFab.ClientModels;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Client")]
    [Tooltip("Updates the values of the specified title-specific statistics for the specific character. By default, clients are not permitted to update statistics. Developers may override this setting in the Game Manager > Settings > API Features.")]
    public class PVUEActionsClientUpdateCharacterStatistics : FsmStateAction
    {
		[ActionSection("Request Properties")]
        [Tooltip("Unique PlayFab assigned ID for a specific character owned by a user.")]
        public FsmString characterID;
        [Tooltip("Statistics to be updated with the provided values. Key of Key-Value Pair (Read Only)")]
        [ArrayEditor(VariableType.String)]
        public FsmArray CharacterStatistics_Keys;
        [Tooltip("Statistics to be updated with the provided values. Value of Key-Value Pair. Data stored for the specified user data key. (Read Only)")]
        [ArrayEditor(VariableType.Int)]
        public FsmArray CharacterStatistics_Value;
        [ActionSection("Miscellaneous Properties")]
        [Tooltip("Gets the error string fired.")]
        public FsmString error;
		[Tooltip("Turn on the provide the debug info.")]
        public bool log;
        [Tooltip("Fire this event when a Login error is received.")]
        public FsmEvent errorEvent;
        
		public override void OnEnter()
        {
            Dictionary<string, int> characterStatistics = new Dictionary<string, int>();
            if (CharacterStatistics_Keys != null && CharacterStatistics_Value != null)
            {
                // Stops at the shorter array, so 3 names with 2 values send 2 statistics and the
                // third name is dropped.
                for (int i = 0; i < CharacterStatistics_Keys.Length && i < CharacterStatistics_Value.Length; i++)
                {
                    // A non-string or empty name is skipped along with its value, since as yields
                    // null for non-strings.
                    string key = CharacterStatistics_Keys.Values[i] as string;
                    if (!string.IsNullOrEmpty(key))
                    {
                        // The indexer assignment lets a repeated name overwrite: names a, a with
                        // values 5, 9 send a = 9. A value that cannot convert to int throws before
                        // any request is made.
                        characterStatistics[key] = System.Convert.ToInt32(CharacterStatistics_Value.Values[i]);
                    }
                }
            }

            PlayFabClientAPI.UpdateCharacterStatistics(new UpdateCharacterStatisticsRequest
                {
                    CharacterId = this.characterID.Value,
                    CharacterStatistics = characterStatistics
                },
                delegate(UpdateCharacterStatisticsResult result)
                {
                    if(log)
                    {
                        Debug.Log("PVUELog - Updating Character Statistics was successful (Client)!");
                    }
                    Finish();
                }, 
                delegate(PlayFabError errorCall)
                {
                    // Logged whatever the log setting is, unlike the success message.
                    Debug.Log("PVUELog - There was an error Updating Character Statistics (Client)! The error is: '" + errorCall.Error + "'!");
                    // The error text is stored before the event fires, so the state the event
                    // leads to can read it; Finish is not called on this path.
                    error.Value = errorCall.Error.ToString();
                    Fsm.Event(errorEvent);
                });
        }
    }
}
