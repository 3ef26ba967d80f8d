/*
 * PlayMaker action that asks PlayFab to grant a character to the current user from a catalog item,
 * giving it the display name in characterName. It writes back the new character's ID, its type and
 * the service's boolean result. Inputs go straight into the request, and because all three outputs
 * are plain values nothing is wrapped. Success sets the three variables and calls Finish; failure
 * stores the error text and fires errorEvent.
 */
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;

using PlayFab;
using PlayFab.ClientModels;

using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Client")]
    [Tooltip("Grants the specified character type to the user. CharacterIds are not globally unique; characterId must be evaluated with the parent PlayFabId to guarantee uniqueness.")]
    public class PVUEActionsClientGrantCharacterToUser : FsmStateAction
    {
        [ActionSection("Request Properties")]

        [RequiredField]
        [Tooltip("Catalog item identifier of the item in the user's inventory that corresponds to the character in the catalog to be created.")]
        public FsmString itemID;

        [RequiredField]
        [Tooltip("Non-unique display name of the character being granted.")]
        public FsmString characterName;

        [Tooltip("Catalog version from which items are to be granted.")]
        public FsmString catalogVersion;

        [ActionSection("Response Properties")]

        [Tooltip("Catalog version from which items are to be granted.")]
        public FsmString characterID;

        [Tooltip("Catalog item identifier of the item in the user's inventory that corresponds to the character in the catalog to be created.")]
        public FsmString characterType;

        [Tooltip("Non-unique display name of the character being granted.")]
        public FsmBool theResult;
        
        [ActionSection("Miscellaneous Properties")]
        [Tooltip("Gets the error string fired.")]
        public FsmString error;

        [Tooltip("Turn on the provide the debug info.")]
        public bool log;

        [Tooltip("Fire this event when a Login error is received.")]
        public FsmEvent errorEvent;

        public override void OnEnter()
        {
            var request = new GrantCharacterToUserRequest();
            request.ItemId = itemID.Value;
            request.CharacterName = characterName.Value;
            // Optional; passed unchanged, empty or unset included, as this class adds no default.
            request.CatalogVersion = catalogVersion.Value;
            
            PlayFabClientAPI.GrantCharacterToUser(request, result =>
            {
                // These three outputs are written only on success; after a failure they keep
                // whatever values they held before.
                characterID.Value = result.CharacterId;
                characterType.Value = result.CharacterType;
                theResult.Value = result.Result;

                if (log)
                {
                    Debug.Log("PVUELog - Granting Character To User was successful (Client)!");
                }
                Finish();
            }, errorCall =>
            {
                // Logged regardless of log; Finish is not called, so errorEvent decides where the
                // state goes next.
                Debug.Log("PVUELog - There was an error Granting Character To User (Client)! The error is: '" + errorCall.Error + "'!");
                error.Value = errorCall.Error.ToString();
                Fsm.Event(errorEvent);
            }
            );
        }
    }
}
