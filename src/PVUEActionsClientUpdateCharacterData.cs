/*
 * PlayMaker action that writes and deletes custom data on one character through PlayFab. OnEnter
 * first builds a dictionary from the parallel Data_Keys and Data_Values arrays and a removal list
 * from KeysToRemove, then sends them with the character ID and the chosen permission. Any
 * exception while building them stops the action before a request exists. Success stores the new
 * data version and calls Finish; failure stores the error text and fires errorEvent.
 */
using System.Collections.Generic;

using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;

using PlayFab;
using PlayFab.ClientModels;

using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Client")]
    [Tooltip("Creates and updates the title-specific custom data for the user's character which is readable and writable by the client.")]
    public class PVUEActionsClientUpdateCharacterData : FsmStateAction
    {
        [ActionSection("Request Properties")]
        [RequiredField]
        [Tooltip("Unique PlayFab assigned ID for a specific character owned by a user.")]
        public FsmString characterID;
        
        [ArrayEditor(VariableType.String), Tooltip("User specific data for this title. Key of Key-Value Pair. Note that keys are trimmed of whitespace, are limited in size, and may not begin with a '!' character.")]
        public FsmArray Data_Keys;
        
        [ArrayEditor(VariableType.String), Tooltip("User specific data for this title. Value of Key-Value Pair. Data stored for the specified user data key.")]
        public FsmArray Data_Values;
        
        [ArrayEditor(VariableType.String), Tooltip("Optional list of Data-keys to remove from UserData. Some SDKs cannot insert null-values into Data due to language constraints. Use this to delete the keys directly.")]
        public FsmArray KeysToRemove;

        [Tooltip("Permission to be applied to all user data keys written in this request. Defaults to 'private' if not set.")]
        public UserDataPermission permission;

        [ActionSection("Response Properties")]

        [Tooltip("Indicates the current version of the data that has been set. This is incremented with every set call for that type of data (read-only, internal, etc). This version can be provided in Get calls to find updated data. (Read Only)")]
        public FsmInt dataVersion;

        [ActionSection("Miscellaneous Properties")]
        [Tooltip("Gets the error string fired.")]
        public FsmString error;

        [Tooltip("Turn on the provide the debug info.")]
        public bool log;

        [Tooltip("Fire this event when a Login error is received.")]
        public FsmEvent errorEvent;

        /// <summary>
        /// Runs when the action is added or reset in the editor, so new actions start with Private
        /// permission.
        /// </summary>
        public override void Reset()
        {
            permission = UserDataPermission.Private;
        }

        public override void OnEnter()
        {
            Dictionary<string, string> temporaryDictionary = new Dictionary<string, string>();
            List<string> keysToRemove;
            
            // Pairs are matched by index, so Data_Values needs at least as many entries as
            // Data_Keys or the lookup throws IndexOutOfRangeException; extra values are ignored.
            for (int i = 0; i < Data_Keys.Values.Length; i++)
            {
                // Dictionary.Add throws on a repeated key and on a null key, which a non-string
                // entry becomes through the as cast. Example: keys ["hp","mp"] with values
                // ["10","5"] give {hp: "10", mp: "5"}.
                temporaryDictionary.Add(Data_Keys.Values[i] as string, Data_Values.Values[i] as string);
            }
            
            // An empty KeysToRemove yields an empty list, not null, so the request always carries
            // a removal list.
            keysToRemove = new List<string>();
            for (int i = 0; i < KeysToRemove.Values.Length; i++)
            {
                keysToRemove.Add(KeysToRemove.Values[i] as string);
            }

            var request = new UpdateCharacterDataRequest();
            request.CharacterId = characterID.Value;
            request.Data = temporaryDictionary;
            request.KeysToRemove = keysToRemove;
            // Applies to every key written by this request, not per key.
            request.Permission = permission;

            PlayFabClientAPI.UpdateCharacterData(request, result =>
            {
                // Convert.ToInt32 throws OverflowException for a version above int.MaxValue
                // (2147483647), in which case Finish is not reached.
                dataVersion.Value = System.Convert.ToInt32(result.DataVersion);

                if (log)
                {
                    Debug.Log("PVUELog - Updating Character Data was successful (Client)!");
                }
                Finish();
            }, errorCall =>
            {
                // Logged whether or not log is set; no Finish here, so errorEvent must lead out of
                // the state.
                Debug.Log("PVUELog - There was an error Updating Character Data (Client)! The error is: '" + errorCall.Error + "'!");
                error.Value = errorCall.Error.ToString();
                Fsm.Event(errorEvent);
            }
            );
        }
    }
}
