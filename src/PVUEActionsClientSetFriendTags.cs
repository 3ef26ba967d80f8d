/*
 * Replaces the tag list on one friend of the local player. OnEnter first copies the FsmArray into
 * a List<string>, then sends it together with friendPlayfabID. Success finishes the action, and
 * failure stores the error code name and sends errorEvent.
 */
namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Client")]
	[Tooltip("Updates the tag list for a specified user in the friend list of the local user.")]
	public class PVUEActionsClientSetFriendTags : FsmStateAction
	{
		[ActionSection("Request Properties")]
		[Tooltip("PlayFab identifier of the friend account to which the tag(s) should be applied.")]
		public FsmString friendPlayfabID;
		[Tooltip("Array of tags to set on the friend account.")]
		[ArrayEditor(VariableType.String)]
		public FsmArray tags;

		[ActionSection("Miscellaneous Properties")]
		[Tooltip("Gets the error string fired.")]
		public FsmString error;
		[Tooltip("Turn on the provide the debug info.")]
		public bool log;
		[Tooltip("Fire this event when a Login error is received.")]
		public FsmEvent errorEvent;

		/// <summary>
		/// The copy is built before the call because the request takes a List&lt;string&gt; while
		/// the FsmArray holds plain objects. Through as, any element that is not a string is added
		/// as null, and an empty array sends an empty list.
		/// </summary>
		public override void OnEnter()
		{
			// Create a list
			System.Collections.Generic.List<string> tagArray = new System.Collections.Generic.List<string>();
			// Get tags into correct format
			for (int i = 0; i < tags.Values.Length; i++)
				tagArray.Add(tags.Values[i] as string);
			// Trying to do this from https://api.playfab.com/documentation/Client/method/SetFriendTags, needs no API Settings.
			PlayFab.PlayFabClientAPI.SetFriendTags(new PlayFab.ClientModels.SetFriendTagsRequest
			{
				FriendPlayFabId = friendPlayfabID.Value,
				Tags = tagArray
			}, result =>
			{
				if (log)
					UnityEngine.Debug.Log($"PVUELog - Setting Friend Tags was successful (Client)!");
				Finish(); // Close the action
			}, error =>
			{
				UnityEngine.Debug.Log($"PVUELog - There was an error Setting Friend Tags (Client)! The error is: '{error.Error}'!");
				this.error.Value = error.Error.ToString();
				Fsm.Event(errorEvent);
			});
		}
	}
}
