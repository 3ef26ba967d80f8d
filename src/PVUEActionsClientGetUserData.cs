/*
 * Reads the player's title-specific key/value data through PlayFab's client API. The request is
 * built from the keys array, an optional PlayFab id and a version threshold. The response
 * dictionary is split into two parallel PlayMaker arrays: keys as strings and values as
 * UserDataRecord wrapper scriptable objects. The data version is also stored. Failures store the
 * error text and fire errorEvent without finishing the action.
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
    [Tooltip("Retrieves the title-specific custom data for the user which is readable and writable by the client.")]
    public class PVUEActionsClientGetUserData : FsmStateAction
    {
        /// <summary>
        /// An empty keys array is sent as null rather than as an empty list, which the tooltip
        /// describes as asking for every key.
        /// </summary>
        [ActionSection("Request Properties")]
        [TooltipAttribute("Specific keys to search for in the custom data. Leave null to get all keys.")]
        [ArrayEditor(VariableType.String)]
        public FsmArray keys;
        [Tooltip("Unique PlayFab identifier of the user whose info is being requested. Optional, defaults to the authenticated user if no other lookup identifier set.")]
        public FsmString playfabID;
        /// <summary>
        /// The value is converted to uint when sending, so a negative number makes Convert.ToUInt32
        /// throw OverflowException before any request is made.
        /// </summary>
        [Tooltip("The version that currently exists according to the caller. The call will return the data for all of the keys if the version in the system is greater than this.")]
        public FsmInt ifChangedFromDataVersion;
        /// <summary>
        /// Data_Keys and Data_Values are parallel: the entry at index i of one belongs with index i
        /// of the other.
        /// </summary>
        [ActionSection("Response Properties")]
        [Tooltip("User specific data for this title. Key (String)nof Key-Value Pair.(Read Only)")]
        [ArrayEditor(VariableType.String)]
        public FsmArray Data_Keys;
        [Tooltip("User specific data for this title. Value (UserDataRecord) of Key-Value Pair. (Read Only)")]
        [ArrayEditor(typeof(WeltaLin.ClientModels.UserDataRecord))]
        public FsmArray Data_Values;
        [Tooltip("Indicates the current version of the data that has been set. This is incremented with every set call for that type of data (read-only, internal, etc). This version can be provided in Get calls to find updated data.. (Read Only)")]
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
            // Make callback to PlayFab API
            PlayFabClientAPI.GetUserData(new GetUserDataRequest()
            { //fill in info here.
                Keys = keys.Values.Length != 0 ? new List<string>(Array.ConvertAll(keys.Values, value => value as string)) : null, //no keys requests all keys.
                PlayFabId = playfabID.Value, //the playfab id we're retrieving. Could be our own ID, if empty: no direction is provided.
                IfChangedFromDataVersion = Convert.ToUInt32(ifChangedFromDataVersion.Value), //converted from integer value to uint.
            },
            result =>
            { //RESPONSE
                // Keys and Values of the same Dictionary enumerate in matching order, which keeps
                // the two output arrays aligned.
                List<string> tempKeys = new List<string>(result.Data.Keys);
                Data_Keys.Values = tempKeys.ToArray(); //assign keys.
                List<UserDataRecord> tempValues = new List<UserDataRecord>(result.Data.Values);
                WeltaLin.ClientModels.UserDataRecord[] tempList = new WeltaLin.ClientModels.UserDataRecord[tempValues.Count];
                for (int i = 0; i < tempValues.Count; i++)
                {
                    tempList[i] = ScriptableObject.CreateInstance<WeltaLin.ClientModels.UserDataRecord>(); //when more than one item set, it creates an additional scriptable object.
                    tempList[i].userDataRecord = tempValues[i];
                }
                Data_Values.Values = tempList; //assign values.
                // FsmInt holds a signed int, so Convert.ToInt32 throws OverflowException for a
                // version above 2,147,483,647.
                dataVersion.Value = Convert.ToInt32(result.DataVersion); //converted to playfab int.
                if (log)
                {
                    Debug.Log("PVUELog - Getting User Data was successful (Client)!");
                }

                //finish the action
                Finish();
            },
            errorCall =>
            { //ERROR
                Debug.Log("PVUELog - There was an error Getting User Data (Client)! The error is: '" + errorCall.Error + "'!"); //log to debug.
                error.Value = errorCall.Error.ToString(); //set error message.
                Fsm.Event(errorEvent); //call error event
            });
        }
    }
}
