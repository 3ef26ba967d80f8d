/*
 * Creates a new PlayFab account from a username, email, password and optional display name when
 * the PlayMaker state is entered. OnEnter sets the global title ID and sends the registration
 * request, returning while it runs. On success the callback stores the new PlayFab ID, session
 * ticket, ad-tracking flag and returned username, then finishes the action. On failure it stores
 * the error code text and fires errorEvent. Unlike the login actions, success fires no event of
 * its own, so the state moves on only through Finish.
 */
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Client")]
	[Tooltip("Registers a new Playfab user account. You must supply either a username or an email address.")]
	public class PVUEActionsClientRegisterPlayFabUser : FsmStateAction
	{
		[ActionSection("Request Properties")]

		[RequiredField]
		[Tooltip("The Title Id of the Game (Get from Playfab Game Manager).")]
		public FsmString titleID;

		/// <summary>
		/// Optional here; an empty value is still sent, and whether that is accepted depends on
		/// requireUserAndEmail.
		/// </summary>
		[Tooltip("PlayFab username for the account.")]
		public FsmString userName;

		[Tooltip("User email address attached to their account.")]
		public FsmString email;

		[RequiredField]
		[Tooltip("Password for the PlayFab account (6-30 characters).")]
		public FsmString password;

		[Tooltip("An optional parameter for setting the display name for this title.")]
		public FsmString displayName;

		/// <summary>
		/// Defaults to true, so the request demands both userName and email unless this box is
		/// cleared in the inspector.
		/// </summary>
		[Tooltip("An optional parameter that specifies whether both the username and email parameters are required. If true, both parameters are required; if false, the user must supply either the username or email parameter. The default value is true.")]
		public bool requireUserAndEmail = true;

		[ActionSection("Response Properties")]

		[Tooltip("Unique token authorizing the user and game at the server level, for the current session. (Read Only)")]
		public FsmString sessionTicket;

		[Tooltip("Player's unique PlayFabId. (Read Only)")]
		public FsmString playFabId;

		[Tooltip("PlayFab unique user name. (Read Only)")]
		public FsmString userNameResponse;

		[Tooltip("Set whether this player is eligible for ad tracking. (Read Only)")]
		public FsmBool userSettingsAdTracking;

		[ActionSection("Miscellaneous Properties")]

		[Tooltip("Gets the error string fired.")]
		public FsmString error;

		[Tooltip("Turn on the provide the debug info.")]
		public bool log;

		[Tooltip("Fire this event when a Login error is received.")]
		public FsmEvent errorEvent;

		/// <summary>
		/// The title ID goes both into the global PlayFabSettings and into the request itself.
		/// </summary>
		public override void OnEnter()
		{
			// Set the Title ID for this application with reference to the title ID linked in the game.
			PlayFabSettings.TitleId = titleID.Value;
				
			// Calls the 'RegisterPlayFabUser' method, calls fields and logs in if successful.
			PlayFabClientAPI.RegisterPlayFabUser(new RegisterPlayFabUserRequest()
			{
				TitleId = titleID.Value,
				Username = userName.Value,
				Email = email.Value,
				Password = password.Value,
				RequireBothUsernameAndEmail = requireUserAndEmail,
				DisplayName = displayName.Value,
			}, result =>
			{
				playFabId.Value = result.PlayFabId;                           // Player's unique ID from the playfab system.
				sessionTicket.Value = result.SessionTicket;                   // Gets the Session Ticket for this user.
				userSettingsAdTracking.Value = result.SettingsForUser.NeedsAttribution; // Gets the privacy check of this user and stores it.
				// Read from the registration result rather than copied from the userName input.
				userNameResponse.Value = result.Username;                     // Storing the user generated name here.

				if (log) { UnityEngine.Debug.Log("PVUELog - Registering Playfab User was successful (Client)!"); }

				// Finish is this action's only success signal, since it declares no success event.
				Finish();

			}, errorCall =>
			{
				// Logged even when log is false, unlike the success message.
				UnityEngine.Debug.Log("PVUELog - There was an error Registering Playfab User (Client)! The error is: '" + errorCall.Error + "'!");
				// Stores the text form of the PlayFab error code.
				error.Value = errorCall.Error.ToString();
				Fsm.Event(errorEvent);
			});
		}
	}
}
