/*
 * Asks PlayFab for a Photon custom authentication token for the given Photon application id and
 * writes it into photonAuthToken. The request is sent from OnEnter, and the action stays running
 * until the callback arrives. Success stores the token and finishes; failure stores the error
 * code's name in error and fires errorEvent.
 */
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Client")]
    [Tooltip("Gets a Photon custom authentication token that can be used to securely join the player into a Photon room. See api.playfab.com/docs/using-photon-with-playfab for more details.")]
    public class PVUEActionsClientGetPhotonAuthToken : FsmStateAction
    {
        [ActionSection("Request Properties")]

        [RequiredField]
        [Tooltip("The Photon applicationId for the game you wish to log into.")]
        public FsmString photonAppID;


        [ActionSection("Response Properties")]

        [Tooltip("The Photon authentication token for this game-session. (Read Only)")]
        public FsmString photonAuthToken;


        [ActionSection("Miscellaneous Properties")]

        [Tooltip("Gets the error string fired.")]
        public FsmString error;

        [Tooltip("Turn on the provide the debug info.")]
        public bool log;

        [Tooltip("Fire this event when a Login error is received.")]
        public FsmEvent errorEvent;


        public override void OnEnter()
        {
            PlayFabClientAPI.GetPhotonAuthenticationToken(new GetPhotonAuthenticationTokenRequest
            {
                PhotonApplicationId = photonAppID.Value
            }, result =>
            {
                //Save Data
                photonAuthToken.Value = result.PhotonCustomAuthenticationToken;

                if (log) { Debug.Log("PVUELog - Getting Photon Authentication Token was successful (Client)!"); }
                // The token is written before Finish, so states reached after this one can already
                // read photonAuthToken.
                Finish();
            }, errorCall =>
            {
                Debug.Log("PVUELog - There was an error Getting Photon Authentication Token (Client)! The error is: '" + errorCall.Error + "'!");
                error.Value = errorCall.Error.ToString();
                // No Finish here: photonAuthToken keeps its previous value, and the state waits on
                // the transition bound to errorEvent.
                Fsm.Event(errorEvent);
            });
        }
    }
}
