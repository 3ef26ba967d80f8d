/*
 * Logs a player in to PlayFab with a Steam authentication ticket when the PlayMaker state is
 * entered. OnEnter sets the global title ID, sends the ticket string and createAccount flag, and
 * returns while the request runs. On success the callback stores the PlayFab ID, session ticket,
 * ad-tracking flag and last login time, fires newAccount or existingAccount by NewlyCreated, and
 * finishes the action. On failure it stores the error code text and fires errorEvent.
 */
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Client")]
	[Tooltip("Signs the user in using a Steam authentication ticket.")]
	public class PVUEActionsClientLoginWithSteam : FsmStateAction
	{
		[ActionSection("Request Properties")]

		[RequiredField]
		[Tooltip("The Title Id of the Game (Get from Playfab Game Manager).")]
		public FsmString titleID;

		/// <summary>
		/// Expects the ticket bytes already written as hex text, two characters per byte as in the
		/// tooltip's example; this action passes the string on without converting it.
		/// </summary>
		[RequiredField]
		[Tooltip("Authentication token for the user, returned as a byte array from Steam, and converted to a string (for example, the byte 0x08 should become '08').")]
		public FsmString steamTicket;

		[Tooltip("Automatically create a PlayFab account if one is not currently linked to this Steam account.")]
		public FsmBool createAccount;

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
		/// PlayFabSettings.TitleId is a static setting, so this assignment changes the title used
		/// by every PlayFab call in the project, not just this request.
		/// </summary>
		public override void OnEnter()
		{
			// Set the Title ID for this application with reference to the title ID linked in the game.
			PlayFabSettings.TitleId = titleID.Value;

			// Calls the 'LoginWithSteam' method, calls fields and logs in if successful.
			PlayFabClientAPI.LoginWithSteam(new LoginWithSteamRequest()
			{
				TitleId = titleID.Value,
				SteamTicket = steamTicket.Value,
				CreateAccount = createAccount.Value,
			}, result =>
			{
				playFabId.Value = result.PlayFabId;                           // Player's unique ID from the playfab system.
				sessionTicket.Value = result.SessionTicket;                   // Gets the Session Ticket for this user.
				userSettingsAdTracking.Value = result.SettingsForUser.NeedsAttribution; // Gets the privacy vars for this user and stores it.
				// The default ToString formats the time by the runtime's current culture.
				lastLoginTime.Value = result.LastLoginTime.ToString();        // Gets the last logged in time for the user.

				if (log) { UnityEngine.Debug.Log("PVUELog - Logging In With Steam was successful (Client)!"); }

				// Exactly one of the two account events fires per successful login, after all
				// response variables are set.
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

				// Reached only on success, once the event has been sent.
				Finish();

			}, errorCall =>
			{
				// Logged even when log is false.
				UnityEngine.Debug.Log("PVUELog - There was an error Logging In With Steam (Client)! The error is: '" + errorCall.Error + "'!");
				// Stores the text form of the PlayFab error code.
				error.Value = errorCall.Error.ToString();
				Fsm.Event(errorEvent);
			});
		}
	}
}
