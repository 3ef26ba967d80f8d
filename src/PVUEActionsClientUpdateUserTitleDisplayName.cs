/*
 * Sets the signed-in user's title-specific display name from the DisplayName input through the
 * asynchronous PlayFab client API. On success, the name the server reports back is copied into
 * theDisplayName before the action finishes. On failure, the error code name is stored and
 * errorEvent is sent.
 */
using UnityEngine;
using PlayFab;
using PlayFab.ClientModels;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Client")]
	[Tooltip("Updates the title specific display name for the user.")]
	public class PVUEActionsClientUpdateUserTitleDisplayName : FsmStateAction 
	{
		[ActionSection("Request Properties")]
		[RequiredField]
		[Tooltip("PlayFab username for the account.")]
		public FsmString DisplayName;

		[ActionSection("Response Properties")]
		[Tooltip("Current title display name for the user (this will be the original display name if the rename attempt failed). (Read Only)")]
		public FsmString theDisplayName;

		[ActionSection("Miscellaneous Properties")]
		[Tooltip("Gets the error string fired.")]
		public FsmString error;

		[Tooltip("Turn on the provide the debug info.")]
		public bool log;

		[Tooltip("Fire this event when a Login error is received.")]
		public FsmEvent errorEvent;
		
		public override void OnEnter()
		{
			PlayFabClientAPI.UpdateUserTitleDisplayName(new UpdateUserTitleDisplayNameRequest()
			{
				// Required
				DisplayName = DisplayName.Value
			}, (result) =>
				{
					// This stores the name the server returns, not the one that was sent, so this
					// variable reflects what the server actually holds.
					theDisplayName.Value = result.DisplayName;

				    if (log)
					{
						Debug.Log("PVUELog - Updating User Title Display Name was successful (Client)!");
					}

					Finish();
				}, (errorCall) =>
				{
					Debug.Log("PVUELog - There was an error Updating User Title Display Name (Client)! The error is: '" + errorCall.Error + "'!");
					// theDisplayName is not touched on failure and keeps its earlier value.
					error.Value = errorCall.Error.ToString();
					Fsm.Event(errorEvent);
				});
		}
	}
}
