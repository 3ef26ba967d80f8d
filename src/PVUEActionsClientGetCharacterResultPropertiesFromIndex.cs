/*
 * Picks one character by index from a PlayMaker array of wrapped characters, copies its ID, name
 * and type into string variables, puts the selected wrapper into storeCharacter as a one-element
 * array and calls Finish. No request is sent, so the action completes inside OnEnter.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using PlayFab;
using PlayFab.ClientModels;
using WeltaLin.ClientModels;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Connected API")]
    [Tooltip("Retrieves the requested list of character properties using the given index.")]
    public class PVUEActionsClientGetCharacterResultPropertiesFromIndex : FsmStateAction
    {
        [ActionSection("Request Properties")]
        [UIHint(UIHint.Variable)]
        [Tooltip("The requested list of characters.")]
        [ArrayEditor(typeof(WeltaLin.ClientModels.CharacterResult))]
        public FsmArray characters;
        /// <summary>
        /// Zero-based; it must lie in 0 to characters.Length - 1, or the array access throws
        /// IndexOutOfRangeException.
        /// </summary>
        [Tooltip("The index of the value in the array.")]
        public FsmInt index;
        [ActionSection("Response Properties")]
        [Tooltip("The id for this character on this player. (Read Only)")]
        public FsmString characterID;
        [Tooltip("The name of this character. (Read Only)")]
        public FsmString characterName;
        [Tooltip("The type-string that was given to this character on creation. (Read Only)")]
        public FsmString characterType;
        [UIHint(UIHint.Variable)]
        [Tooltip("Store the current Item Instance Info.")]
        [ArrayEditor(typeof(WeltaLin.ClientModels.CharacterResult))]
        public FsmArray storeCharacter;
        [ActionSection("Miscellaneous Properties")]
        [Tooltip("Gets the error string fired.")]
        public FsmString error;
        [Tooltip("Turn on the provide the debug info.")]
        public bool log;
        [Tooltip("Fire this event when a Login error is received.")]
        public FsmEvent errorEvent;
        
		public override void OnEnter()
        {
			// A non-wrapper element at the chosen index throws InvalidCastException.
			WeltaLin.ClientModels.CharacterResult valueCharacter = (WeltaLin.ClientModels.CharacterResult)characters.Values[index.Value];
			PlayFab.ClientModels.CharacterResult valueCharacters = valueCharacter.characterResult;
			characterID.Value = valueCharacters.CharacterId;
			characterName.Value = valueCharacters.CharacterName;
			characterType.Value = valueCharacters.CharacterType;
			// storeCharacter is replaced with a fresh one-element array on each entry, so earlier
			// contents are dropped and the selected wrapper is always at index 0.
			storeCharacter.Values = new object[1];
			storeCharacter.Values[0] = valueCharacter;
            Finish();
        }
    }
}
