/*
 * Logs a player in to PlayFab with a Google server authentication code when the PlayMaker state is
 * entered, and writes the login response into FSM variables. OnEnter stores the title ID in the
 * global PlayFabSettings, builds the request from the inspector fields and an optional
 * info-request asset, and hands two callbacks to the client API, then returns at once. On success
 * the callback fills the response variables, wraps the combined-info payload in a new
 * ScriptableObject, fires newAccount or existingAccount and finishes the action. On failure it
 * stores the error code text and fires errorEvent.
 */
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Client")]
	[Tooltip("Signs the user in using their Google account credentials.")]
	public class PVUEActionsClientLoginWithGoogleAccount : FsmStateAction
	{
		[ActionSection("Request Properties")]

		[RequiredField]
		[Tooltip("The Title Id of the Game (Get from Playfab Game Manager).")]
		public FsmString titleID;

		[RequiredField]
		[Tooltip("OAuth 2.0 server authentication code obtained on the client by calling the getServerAuthCode() (developers.google.com/identity/sign-in/android/offline-access) Google client API.")]
		public FsmString serverAuthCode;

		[Tooltip("Automatically create a PlayFab account if one is not currently linked to this Google account.")]
		public FsmBool createAccount;

		/// <summary>
		/// Expected to hold the WeltaLin wrapper asset; an empty variable or an object of another
		/// type makes OnEnter send no info request parameters.
		/// </summary>
		[ObjectType(typeof(WeltaLin.ClientModels.GetPlayerCombinedInfoRequestParams))]
		[UIHint(UIHint.Variable)]
		[Tooltip("Flags for which pieces of info to return for the user.")]
		public FsmObject infoRequestParameters;

		[ActionSection("Response Properties")]

		[Tooltip("Unique token authorizing the user and game at the server level, for the current session. (Read Only)")]
		public FsmString sessionTicket;

		[Tooltip("Player's unique PlayFabId. (Read Only)")]
		public FsmString playFabId;

		[Tooltip("Provides the last login time of the player. If there was no previous login, then it's DateTime.MinValue. (Read Only)")]
		public FsmString lastLoginTime;

		[Tooltip("Settings specific to this user for whether player is eligible for ad tracking. (Read Only)")]
		public FsmBool settingsForUser;

		/// <summary>
		/// Gets a new wrapper instance on every successful login, replacing whatever object the
		/// variable held before.
		/// </summary>
		[ObjectType(typeof(WeltaLin.ClientModels.GetPlayerCombinedInfoResultPayload))]
		[UIHint(UIHint.Variable)]
		[Tooltip("Results for requested info. (Read Only)")]
		public FsmObject infoResultPayload;

		[ActionSection("Miscellaneous Properties")]

		[Tooltip("Gets the error string fired.")]
		public FsmString error;

		/// <summary>
		/// When false, only the success messages are silenced; the failure callback logs its
		/// message regardless.
		/// </summary>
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

			// Gets the player info request flags from the unique pb k,v pair class.
			WeltaLin.ClientModels.GetPlayerCombinedInfoRequestParams requestParamsAsset = infoRequestParameters.Value as WeltaLin.ClientModels.GetPlayerCombinedInfoRequestParams;
			// The 'as' cast yields null for a missing or wrongly typed object, and this
			// conditional carries that null through, so the request goes out without
			// InfoRequestParameters instead of throwing.
			PlayFab.ClientModels.GetPlayerCombinedInfoRequestParams myInfoRequestParams = requestParamsAsset == null ? null : requestParamsAsset.getPlayerCombinedInfoRequestParams;

			// Calls the 'LoginWithGoogleAccount' method, calls fields and logs in if successful.
			PlayFabClientAPI.LoginWithGoogleAccount(new LoginWithGoogleAccountRequest()
			{
				TitleId = titleID.Value,
				ServerAuthCode = serverAuthCode.Value,
				CreateAccount = createAccount.Value,
				InfoRequestParameters = myInfoRequestParams
			}, result =>
			{
				playFabId.Value = result.PlayFabId;                           // Player's unique ID from the playfab system.
				sessionTicket.Value = result.SessionTicket;                   // Gets the Session Ticket for this user.
				settingsForUser.Value = result.SettingsForUser.NeedsAttribution; // Gets the privacy vars for this user and stores it.
				lastLoginTime.Value = result.LastLoginTime.ToString();        // Gets the last logged in time for the user.

				// The PlayFab payload is wrapped in a ScriptableObject because an FsmObject can
				// only hold a UnityEngine.Object; the payload is assigned into the wrapper on the
				// next line.
				WeltaLin.ClientModels.GetPlayerCombinedInfoResultPayload tempInfoResultPayload = ScriptableObject.CreateInstance<WeltaLin.ClientModels.GetPlayerCombinedInfoResultPayload>();
				tempInfoResultPayload.getPlayerCombinedInfoResultPayload = result.InfoResultPayload;

				infoResultPayload.Value = tempInfoResultPayload;

				if (log) { UnityEngine.Debug.Log("PVUELog - Logging In With Google Play was successful (Client)!"); }

				// NewlyCreated picks which success event fires, so exactly one of newAccount or
				// existingAccount is sent per successful login, after all response variables are
				// written.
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

				// Reached only on success; the failure path signals through errorEvent instead.
				Finish();

			}, errorCall =>
			{
				UnityEngine.Debug.Log("PVUELog - There was an error Logging In With Google Play (Client)! The error is: '" + errorCall.Error + "'!");
				// Stores the text form of the PlayFab error code, not a longer message.
				error.Value = errorCall.Error.ToString();
				Fsm.Event(errorEvent);
			});
		}
	}
}
