/*
 * Stores the inspector's title ID in PlayFab's global settings and finishes at once, so later
 * PlayFab calls in the project use it.
 */
using PlayFab;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Client")]
	[Tooltip("Set the Title ID for the current project. Use this if Title ID hasn't been set yet to login with email, username and passwords.")]
	public class PVUEActionsClientSetTitleID : FsmStateAction
	{
		[ActionSection("Request Properties")]

		[Tooltip("PlayFab username for the account.")]
		public FsmString titleID;

		[ActionSection("Miscellaneous Properties")]

		[Tooltip("Turn on the provide the debug info.")]
		public bool log;

		public override void OnEnter()
		{
			// This needs to be set to get user signed in first
			PlayFabSettings.TitleId = titleID.Value;

			// No server call is made, so this message confirms only that the value was assigned,
			// not that the ID is valid.
			if (log) { UnityEngine.Debug.Log("PVUELog - Setting the Title ID was successful!"); }

			Finish();
		}
	}
}
