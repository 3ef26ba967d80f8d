/*
 * Logs the player into PlayFab using the device's unique identifier, sending OS and model strings
 * alongside. OnEnter first writes the title id into the SDK's global PlayFabSettings, which later
 * PlayFab calls also read, and then sends the login. On success the callback copies the PlayFab
 * id, session ticket, attribution flag and last login time into FSM variables. It then fires
 * newAccount or existingAccount depending on whether the server just created the account, and
 * finishes. On failure it stores the error code's name and fires errorEvent.
 */
using System;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Client")]
    [Tooltip("Signs the user in using the Android device identifier.")]
    public class PVUEActionsClientLoginWithAndroidID : FsmStateAction
    {
        [ActionSection("Request Properties")]

        [RequiredField]
        [Tooltip("The Title Id of the Game (Get from Playfab Game Manager).")]
        public FsmString titleID;

        [Tooltip("Specific Operating System version for the user's device.")]
        public FsmString oSVersion;

        [Tooltip("Specific model of the user's device.")]
        public FsmString androidDeviceModel;

        /// <summary>
        /// Sent as CreateAccount; the result's NewlyCreated flag, not this value, decides which
        /// account event fires.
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
            // Set before the request, so the SDK and this request agree on the title; the setting
            // stays in force for every later PlayFab call in the process.
            PlayFabSettings.TitleId = titleID.Value;
            // The device id comes from Unity's SystemInfo.deviceUniqueIdentifier rather than from
            // an FSM variable, so it cannot be set from the inspector; only OS, model and the
            // create flag are configurable.
            PlayFabClientAPI.LoginWithAndroidDeviceID(new LoginWithAndroidDeviceIDRequest
            {
                TitleId = titleID.Value,
                AndroidDeviceId = SystemInfo.deviceUniqueIdentifier,
                OS = oSVersion.Value,
                AndroidDevice = androidDeviceModel.Value,
                CreateAccount = createAccount.Value
            }, result =>
            {
                //Save Data
                playFabId.Value = result.PlayFabId;
                sessionTicket.Value = result.SessionTicket;
                userSettingsAdTracking.Value = result.SettingsForUser.NeedsAttribution;
                // Formatted by ToString under the current culture, so the stored text depends on
                // the device's locale settings.
                lastLoginTime.Value = result.LastLoginTime.ToString();

                if (log) { Debug.Log("PVUELog - Logging In With Android ID was successful (Client)!"); }

                // NewlyCreated chooses the branch: true fires newAccount and false fires
                // existingAccount, so exactly one of them is sent per successful login.
                if (result.NewlyCreated)
                {
                    if (log) { Debug.Log("PVUELog - This is a new account!"); }
                    Fsm.Event(newAccount);
                }
                else
                {
                    if (log) { Debug.Log("PVUELog - This is an existing account!"); }
                    Fsm.Event(existingAccount);
                }

                // Finish runs after the account event, so the variables above are already filled
                // when either event's transition is taken.
                Finish();
            }, errorCall =>
            {
                Debug.Log("PVUELog - There was an error Logging In With Android ID (Client)! The error is: '" + errorCall.Error + "'!");
                error.Value = errorCall.Error.ToString();
                // No Finish on failure; the response variables keep whatever values they held
                // before.
                Fsm.Event(errorEvent);
            });
        }
    }
}
