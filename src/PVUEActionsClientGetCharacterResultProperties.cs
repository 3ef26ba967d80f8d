/*
 * Copies the ID, name and type of one character, held in a PlayMaker object variable, into three
 * string variables and calls Finish; no request is sent.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using PlayFab;
using PlayFab.ClientModels;
using WeltaLin.ClientModels;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Connected API")]
    [Tooltip("Retrieves the requested character properties.")]
    public class PVUEActionsClientGetCharacterResultProperties : FsmStateAction
    {
        /// <summary>
        /// Must hold the wrapper whose characterResult field carries the PlayFab character; OnEnter
        /// casts it, so another object type throws InvalidCastException and an empty variable
        /// throws NullReferenceException.
        /// </summary>
        [ActionSection("Request Properties")]
        [UIHint(UIHint.Variable)]
        [Tooltip("The requested character.")]
        [ObjectType(typeof(WeltaLin.ClientModels.CharacterResult))]
        public FsmObject character;
        [Tooltip("The index of the value in the array.")]
        public FsmInt index;
        [ActionSection("Response Properties")]
        [Tooltip("The id for this character on this player. (Read Only)")]
        public FsmString characterID;
        [Tooltip("The name of this character. (Read Only)")]
        public FsmString characterName;
        [Tooltip("The type-string that was given to this character on creation. (Read Only)")]
        public FsmString characterType;
        [ActionSection("Miscellaneous Properties")]
        [Tooltip("Gets the error string fired.")]
        public FsmString error;
        [Tooltip("Turn on the provide the debug info.")]
        public bool log;
        [Tooltip("Fire this event when a Login error is received.")]
        public FsmEvent errorEvent;
        
		public override void OnEnter()
        {
			// Unwraps once, so the three strings below come from the same PlayFab CharacterResult.
			PlayFab.ClientModels.CharacterResult valueCharacter = ((WeltaLin.ClientModels.CharacterResult)character.Value).characterResult;
			characterID.Value = valueCharacter.CharacterId;
			characterName.Value = valueCharacter.CharacterName;
			characterType.Value = valueCharacter.CharacterType;
            // Finish runs straight after the copies, so the action never waits across frames.
            Finish();
        }
    }
}
