/*
 * Writes and removes title-specific key/value data for the player through PlayFab's client API.
 * OnEnter pairs Data_Keys with Data_Values by index into a dictionary, gathers KeysToRemove into a
 * list, and sends both with one permission setting. Success stores the new data version and
 * finishes; failure stores the error and fires errorEvent.
 */
using System;
using System.Collections.Generic;
using HutongGames.PlayMaker;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
		[ActionCategory ("P-VUE (PlayFab Visual Unity Extensions) - Client")]
    [Tooltip("Creates and updates the title-specific custom data for the user which is readable and writable by the client.")]
    public class PVUEActionsClientUpdateUserData : FsmStateAction
    {
        /// <summary>
        /// Keys and values pair by position, so Data_Values needs at least as many entries as
        /// Data_Keys, and any extra values are ignored.
        /// </summary>
        [ActionSection("Request Properties")]
        [ArrayEditor(VariableType.String)]
        [Tooltip("User specific data for this title. Key of Key-Value Pair. Note that keys are trimmed of whitespace, are limited in size, and may not begin with a '!' character.")]
        public FsmArray Data_Keys;
        [ArrayEditor(VariableType.String)]
        [Tooltip("User specific data for this title. Value of Key-Value Pair. Data stored for the specified user data key.")]
        public FsmArray Data_Values;
        /// <summary>
        /// Each listed key is sent in the request's KeysToRemove list.
        /// </summary>
        [ArrayEditor(VariableType.String)]
        [Tooltip("User specific data for this title. Value of Key-Value Pair. Timestamp for when this data was last updated.")]
        public FsmArray KeysToRemove;
        /// <summary>
        /// permission is a plain enum field, not an FSM variable, so it is set in the inspector and
        /// cannot be bound at runtime.
        /// </summary>
        [Tooltip("Permission to be applied to all user data keys written in this request. Defaults to 'private' if not set.")]
        public PlayFab.ClientModels.UserDataPermission permission;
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

        public override void OnEnter()
        {
            //make data dicts
            Dictionary<string, string> tempData = new Dictionary<string, string>();
            //keys and values go together.
            for (int i = 0; i < Data_Keys.Values.Length; i++)
            {
                // Dictionary.Add throws ArgumentException on a duplicate key and
                // ArgumentNullException on a null key, which a non-string element becomes through
                // 'as'; a shorter Data_Values array throws IndexOutOfRangeException.
                tempData.Add(Data_Keys.Values[i] as string, Data_Values.Values[i] as string);
            }
            //make keys list
            List<string> tempKeysExpired = new List<string>();
            //keys to remove.
            for (int i = 0; i < KeysToRemove.Values.Length; i++)
            {
                // A non-string entry becomes null through the 'as' cast and is added to the list
                // as null.
                tempKeysExpired.Add(KeysToRemove.Values[i] as string);
            }
            // Make callback to PlayFab API
            PlayFabClientAPI.UpdateUserData(new UpdateUserDataRequest()
            {
                Data = tempData,
                KeysToRemove = tempKeysExpired,
                Permission = permission,
            },
            result =>
            { //RESPONSE
                // Convert.ToInt32 throws OverflowException for a returned version above
                // int.MaxValue.
                dataVersion.Value = Convert.ToInt32(result.DataVersion); //converted to playfab int.

                if (log)
                {
                    Debug.Log("PVUELog - Updating User Data was successful (Client)!");
                }

                //finish the action
                Finish();
            },
            errorCall =>
            { //ERROR
                Debug.Log("PVUELog - There was an error Updating User Data (Client)! The error is: '" + errorCall.Error + "'!"); //log to debug.
                error.Value = errorCall.Error.ToString(); //set error message.
                Fsm.Event(errorEvent); //call error event
            });
        }
    }
}
