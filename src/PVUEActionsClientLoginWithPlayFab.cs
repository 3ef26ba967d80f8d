using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	/// <summary>
	/// Signs in with a username and password. No create-account option is sent here.
	/// </summary>
	[ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Client")]
	[Tooltip("Signs the user into the PlayFab account using user name.")]
	public class PVUEActionsClientLoginWithPlayFab : FsmStateAction
	{
		[ActionSection("Request Properties")]

		[RequiredField]
		[Tooltip("The Title Id of the Game (Get from Playfab Game Manager).")]
		public FsmString titleID;

		[RequiredField]
		[Tooltip("PlayFab username for the account.")]
		public FsmString userName;

		[RequiredField]
		[Tooltip("Password for the PlayFab account (6-30 characters).")]
		public FsmString password;

		[ActionSection("Response Properties")]

		[Tooltip("Unique token authorizing the user and game at the server level, for the current session. (Read Only)")]
		public FsmString sessionTicket;

		[Tooltip("Player's unique PlayFabId. (Read Only)")]
		public FsmString playFabId;

		[Tooltip("Provides the last login time of the player. If there was no previous login, then it's DateTime.MinValue. (Read Only)")]
		public FsmString lastLoginTime;

		[Tooltip("Set whether this player is eligible for ad tracking. (Read Only)")]
		public FsmBool userSettingsAdTracking;

		[ActionSection("Miscellaneous Properties")]

		[Tooltip("Gets the error string fired.")]
		public FsmString error;

		[Tooltip("Turn on the provide the debug info.")]
		public bool log;

		[Tooltip("Fire this event when the Account is new.")]
		public FsmEvent newAccount;

		[Tooltip("Fire this event when the Account is already existing.")]
		public FsmEvent existingAccount;

		[Tooltip("Fire this event when a Login error is received.")]
		public FsmEvent errorEvent;

		/// <summary>
		/// The title id must be set before the call, because this login takes no other project key.
		/// </summary>
		public override void OnEnter()
		{
			// Set the Title ID for this application with reference to the title ID linked in the game.
			PlayFabSettings.TitleId = titleID.Value;

			// Calls the 'LoginWithPlayFab' method, calls fields and logs in if successful.
			PlayFabClientAPI.LoginWithPlayFab(new LoginWithPlayFabRequest()
			{
				TitleId = titleID.Value,
				Username = userName.Value,
				Password = password.Value,
			}, result =>
			{
				playFabId.Value = result.PlayFabId;                           // Player's unique ID from the playfab system.
				sessionTicket.Value = result.SessionTicket;                   // Gets the Session Ticket for this user.
				userSettingsAdTracking.Value = result.SettingsForUser.NeedsAttribution; // Gets the privacy vars for this user and stores it.
				lastLoginTime.Value = result.LastLoginTime.ToString();        // Gets the last logged in time for the user.

				if (log) { UnityEngine.Debug.Log("PVUELog - Logging In With Playfab was successful (Client)!"); }

				// This branch is still there even though the request never asks to create an
				// account. A successful login will normally go to existingAccount.
				if (result.NewlyCreated)
				{
					if (log) { UnityEngine.Debug.Log("PVUELog - This is a new account!"); }
					Fsm.Event(newAccount);
				}
				else
				{
					if (log) { UnityEngine.Debug.Log("PVUELog - This is an existing account!"); }
					Fsm.Event(existingAccount);
				}

				// Finish is reached only on success.
				Finish();

			}, errorCall =>
			{
				// Errors are always logged, then written to error, and then errorEvent is sent.
				UnityEngine.Debug.Log("PVUELog - There was an error Logging In With Playfab (Client)! The error is: '" + errorCall.Error + "'!");
				error.Value = errorCall.Error.ToString();
				Fsm.Event(errorEvent);
			});
		}
	}
}
