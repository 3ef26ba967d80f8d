/*
 * Fetches a friends-only page of the leaderboard for one statistic and exposes it as a PlayMaker
 * array. OnEnter sends the statistic name, start position, page size and the two linked-service
 * flags. The success callback wraps each returned entry in a fresh PlayerLeaderboardEntry
 * ScriptableObject so the FsmArray, which is typed to that class, can hold it; it then stores the
 * array and finishes. A failure instead stores the error code name and sends errorEvent.
 */
namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Client")]
	[Tooltip("Retrieves a list of ranked friends of the current player for the given statistic, starting from the indicated point in the leaderboard.")]
	public class PVUEActionsClientGetFriendLeaderboard : FsmStateAction
	{
		[ActionSection("Request Properties")]
		[RequiredField]
		[Tooltip("Statistic used to rank friends for this leaderboard.")]
		public FsmString statisticName;
		[RequiredField]
		[Tooltip("Position in the leaderboard to start this listing (defaults to the first entry).")]
		public FsmInt startPosition;
		[Tooltip("Maximum number of entries to retrieve. Default 10, maximum 100.")]
		public FsmInt maxResultsCount;
		/// <summary>
		/// These field initializers mean a newly created action includes both services until they
		/// are changed in the inspector.
		/// </summary>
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
			PlayFab.PlayFabClientAPI.GetFriendLeaderboard(new PlayFab.ClientModels.GetFriendLeaderboardRequest
			{
				StatisticName = statisticName.Value,
				StartPosition = startPosition.Value,
				MaxResultsCount = maxResultsCount.Value,
				IncludeSteamFriends = includeSteamFriends,
				IncludeFacebookFriends = includeFacebookFriends
			}, result =>
			{
				// Check how many are need to be loaded
				var leaderboardEntries = new WeltaLin.ClientModels.PlayerLeaderboardEntry[result.Leaderboard.Count];
				// The wrappers keep the reply's order: a reply of 3 entries fills indexes 0, 1 and
				// 2 in the order received, and an empty reply gives a zero-length array.
				for (int i = 0; i < result.Leaderboard.Count; i++)
				{
					leaderboardEntries[i] = UnityEngine.ScriptableObject.CreateInstance<WeltaLin.ClientModels.PlayerLeaderboardEntry>();
					leaderboardEntries[i].playerLeaderboardEntry = result.Leaderboard[i];
				}
				// The whole array is replaced, so entries from an earlier run are not kept.
				leaderBoard.Values = leaderboardEntries;

				if (log)
					UnityEngine.Debug.Log($"PVUELog - Getting Friend Leaderboard was successful (Client)!");
				Finish(); // Close the action
			}, error =>
			{
				UnityEngine.Debug.Log($"PVUELog - There was an error Getting Friend Leaderboard (Client)! The error is: '{error.Error}'!");
				this.error.Value = error.Error.ToString();
				Fsm.Event(errorEvent);
			});
		}
	}
}
