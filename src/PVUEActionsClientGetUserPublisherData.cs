/*
 * Reads the player's publisher-specific key/value data through PlayFab's client API, sending the
 * same request shape as the title-data reader. Each returned record is flattened into three
 * parallel string arrays for value, last-updated time and permission, rather than being wrapped in
 * scriptable objects. Every output is a plain string indexed alongside Data_Keys. Success writes
 * the arrays and data version, then finishes; failure stores the error and fires errorEvent.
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
    [Tooltip("Retrieves the publisher-specific custom data for the user which is readable and writable by the client.")]
    public class PVUEActionsClientGetUserPublisherData : FsmStateAction
    {
        /// <summary>
        /// When this array has no entries, the request sends null Keys, meaning all keys.
        /// </summary>
        [ActionSection("Request Properties")]
        [Tooltip("Specific keys to search for in the custom data. Leave null to get all keys.")]
        [ArrayEditor(VariableType.String)]
        public FsmArray keys;
        [Tooltip("Unique PlayFab identifier of the user whose info is being requested. Optional, defaults to the authenticated user if no other lookup identifier set.")]
        public FsmString playfabID;
        /// <summary>
        /// The value must be zero or positive, because it is converted to uint for the request.
        /// </summary>
        [Tooltip("The version that currently exists according to the caller. The call will return the data for all of the keys if the version in the system is greater than this.")]
        public FsmInt ifChangedFromDataVersion;
        [ActionSection("Response Properties")]
        [Tooltip("User specific data for this title. Key of Key-Value Pair (Read Only)")]
        [ArrayEditor(VariableType.String)]
        public FsmArray Data_Keys;
        /// <summary>
        /// Data_Keys and the three Data_Values_* arrays share one index: position i in each
        /// describes the same key.
        /// </summary>
        [Tooltip("User specific data for this title. Value of Key-Value Pair. Data stored for the specified user data key. (Read Only)")]
        [ArrayEditor(VariableType.String)]
        public FsmArray Data_Values_Value;
        [Tooltip("User specific data for this title. Value of Key-Value Pair. Timestamp for when this data was last updated. (Read Only)")]
        [ArrayEditor(VariableType.String)]
        public FsmArray Data_Values_LastUpdated;
        [Tooltip("User specific data for this title. Value of Key-Value Pair. Indicates whether this data can be read by all users (public) or only the user (private). (Read Only)")]
        [ArrayEditor(VariableType.String)]
        public FsmArray Data_Values_Permission;
        [Tooltip("Indicates the current version of the data that has been set. This is incremented with every set call for that type of data (read-only, internal, etc). This version can be provided in Get calls to find updated data.")]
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
            PlayFabClientAPI.GetUserPublisherData(new GetUserDataRequest()
            { //fill in info here.
                Keys = keys.Values.Length != 0 ? new List<string>(Array.ConvertAll(keys.Values, value => value as string)) : null, //no keys requests all keys.
                PlayFabId = playfabID.Value, //the playfab id we're retrieving. Could be our own ID, if empty: no direction is provided.
                IfChangedFromDataVersion = Convert.ToUInt32(ifChangedFromDataVersion.Value), //converted from integer value to uint.
            },
            result =>
            { //RESPONSE
                // Keys and Values of one Dictionary enumerate in the same order, which is what
                // lines these keys up with the record lists below.
                List<string> tempKeys = new List<string>(result.Data.Keys);
                Data_Keys.Values = tempKeys.ToArray(); //assign keys.

                List<UserDataRecord> tempList = new List<UserDataRecord>(result.Data.Values);
                List<string> tempListValue = new List<string>();
                List<string> tempListLastUpdated = new List<string>();
                List<string> tempListPermission = new List<string>();
                // For example, two returned records produce two entries in each of the three
                // lists, in the same order as the keys above.
                for (int i = 0; i < tempList.Count; i++)
                {
                    tempListValue.Add(tempList[i].Value);
                    // LastUpdated is turned into text with DateTime.ToString, so its format
                    // follows the device's current culture.
                    tempListLastUpdated.Add(tempList[i].LastUpdated.ToString());
                    // Permission is kept only as the text produced by ToString, so FSM logic that
                    // checks it must compare strings.
                    tempListPermission.Add(tempList[i].Permission.ToString());
                }
                Data_Values_Value.Values = tempListValue.ToArray();
                Data_Values_LastUpdated.Values = tempListLastUpdated.ToArray();
                Data_Values_Permission.Values = tempListPermission.ToArray();
                // Convert.ToInt32 throws OverflowException if the version exceeds int.MaxValue.
                dataVersion.Value = Convert.ToInt32(result.DataVersion); //converted to playfab int.
                if (log)
                {
                    Debug.Log("PVUELog - Getting User Publisher Data was successful (Client)!");
                }

                //finish the action
                Finish();
            },
            errorCall =>
            { //ERROR
                Debug.Log("PVUELog - There was an error Getting User Publisher Data (Client)! The error is: '" + errorCall.Error + "'!"); //log to debug.
                error.Value = errorCall.Error.ToString(); //set error message.
                Fsm.Event(errorEvent); //call error event
            });
        }
    }
}
