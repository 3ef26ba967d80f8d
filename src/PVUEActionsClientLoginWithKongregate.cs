/*
 * Logs a player in to PlayFab with a Kongregate user ID and auth ticket when the PlayMaker state
 * is entered. OnEnter sets the global title ID, sends both credentials with the createAccount
 * flag, and returns while the request runs. On success the callback copies the session and account
 * fields into FSM variables, fires newAccount or existingAccount according to NewlyCreated, and
 * finishes the action. On failure it stores the error code text and fires errorEvent.
 */
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Client")]
	[Tooltip("Signs the user into the PlayFab account using user name.")]
	public class PVUEActionsClientLoginWithKongregate : FsmStateAction
	{
		[ActionSection("Request Properties")]

		[RequiredField]
		[Tooltip("The Title Id of the Game (Get from Playfab Game Manager).")]
		public FsmString titleID;

		/// <summary>
		/// Kept as a string although the ID is numeric; the text is passed to the request exactly
		/// as entered.
		/// </summary>
		[RequiredField]
		[Tooltip("Numeric user ID assigned by Kongregate.")]
		public FsmString kongregateID;

		[RequiredField]
		[Tooltip("Token issued by Kongregate's client API for the user.")]
		public FsmString authTicket;

		/// <summary>
		/// Passed straight into the request's CreateAccount flag; the server's reply then decides
		/// which path runs.
		/// </summary>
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

		public override void OnEnter()
		{
			// Set the Title ID for this application with reference to the title ID linked in the game.
			PlayFabSettings.TitleId = titleID.Value;

			// Calls the 'LoginWithKongregate' method, calls fields and logs in if successful.
			PlayFabClientAPI.LoginWithKongregate(new LoginWithKongregateRequest()
			{
				TitleId = titleID.Value,
				KongregateId = kongregateID.Value,
				AuthTicket = authTicket.Value,
				CreateAccount = createAccount.Value,
			}, result =>
			{
				// These four values are written before any event fires, so states reached through
				// newAccount or existingAccount can already read them.
				playFabId.Value = result.PlayFabId;                           // Player's unique ID from the playfab system.
				sessionTicket.Value = result.SessionTicket;                   // Gets the Session Ticket for this user.
				userSettingsAdTracking.Value = result.SettingsForUser.NeedsAttribution; // Gets the privacy vars for this user and stores it.
				lastLoginTime.Value = result.LastLoginTime.ToString();        // Gets the last logged in time for the user.

				if (log) { UnityEngine.Debug.Log("PVUELog - Logging In With Kongregate was successful (Client)!"); }

				// NewlyCreated chooses between the two success events, so exactly one of them is
				// sent for each successful login.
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

				// Reached only on success, after the event has been sent.
				Finish();

			}, errorCall =>
			{
				// Logged even when log is false, unlike the success messages.
				UnityEngine.Debug.Log("PVUELog - There was an error Logging In With Kongregate (Client)! The error is: '" + errorCall.Error + "'!");
				// Stores the text form of the PlayFab error code, not a longer message.
				error.Value = errorCall.Error.ToString();
				Fsm.Event(errorEvent);
			});
		}
	}
}
