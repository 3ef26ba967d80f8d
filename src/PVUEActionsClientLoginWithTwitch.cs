using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	/// <summary>
	/// Signs in with a Twitch access token. There are two request paths, depending on whether info
	/// parameters were given.
	/// </summary>
	[ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Client")]
	[Tooltip("Signs the user in using a Twitch access token.")]
	public class PVUEActionsClientLoginWithTwitch : FsmStateAction
	{
		[ActionSection("Request Properties")]

		[RequiredField]
		[Tooltip("The Title Id of the Game (Get from Playfab Game Manager).")]
		public FsmString titleID;

		[RequiredField]
		[Tooltip("Authentication token for the user, returned as a byte array from Steam, and converted to a string (for example, the byte 0x08 should become '08').")]
		public FsmString accessToken;

		/// <summary>
		/// This is a plain bool, not an FsmBool, so it can only be set in the inspector and cannot
		/// be bound to a variable.
		/// </summary>
		[Tooltip("Automatically create a PlayFab account if one is not currently linked to this Steam account.")]
		public bool createAccount;

		/// <summary>
		/// Leaving this empty picks the request path that has no info parameters.
		/// </summary>
		[ObjectType(typeof(WeltaLin.ClientModels.GetPlayerCombinedInfoRequestParams))]
		[Tooltip("Flags for which pieces of info to return for the user.")]
		[UIHint(UIHint.Variable)]
		public FsmObject infoRequestParameters;

		[ActionSection("Response Properties")]

		[Tooltip("Unique token authorizing the user and game at the server level, for the current session. (Read Only)")]
		public FsmString sessionTicket;

		[Tooltip("Player's unique PlayFabId. (Read Only)")]
		public FsmString playFabId;

		/// <summary>
		/// The newly-created flag is stored here as well as being used to choose the event, so
		/// later states can read it.
		/// </summary>
		[Tooltip("True if the account was newly created on this login.")]
		public FsmBool newlyCreated;

		[Tooltip("Set whether this player is eligible for ad tracking. (Read Only)")]
		public FsmBool userSettingsAdTracking;

		[Tooltip("Provides the last login time of the player. If there was no previous login, then it's DateTime.MinValue. (Read Only)")]
		public FsmString lastLoginTime;

		[ObjectType(typeof(WeltaLin.ClientModels.GetPlayerCombinedInfoResultPayload))]
		[UIHint(UIHint.Variable)]
		[Tooltip("Results for requested info. (Read Only)")]
		public FsmObject infoResultPayload;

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

			// Only a null value is checked here. An object of the wrong type would fail in the
			// else branch when the cast result is dereferenced.
			if (infoRequestParameters.Value == null)
			{
				// Calls the 'LoginWithTwitch' method, calls fields and logs in if successful.
				PlayFabClientAPI.LoginWithTwitch(new LoginWithTwitchRequest()
				{
					TitleId = titleID.Value,
					AccessToken = accessToken.Value,
					CreateAccount = createAccount,
				}, result =>
				{
					playFabId.Value = result.PlayFabId;                           // Player's unique ID from the playfab system.
					sessionTicket.Value = result.SessionTicket;                   // Gets the Session Ticket for this user.
					newlyCreated.Value = result.NewlyCreated;                     // Gets the check if this login is a newly created one.
					userSettingsAdTracking.Value = result.SettingsForUser.NeedsAttribution; // Gets the privacy vars for this user and stores it.
					lastLoginTime.Value = result.LastLoginTime.ToString();        // Gets the last logged in time for the user.

					// A payload wrapper is still built here even though no info was asked for, so
					// its inner payload may be empty.
					WeltaLin.ClientModels.GetPlayerCombinedInfoResultPayload tempInfoResultPayload = ScriptableObject.CreateInstance<WeltaLin.ClientModels.GetPlayerCombinedInfoResultPayload>();
					tempInfoResultPayload.getPlayerCombinedInfoResultPayload = result.InfoResultPayload;

					infoResultPayload.Value = tempInfoResultPayload;

					if (log) { UnityEngine.Debug.Log("PVUELog - Logging in with Twitch was successful (Client)!"); }

					// Exactly one of the account events fires, decided by the same flag stored
					// above.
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

					// Finish runs only on success. Both paths finish the same way.
					Finish();

				}, errorCall =>
				{
					// Errors are always logged and stored, and then errorEvent is sent.
					UnityEngine.Debug.Log("PVUELog - There was an error Logging in with Twitch (Client)! The error is: '" + errorCall.Error + "'!");
					error.Value = errorCall.Error.ToString();
					Fsm.Event(errorEvent);
				});
			}
			else
			{
				// Gets the player info request flags from the unique pb k,v pair class and passes it to the method.
				PlayFab.ClientModels.GetPlayerCombinedInfoRequestParams myInfoRequestParams = (infoRequestParameters.Value as WeltaLin.ClientModels.GetPlayerCombinedInfoRequestParams).getPlayerCombinedInfoRequestParams;

				// Calls the 'LoginWithTwitch' method, calls fields and logs in if successful.
				PlayFabClientAPI.LoginWithTwitch(new LoginWithTwitchRequest()
				{
					TitleId = titleID.Value,
					AccessToken = accessToken.Value,
					CreateAccount = createAccount,
					InfoRequestParameters = myInfoRequestParams,
				}, result =>
				{
					playFabId.Value = result.PlayFabId;                           // Player's unique ID from the playfab system.
					sessionTicket.Value = result.SessionTicket;                   // Gets the Session Ticket for this user.
					newlyCreated.Value = result.NewlyCreated;                     // Gets the check if this login is a newly created one.
					userSettingsAdTracking.Value = result.SettingsForUser.NeedsAttribution; // Gets the privacy vars for this user and stores it.
					lastLoginTime.Value = result.LastLoginTime.ToString();        // Gets the last logged in time for the user.

					// A new wrapper asset is made for every login, holding the requested combined
					// info.
					WeltaLin.ClientModels.GetPlayerCombinedInfoResultPayload tempInfoResultPayload = ScriptableObject.CreateInstance<WeltaLin.ClientModels.GetPlayerCombinedInfoResultPayload>();
					tempInfoResultPayload.getPlayerCombinedInfoResultPayload = result.InfoResultPayload;

					infoResultPayload.Value = tempInfoResultPayload;

					if (log) { UnityEngine.Debug.Log("PVUELog - Logging in with Twitch was successful (Client)!"); }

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

					// Same finishing order as the path without info parameters.
					Finish();

				}, errorCall =>
				{
					UnityEngine.Debug.Log("PVUELog - There was an error Logging in with Twitch (Client)! The error is: '" + errorCall.Error + "'!");
					error.Value = errorCall.Error.ToString();
					Fsm.Event(errorEvent);
				});
			}
		}
	}
}
