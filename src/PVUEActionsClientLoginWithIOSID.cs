/*
 * Logs a player in to PlayFab using this device's unique identifier when the PlayMaker state is
 * entered. OnEnter sets the global title ID and sends the device ID with the OS and model strings
 * from the inspector, then returns while the request is in flight. The success callback copies the
 * session and account fields into FSM variables, fires newAccount or existingAccount based on
 * NewlyCreated, and finishes the action. The failure callback stores the error code text and fires
 * errorEvent.
 */
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Client")]
	[Tooltip("Signs the user in using the vendor-specific iOS device identifier.")]
	public class PVUEActionsClientLoginWithIOSID : FsmStateAction
	{
		[ActionSection("Request Properties")]

		[RequiredField]
		[Tooltip("The Title Id of the Game (Get from Playfab Game Manager).")]
		public FsmString titleID;

		/// <summary>
		/// Sent as the request's OS field unchanged; nothing in this action reads it from the
		/// device.
		/// </summary>
		[Tooltip("Specific Operating System version for the user's device.")]
		public FsmString oSVersion;

		[Tooltip("Specific model of the user's device.")]
		public FsmString iOSDeviceModel;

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
		/// The device ID comes from Unity's SystemInfo.deviceUniqueIdentifier at call time rather
		/// than from an inspector field, so it can't be overridden from the FSM.
		/// </summary>
		public override void OnEnter()
		{
			// Set the Title ID for this application with reference to the title ID linked in the game.
			PlayFabSettings.TitleId = titleID.Value;

			// Calls the 'LoginWithIOSDeviceID' method, calls fields and logs in if successful.
			PlayFabClientAPI.LoginWithIOSDeviceID(new LoginWithIOSDeviceIDRequest()
			{
				TitleId = titleID.Value,
				DeviceId = SystemInfo.deviceUniqueIdentifier,
				OS = oSVersion.Value,
				DeviceModel = iOSDeviceModel.Value,
				CreateAccount = createAccount.Value
			}, result =>
			{
				playFabId.Value = result.PlayFabId;                           // Player's unique ID from the playfab system.
				sessionTicket.Value = result.SessionTicket;                   // Gets the Session Ticket for this user.
				userSettingsAdTracking.Value = result.SettingsForUser.NeedsAttribution; // Gets the privacy vars for this user and stores it.
				// LastLoginTime becomes text through the default ToString, so its format follows
				// the runtime's current culture.
				lastLoginTime.Value = result.LastLoginTime.ToString();        // Gets the last logged in time for the user.

				if (log) { UnityEngine.Debug.Log("PVUELog - Logging In With iOS ID was successful (Client)!"); }

				// Exactly one of the two account events fires per successful login, and only after
				// all four response variables are set, so the next state can read them.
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

				Finish();

			}, errorCall =>
			{
				// Logged whether or not log is set, unlike the success messages.
				UnityEngine.Debug.Log("PVUELog - There was an error Logging In With iOS ID (Client)! The error is: '" + errorCall.Error + "'!");
				error.Value = errorCall.Error.ToString();
				Fsm.Event(errorEvent);
			});
		}
	}
}
