/*
 * Registers a device token with PlayFab for Android push notifications, as a PlayMaker state
 * action. OnEnter copies the token, the confirmation flag and the message into one request and
 * returns at once; the reply arrives later on a callback. Success finishes the action, while
 * failure stores the error code's name in error and fires errorEvent without finishing.
 */
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Client")]
    [Tooltip("Registers the Android device to receive push notifications.")]
    public class PVUEActionsClientAndroidDevicePushNotificationRegistration : FsmStateAction
    {
        [ActionSection("Request Properties")]

        [RequiredField]
        [Tooltip("Registration ID provided by the Google Cloud Messaging service when the title registered to receive push notifications.")]
        public FsmString deviceToken;

        /// <summary>
        /// Passed straight through as SendPushNotificationConfirmation; confirmationMessage is sent
        /// whatever this flag is.
        /// </summary>
        [Tooltip("If true, send a test push message immediately after sucessful registration. Defaults to false.")]
        public bool sendConfirmation;

        [Tooltip("Message to display when confirming push notification.")]
        public FsmString confirmationMessage;


        [ActionSection("Miscellaneous Properties")]

        [Tooltip("Gets the error string fired.")]
        public FsmString error;

        /// <summary>
        /// Only gates the success message; failures are written to the Unity log whatever this is
        /// set to.
        /// </summary>
        [Tooltip("Turn on the provide the debug info.")]
        public bool log;

        [Tooltip("Fire this event when a Login error is received.")]
        public FsmEvent errorEvent;


        public override void OnEnter()
        {
            PlayFabClientAPI.AndroidDevicePushNotificationRegistration(new AndroidDevicePushNotificationRegistrationRequest
            {
                DeviceToken = deviceToken.Value,
                SendPushNotificationConfirmation = sendConfirmation,
                ConfirmationMessage = confirmationMessage.Value
            }, result =>
            {
                if (log) { Debug.Log("PVUELog - Android Device Push Notification Registration was successful (Client)!"); }
                Finish();
            }, errorCall =>
            {
                Debug.Log("PVUELog - There was an error Android Device Push Notification Registration (Client)! The error is: '" + errorCall.Error + "'!");
                // The error code is stored by its name, so FSM logic that compares against error
                // sees the code name rather than the server's message text.
                error.Value = errorCall.Error.ToString();
                // Finish is not called on this path, so the state only leaves through whatever
                // transition is bound to errorEvent.
                Fsm.Event(errorEvent);
            });
        }
    }
}
