/*
 * Connects a PlayMaker state to PlayFab's client AddFriend call. When the state is entered,
 * OnEnter packs all four friend identifiers into one request, and the SDK answers through one of
 * two callbacks. On success, the server's Created flag is copied into created and the action
 * finishes. On failure, the error code name is stored in error and errorEvent is sent, without
 * Finish being called.
 */
namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Client")]
	[Tooltip("Adds the PlayFab user, based upon a match against a supplied unique identifier, to the friend list of the local user. At least one of FriendPlayFabId,FriendUsername,FriendEmail, or FriendTitleDisplayName should be initialized.")]
	public class PVUEActionsClientAddFriend : FsmStateAction
	{
		[ActionSection("Request Properties")]
		[Tooltip("PlayFab identifier of the user to attempt to add to the local user's friend list.")]
		public FsmString friendPlayfabID;
		[Tooltip("PlayFab username of the user to attempt to add to the local user's friend list.")]
		public FsmString friendUserName;
		[Tooltip("Email address of the user to attempt to add to the local user's friend list.")]
		public FsmString friendEmail;
		[Tooltip("Title-specific display name of the user to attempt to add to the local user's friend list.")]
		public FsmString friendTitleDisplayName;

		[ActionSection("Response Properties")]
		[Tooltip("True if the friend request was processed successfully. (Read Only)")]
		public FsmBool created;

		[ActionSection("Miscellaneous Properties")]
		[Tooltip("Gets the error string fired.")]
		public FsmString error;
		[Tooltip("Turn on the provide the debug info.")]
		public bool log;
		[Tooltip("Fire this event when a Login error is received.")]
		public FsmEvent errorEvent;

		/// <summary>
		/// Every field is read only at this moment, so changes made to the bound variables after
		/// the state is entered do not reach the request.
		/// </summary>
		public override void OnEnter()
		{
			// Trying to do this from https://api.playfab.com/documentation/Client/method/AddFriend, needs no API Settings.
			PlayFab.PlayFabClientAPI.AddFriend(new PlayFab.ClientModels.AddFriendRequest
			{
				FriendPlayFabId = friendPlayfabID.Value,
				FriendUsername = friendUserName.Value,
				FriendEmail = friendEmail.Value,
				FriendTitleDisplayName = friendTitleDisplayName.Value
			}, result =>
			{
				// This is set before Finish so that anything reacting to the action finishing
				// already sees the result.
				created.Value = result.Created;
				if (log)
					UnityEngine.Debug.Log($"PVUELog - Adding Friend was successful (Client)!");
				Finish(); // Close the action
			}, error =>
			{
				// Unlike the success message, this log ignores the log flag, so every failure is
				// printed.
				UnityEngine.Debug.Log($"PVUELog - There was an error Adding Friend (Client)! The error is: '{error.Error}'!");
				this.error.Value = error.Error.ToString();
				Fsm.Event(errorEvent);
			});
		}
	}
}
