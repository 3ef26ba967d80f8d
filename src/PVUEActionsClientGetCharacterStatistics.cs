/*
 * PlayMaker action that reads one character's statistics from PlayFab and stores them as two
 * parallel arrays: statistic names in CharacterStatistics_Keys and integer values in
 * CharacterStatistics_Value. Only the character ID is sent. Success copies both sides of the
 * reply's dictionary and calls Finish; failure records the error text and fires errorEvent.
 */
using System.Collections.Generic;

using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;

using PlayFab;
using PlayFab.ClientModels;

using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Client")]
    [Tooltip("Retrieves the title-specific custom data for the user which is readable and writable by the client.")]
    public class PVUEActionsClientGetCharacterStatistics : FsmStateAction
    {
        [ActionSection("Request Properties")]
        [Tooltip("Unique PlayFab assigned ID for a specific character owned by a user.")]
        public FsmString characterID;

        [ActionSection("Response Properties")]

        [ArrayEditor(VariableType.String), Tooltip("User specific data for this title. Key of Key-Value Pair (Read Only)")]
        public FsmArray CharacterStatistics_Keys;
        
        [ArrayEditor(VariableType.Int), Tooltip("User specific data for this title. Value of Key-Value Pair. Data stored for the specified user data key. (Read Only)")]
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
            var request = new GetCharacterStatisticsRequest();
            request.CharacterId = characterID.Value;

            PlayFabClientAPI.GetCharacterStatistics(request, result =>
            {
                // Keys and Values of one Dictionary enumerate in the same order, so name i matches
                // value i in the two arrays.
                List<string> keys = new List<string>(result.CharacterStatistics.Keys);
                CharacterStatistics_Keys.Values = keys.ToArray();

                List<int> values = new List<int>(result.CharacterStatistics.Values);
                // FsmArray holds its values as objects, so a fresh object array of the same length
                // is made and each int is boxed into it; no statistics gives two empty arrays.
                CharacterStatistics_Value.Values = new object[values.Count];

                for (int i = 0; i < values.Count; i++)
                {
                    CharacterStatistics_Value.Values[i] = values[i];
                }

                if (log)
                {
                    Debug.Log("PVUELog - Getting Character Statistics was successful (Client)!");
                }
                Finish();
            }, errorCall =>
            {
                // Logged even when log is off; Finish is not called, leaving errorEvent to move
                // the state.
                Debug.Log("PVUELog - There was an error Getting Character Statistics (Client)! The error is: '" + errorCall.Error + "'!");
                error.Value = errorCall.Error.ToString();
                Fsm.Event(errorEvent);
            }
            );
        }
    }
}
