/*
 * Reads the tags on one player's profile, optionally filtered by namespace, into a PlayMaker
 * string array. OnEnter sends playfabID and nameSpace. On success, the responding player ID goes
 * to thePlayfabID, the tag list is copied into tags and the action finishes. A failure stores the
 * error code name in error and sends errorEvent.
 */
namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Client")]
	[Tooltip("Consume uses of a consumable item. When all uses are consumed, it will be removed from the player's inventory.")]
	public class PVUEActionsClientGetPlayerTags : FsmStateAction
	{
		[ActionSection("Request Properties")]
		[RequiredField]
		[Tooltip("Get all tags with a given Namespace (optional) from a player profile.")]
		public FsmString playfabID;
		[Tooltip("Optional namespace to filter results by.")]
		public FsmString nameSpace;

		[ActionSection("Response Properties")]
		[Tooltip("Unique PlayFab assigned ID of the user on whom the operation will be performed.")]
		public FsmString thePlayfabID;
		[Tooltip("Canonical tags (including namespace and tag's name) for the requested user.")]
		[ArrayEditor(VariableType.String)]
		public FsmArray tags;

		[ActionSection("Miscellaneous Properties")]
		[Tooltip("Gets the error string fired.")]
		public FsmString error;
		[Tooltip("Turn on the provide the debug info.")]
		public bool log;
		[Tooltip("Fire this event when a Login error is received.")]
		public FsmEvent errorEvent;

		public override void OnEnter()
		{
			// nameSpace is sent as it is, even when empty; no filtering happens locally.
			PlayFab.PlayFabClientAPI.GetPlayerTags(new PlayFab.ClientModels.GetPlayerTagsRequest
			{
				PlayFabId = playfabID.Value,
				Namespace = nameSpace.Value
			}, result =>
			{
				// This ID comes from the reply, so it can be compared with the playfabID that was
				// requested.
				thePlayfabID.Value = result.PlayFabId;
				// Convert list to array
				tags.Values = result.Tags.ToArray();

				if (log)
					UnityEngine.Debug.Log($"PVUELog - Getting Player Tags was successful (Client)!");
				Finish(); // Close the action
			}, error =>
			{
				UnityEngine.Debug.Log($"PVUELog - There was an error Getting Player Tags (Client)! The error is: '{error.Error}'!");
				this.error.Value = error.Error.ToString();
				Fsm.Event(errorEvent);
			});
		}
	}
}
