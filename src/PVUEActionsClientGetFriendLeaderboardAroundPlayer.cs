/*
 * Fetches friend leaderboard entries around one player for a statistic and hands them to PlayMaker
 * as an array of wrapper objects. OnEnter builds the request from the inspector fields, with
 * playfabID as the centre. The success callback turns every entry into a new
 * PlayerLeaderboardEntry ScriptableObject, stores the array in leaderBoard and finishes. On
 * failure, error gets the code name and errorEvent is sent, and the action is left unfinished.
 */
namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Client")]
	[Tooltip("Retrieves a list of ranked friends of the current player for the given statistic, centered on the requested PlayFab user. If PlayFabId is empty or null will return currently logged in user.")]
	public class PVUEActionsClientGetFriendLeaderboardAroundPlayer : FsmStateAction
	{
		[ActionSection("Request Properties")]
		[RequiredField]
		[Tooltip("Statistic used to rank friends for this leaderboard.")]
		public FsmString statisticName;
		[Tooltip("PlayFab unique identifier of the user to center the leaderboard around. If null will center on the logged in user.")]
		public FsmString playfabID;
		[Tooltip("Maximum number of entries to retrieve. Default 10, maximum 100.")]
		public FsmInt maxResultsCount;
		[Tooltip("Indicates whether Steam service friends should be included in the response. Default is true.")]
		public bool includeSteamFriends = true;
		[Tooltip("Indicates whether Facebook friends should be included in the response. Default is true.")]
		public bool includeFacebookFriends = true;

		[ActionSection("Response Properties")]
		[UIHint(UIHint.Variable)]
		[Tooltip("Ordered list of leaderboard entries. (Read Only)")]
		[ArrayEditor(typeof(WeltaLin.ClientModels.PlayerLeaderboardEntry))]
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
			// No start position is sent; the entries returned are picked around playfabID rather
			// than from a fixed rank.
			PlayFab.PlayFabClientAPI.GetFriendLeaderboardAroundPlayer(new PlayFab.ClientModels.GetFriendLeaderboardAroundPlayerRequest
			{
				StatisticName = statisticName.Value,
				MaxResultsCount = maxResultsCount.Value,
				PlayFabId = playfabID.Value,
				IncludeSteamFriends = includeSteamFriends,
				IncludeFacebookFriends = includeFacebookFriends
			}, result =>
			{
				// Check how many are need to be loaded
				var leaderboardEntries = new WeltaLin.ClientModels.PlayerLeaderboardEntry[result.Leaderboard.Count];
				// One ScriptableObject per entry is needed because the FsmArray is typed to the
				// wrapper class, not to the SDK model; five entries give five new instances, in
				// reply order.
				for (int i = 0; i < result.Leaderboard.Count; i++)
				{
					leaderboardEntries[i] = UnityEngine.ScriptableObject.CreateInstance<WeltaLin.ClientModels.PlayerLeaderboardEntry>();
					leaderboardEntries[i].playerLeaderboardEntry = result.Leaderboard[i];
				}
				// Assigning Values swaps in the new array as a whole, so a reply with no entries
				// leaves leaderBoard empty instead of holding old data.
				leaderBoard.Values = leaderboardEntries;

				if (log)
					UnityEngine.Debug.Log($"PVUELog - Getting Leaderboard Around Player was successful (Client)!");
				Finish(); // Close the action
			}, error =>
			{
				// This is printed whether or not log is on.
				UnityEngine.Debug.Log($"PVUELog - There was an error Getting Leaderboard Around Player (Client)! The error is: '{error.Error}'!");
				this.error.Value = error.Error.ToString();
				Fsm.Event(errorEvent);
			});
		}
	}
}
