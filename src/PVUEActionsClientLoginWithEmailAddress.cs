/*
 * Logs the player into PlayFab with an email address and password. OnEnter writes the title id
 * into the SDK's global PlayFabSettings, which later PlayFab calls also read, and then sends the
 * login. On success the callback fills the PlayFab id, session ticket, attribution flag and last
 * login time, fires newAccount or existingAccount by the result's NewlyCreated flag, and finishes.
 * On failure it stores the error code's name and fires errorEvent.
 */
using System;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Client")]
    [Tooltip("Signs the user into the PlayFab account using email address.")]
    public class PVUEActionsClientLoginWithEmailAddress : FsmStateAction
    {
        [ActionSection("Request Properties")]

        [RequiredField]
        [Tooltip("The Title Id of the Game (Get from Playfab Game Manager).")]
        public FsmString titleID;

        [RequiredField]
        [Tooltip("User email address attached to their account.")]
        public FsmString email;

        /// <summary>
        /// Sent unchanged; this action does no length check, so the range in the tooltip is left to
        /// the server, whose refusal would arrive through the error callback.
        /// </summary>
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


        public override void OnEnter()
        {
            // Written before the login so the SDK's global title matches the request; later
            // PlayFab calls in the same process keep using it.
            PlayFabSettings.TitleId = titleID.Value;
            PlayFabClientAPI.LoginWithEmailAddress(new LoginWithEmailAddressRequest
            {
                TitleId = titleID.Value,
                Email = email.Value,
                Password = password.Value
            }, result =>
            {
                //Save Data
                playFabId.Value = result.PlayFabId;
                sessionTicket.Value = result.SessionTicket;
                userSettingsAdTracking.Value = result.SettingsForUser.NeedsAttribution;
                // ToString uses the current culture, so the text form of the last login time
                // varies with the device's locale.
                lastLoginTime.Value = result.LastLoginTime.ToString();

                if (log) { Debug.Log("PVUELog - Logging In With Email Address was successful (Client)!"); }

                // Exactly one account event fires per successful login: newAccount when
                // NewlyCreated is true, existingAccount otherwise.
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

                // Finish comes after the account event, so the session ticket and id are already
                // stored when that event's transition runs.
                Finish();
            }, errorCall =>
            {
                Debug.Log("PVUELog - There was an error Logging In With Email Address (Client)! The error is: '" + errorCall.Error + "'!");
                error.Value = errorCall.Error.ToString();
                // Finish is not called on failure; leaving the state depends on a transition bound
                // to errorEvent, and the response variables keep their old values.
                Fsm.Event(errorEvent);
            });
        }
    }
}
