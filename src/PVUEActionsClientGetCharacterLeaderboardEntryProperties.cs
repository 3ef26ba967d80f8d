/*
 * Copies the seven fields of one character leaderboard entry, held in a PlayMaker object variable,
 * into matching string and int variables, then calls Finish; no request is sent.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using PlayFab;
using PlayFab.ClientModels;
using WeltaLin.ClientModels;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Connected API")]
    [Tooltip("Retrieves the a character leaderboard entry.")]
    public class PVUEActionsClientGetCharacterLeaderboardEntryProperties : FsmStateAction
    {
        /// <summary>
        /// Must hold the wrapper whose characterLeaderboardEntry field carries the PlayFab entry;
        /// OnEnter casts it, so another object type throws InvalidCastException and an empty
        /// variable throws NullReferenceException.
        /// </summary>
        [ActionSection("Request Properties")]
        [RequiredField]
        [UIHint(UIHint.Variable)]
        [Tooltip("The leaderboard entry.")]
        [ObjectType(typeof(WeltaLin.ClientModels.CharacterLeaderboardEntry))]
        public FsmObject leaderboard;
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
        [ActionSection("Miscellaneous Properties")]
        [Tooltip("Gets the error string fired.")]
        public FsmString error;
        [Tooltip("Turn on the provide the debug info.")]
        public bool log;
        [Tooltip("Fire this event when a Login error is received.")]
        public FsmEvent errorEvent;
        
		public override void OnEnter()
        {
			// Unwraps the PlayFab entry once, so each field below is read from the same object.
			PlayFab.ClientModels.CharacterLeaderboardEntry valueLeaderboard = ((WeltaLin.ClientModels.CharacterLeaderboardEntry)leaderboard.Value).characterLeaderboardEntry;
			playfabID.Value = valueLeaderboard.PlayFabId;
			characterID.Value = valueLeaderboard.CharacterId;
			characterName.Value = valueLeaderboard.CharacterName;
			displayName.Value = valueLeaderboard.DisplayName;
			characterType.Value = valueLeaderboard.CharacterType;
			// StatValue and Position go straight into FsmInt.Value with no conversion, unlike the
			// uint currency amounts in the cart item actions.
			statValue.Value = valueLeaderboard.StatValue;
			position.Value = valueLeaderboard.Position;
            Finish();
        }
    }
}
