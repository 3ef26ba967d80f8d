/*
 * Removes one friend, named by PlayFab ID, from the local player's friend list. OnEnter sends only
 * friendPlayfabID. The success callback reads nothing from the result and just finishes, while a
 * failure stores the error code name and sends errorEvent.
 */
namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Client")]
	[Tooltip("Removes the specified friend from the the user's friend list")]
	public class PVUEActionsClientRemoveFriend : FsmStateAction
	{
		[ActionSection("Request Properties")]
		[Tooltip("PlayFab identifier of the friend account which is to be removed.")]
		public FsmString friendPlayfabID;

		[ActionSection("Miscellaneous Properties")]
		[Tooltip("Gets the error string fired.")]
		public FsmString error;
		[Tooltip("Turn on the provide the debug info.")]
		public bool log;
		[Tooltip("Fire this event when a Login error is received.")]
		public FsmEvent errorEvent;

		public override void OnEnter()
		{
			// Trying to do this from https://api.playfab.com/documentation/Client/method/RemoveFriend, needs no API Settings.
			PlayFab.PlayFabClientAPI.RemoveFriend(new PlayFab.ClientModels.RemoveFriendRequest
			{
				FriendPlayFabId = friendPlayfabID.Value
			}, result =>
			{
				// No response fields are copied, so success shows only as the action finishing.
				if (log)
					UnityEngine.Debug.Log($"PVUELog - Removing Friend was successful (Client)!");
				Finish(); // Close the action
			}, error =>
			{
				// This is printed even when log is off.
				UnityEngine.Debug.Log($"PVUELog - There was an error Removing Friend (Client)! The error is: '{error.Error}'!");
				this.error.Value = error.Error.ToString();
				Fsm.Event(errorEvent);
			});
		}
	}
}
