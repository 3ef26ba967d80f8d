/*
 * Reads the local player's friend list from PlayFab into a PlayMaker array. Two FsmBool flags
 * choose whether Steam and Facebook friends are included. On success, each returned friend is
 * wrapped in a new FriendInfo ScriptableObject, and the resulting array replaces the contents of
 * friends before the action finishes. On failure, the error code name is stored and errorEvent is
 * sent, without finishing.
 */
namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Client")]
	[Tooltip("Retrieves the current friend list for the local user, constrained to users who have PlayFab accounts. Friends from linked accounts (Facebook, Steam) are also included. You may optionally exclude some linked services' friends.")]
	public class PVUEActionsClientGetFriendsList : FsmStateAction
	{
		[ActionSection("Request Properties")]
		[Tooltip("Indicates whether Steam service friends should be included in the response. Default is true.")]
		public FsmBool includeSteamFriends;
		[Tooltip("Indicates whether Facebook friends should be included in the response. Default is true.")]
		public FsmBool includeFacebookFriends;

		[ActionSection("Response Properties")]
		[Tooltip("Array of friends found. (Read Only)")]
		[ArrayEditor(typeof(WeltaLin.ClientModels.FriendInfo))]
		public FsmArray friends;

		[ActionSection("Miscellaneous Properties")]
		[Tooltip("Gets the error string fired.")]
		public FsmString error;
		[Tooltip("Turn on the provide the debug info.")]
		public bool log;
		[Tooltip("Fire this event when a Login error is received.")]
		public FsmEvent errorEvent;

		/// <summary>
		/// The flags are FsmBool, so unlike the leaderboard actions they can be bound to FSM
		/// variables; their values are read once, here.
		/// </summary>
		public override void OnEnter()
		{
			// Trying to do this from https://api.playfab.com/documentation/Client/method/GetFriendsList, needs no API Settings.
			PlayFab.PlayFabClientAPI.GetFriendsList(new PlayFab.ClientModels.GetFriendsListRequest
			{
				IncludeSteamFriends = includeSteamFriends.Value,
				IncludeFacebookFriends = includeFacebookFriends.Value
			}, result =>
			{
				// Check how many are need to be loaded
				var friendInfos = new WeltaLin.ClientModels.FriendInfo[result.Friends.Count];
				// Count sets both the array size and the loop bound, so 4 friends fill indexes 0
				// to 3 with one wrapper each, and no friends gives an empty array.
				for (int i = 0; i < result.Friends.Count; i++)
				{
					friendInfos[i] = UnityEngine.ScriptableObject.CreateInstance<WeltaLin.ClientModels.FriendInfo>();
					friendInfos[i].friendInfo = result.Friends[i];
				}
				friends.Values = friendInfos;
				if (log)
					UnityEngine.Debug.Log($"PVUELog - Getting Friends List was successful (Client)!");
				Finish(); // Close the action
			}, error =>
			{
				UnityEngine.Debug.Log($"PVUELog - There was an error Getting Friends List (Client)! The error is: '{error.Error}'!");
				this.error.Value = error.Error.ToString();
				Fsm.Event(errorEvent);
			});
		}
	}
}
