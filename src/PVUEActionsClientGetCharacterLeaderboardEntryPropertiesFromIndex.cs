/*
 * Picks one character leaderboard entry by index from a PlayMaker array of wrapped entries, copies
 * its seven fields into string and int variables, stores the selected wrapper in storeLeaderboard
 * and calls Finish. Only the element at index is cast and read. No request is sent, so the action
 * completes inside OnEnter.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using PlayFab;
using PlayFab.ClientModels;
using WeltaLin.ClientModels;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Connected API")]
    [Tooltip("Retrieves the Character Leaderboard Entry properties using given index.")]
    public class PVUEActionsClientGetCharacterLeaderboardEntryPropertiesFromIndex : FsmStateAction
    {
        /// <summary>
        /// Each element should be the wrapper type whose characterLeaderboardEntry field carries
        /// the PlayFab entry; a different type at the chosen index throws InvalidCastException.
        /// </summary>
        [ActionSection("Request Properties")]
        [RequiredField]
        [UIHint(UIHint.Variable)]
        [Tooltip("Ordered list of leaderboard entries.")]
        [ArrayEditor(typeof(WeltaLin.ClientModels.CharacterLeaderboardEntry))]
        public FsmArray leaderboard;
        /// <summary>
        /// Zero-based; it must lie in 0 to leaderboard.Length - 1, or the array access throws
        /// IndexOutOfRangeException.
        /// </summary>
        [Tooltip("The index of the item requested from the Cart Items.")]
        public FsmInt index;
        [ActionSection("Response Properties")]
        [Tooltip("PlayFab unique identifier of the user for this leaderboard entry. (Read Only)")]
        public FsmString playfabID;
        [Tooltip("PlayFab unique identifier of the character that belongs to the user for this leaderboard entry. (Read Only)")]
        public FsmString characterID;
        [Tooltip("Title-specific display name of the character for this leaderboard entry. (Read Only)")]
        public FsmString characterName;
        [Tooltip("Title-specific display name of the user for this leaderboard entry. (Read Only)")]
        public FsmString displayName;
        [Tooltip("Name of the character class for this entry. (Read Only)")]
        public FsmString characterType;
        [Tooltip("Specific value of the user's statistic. (Read Only)")]
        public FsmInt statValue;
        [Tooltip("User's overall position in the leaderboard. (Read Only)")]
        public FsmInt position;
        /// <summary>
        /// Receives the selected wrapper itself rather than the unwrapped PlayFab entry, so it can
        /// feed an action that takes one leaderboard entry object.
        /// </summary>
        [UIHint(UIHint.Variable)]
        [Tooltip("Store the current Cart Item Info.")]
        [ObjectType(typeof(WeltaLin.ClientModels.CharacterLeaderboardEntry))]
        public FsmObject storeLeaderboard;
        [ActionSection("Miscellaneous Properties")]
        [Tooltip("Gets the error string fired.")]
        public FsmString error;
        [Tooltip("Turn on the provide the debug info.")]
        public bool log;
        [Tooltip("Fire this event when a Login error is received.")]
        public FsmEvent errorEvent;
        
		public override void OnEnter()
        {
			// The wrapper is kept in its own variable because it, not the inner PlayFab entry, is
			// what storeLeaderboard receives.
			WeltaLin.ClientModels.CharacterLeaderboardEntry valueLeaderboard = (WeltaLin.ClientModels.CharacterLeaderboardEntry)leaderboard.Values[index.Value];
			PlayFab.ClientModels.CharacterLeaderboardEntry valueLeaderboardCharacterLeaderboardEntry = valueLeaderboard.characterLeaderboardEntry;
			playfabID.Value = valueLeaderboardCharacterLeaderboardEntry.PlayFabId;
			characterID.Value = valueLeaderboardCharacterLeaderboardEntry.CharacterId;
			characterName.Value = valueLeaderboardCharacterLeaderboardEntry.CharacterName;
			displayName.Value = valueLeaderboardCharacterLeaderboardEntry.DisplayName;
			characterType.Value = valueLeaderboardCharacterLeaderboardEntry.CharacterType;
			statValue.Value = valueLeaderboardCharacterLeaderboardEntry.StatValue;
			position.Value = valueLeaderboardCharacterLeaderboardEntry.Position;
			// Set last, after every field has been copied, and replaced on each entry with the
			// element at the current index.
			storeLeaderboard.Value = valueLeaderboard;
            Finish();
        }
    }
}
