/*
 * PlayMaker action that asks PlayFab for the characters belonging to the user in playfabID and
 * stores them in the characters array variable. OnEnter builds the request and sends it, then
 * returns at once, so the state stays on this action until one of the two callbacks runs. On
 * success each returned entry is wrapped in its own ScriptableObject so the typed FsmArray can
 * hold it, and Finish ends the action. On failure the error text is stored and errorEvent is sent
 * instead of calling Finish.
 */
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;

using PlayFab;
using PlayFab.ClientModels;

using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Client")]
    [Tooltip("Lists all of the characters that belong to a specific user. CharacterIds are not globally unique; characterId must be evaluated with the parent PlayFabId to guarantee uniqueness.")]
    public class PVUEActionsClientGetAllUserCharacters : FsmStateAction
    {
        [ActionSection("Request Properties")]
        [Tooltip("Unique PlayFab assigned ID of the user on whom the operation will be performed.")]
        public FsmString playfabID;

        [ActionSection("Response Properties")]
        [UIHint(UIHint.Variable), ArrayEditor(typeof(WeltaLin.ClientModels.CharacterResult)), Tooltip("The requested list of characters. (Read Only)")]
        public FsmArray characters;
        
        [ActionSection("Miscellaneous Properties")]
        [Tooltip("Gets the error string fired.")]
        public FsmString error;

        [Tooltip("Turn on the provide the debug info.")]
        public bool log;

        [Tooltip("Fire this event when a Login error is received.")]
        public FsmEvent errorEvent;

        public override void OnEnter()
        {
            var request = new ListUsersCharactersRequest();
            request.PlayFabId = playfabID.Value;

            PlayFabClientAPI.GetAllUsersCharacters(request, result =>
            {
                // The wrapper array is sized to the reply's count, so a user with no characters
                // yields an empty array rather than null, and entries keep the reply's order.
                WeltaLin.ClientModels.CharacterResult[] characterList = new WeltaLin.ClientModels.CharacterResult[result.Characters.Count];

                for (int i = 0; i < result.Characters.Count; i++)
                {
                    // The wrapper type is a ScriptableObject, which must be made through
                    // CreateInstance rather than new; each reply entry gets a separate instance.
                    characterList[i] = ScriptableObject.CreateInstance<WeltaLin.ClientModels.CharacterResult>();
                    characterList[i].characterResult = result.Characters[i];
                }

                characters.Values = characterList;

                if (log)
                {
                    Debug.Log("PVUELog - Getting All User Characters was successful (Client)!");
                }
                Finish();
            }, errorCall =>
            {
                // This message is written whether or not log is set; only the success message
                // depends on that flag.
                Debug.Log("PVUELog - There was an error Getting All User Characters (Client)! The error is: '" + errorCall.Error + "'!");
                error.Value = errorCall.Error.ToString();
                Fsm.Event(errorEvent);
            }
            );
        }
    }
}
