/*
 * Unpacks a combined player-info result, held in a wrapper object variable, into many separate
 * PlayMaker variables in one pass when the state is entered. OnEnter takes the SDK payload out of
 * the wrapper and hands the account block to CopyAccountInfo. It then copies each remaining
 * section only when that section is non-null, so a variable whose section is absent keeps its
 * previous value. Dictionaries are split into parallel key and value arrays, and each SDK record
 * is placed in a newly created ScriptableObject wrapper so it can sit in an object array. The
 * action ends with Finish in the same frame it entered.
 */
using UnityEngine;
using System.Collections.Generic;
using PlayFab;
using HutongGames.PlayMaker.Actions;
using WeltaLin.ClientModels;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Connected API")]
    [Tooltip("Retrieves all of the user's different kinds of info.")]
    public class PVUEActionsClientGetPlayerCombinedInfoResultPayloadProperties : FsmStateAction
    {
        /// <summary>
        /// Must hold the wrapper type from WeltaLin.ClientModels; OnEnter reads the wrapped SDK
        /// payload from it and does not check for a wrong type or an empty variable.
        /// </summary>
        [ActionSection("Request Properties")]
        [RequiredField]
        [UIHint(UIHint.Variable)]
        [ObjectType(typeof(GetPlayerCombinedInfoResultPayload))]
        [Tooltip("The stored Info Result Payload.")]
        public FsmObject infoResultPayload;

        /// <summary>
        /// Filled only by CopyAccountInfo. Each group is written only when its source block in the
        /// payload is non-null; otherwise these variables keep whatever they held before this
        /// action ran.
        /// </summary>
        [ActionSection("Response Properties - User Account Info")]
        [Tooltip("Unique identifier for the user account. (Read Only)")]
        public FsmString accountInfoPlayFabID;
        [Tooltip("Timestamp indicating when the user account was created. (Read Only)")]
        public FsmString accountInfoCreated;
        [Tooltip("User account name in the PlayFab service. (Read Only)")]
        public FsmString accountInfoUserName;
        [Tooltip("Title-specific information for the user account. Name of the user, as it is displayed in-game. (Read Only)")]
        public FsmString titleInfoDisplayName;
        [Tooltip("Title-specific information for the user account. Source by which the user first joined the game, if known. (Read Only)")]
        public FsmString titleInfoOrigination;
        [Tooltip("Title-specific information for the user account. Timestamp indicating when the user was first associated with this game (this can differ significantly from when the user first registered with PlayFab). (Read Only)")]
        public FsmString titleInfoCreated;
        [Tooltip("Title-specific information for the user account. Timestamp indicating when the user first signed into this game (this can differ from the Created timestamp, as other events, such as issuing a beta key to the user, can associate the title to the user). (Read Only)")]
        public FsmString titleInfoFirstLogin;
        [Tooltip("Timestamp for the last user login for this title. (Read Only)")]
        public FsmString titleInfoLastLogin;
        [Tooltip("Boolean indicating whether or not the user is currently banned for a title. (Read Only)")]
        public FsmBool titleInfoIsBanned;
        [Tooltip("Personal information for the user which is considered more sensitive. This is Email. (Read Only)")]
        public FsmString privateInfoEmail;
        [Tooltip("User Facebook information, if a Facebook account has been linked. Facebook identifier. (Read Only)")]
        public FsmString facebookInfoID;
        [Tooltip("User Facebook information, if a Facebook account has been linked. Facebook full name. (Read Only)")]
        public FsmString facebookInfoName;
        [Tooltip("User Steam information, if a Steam account has been linked. Steam identifier. (Read Only)")]
        public FsmString steamInfoID;
        [Tooltip("User Steam information, if a Steam account has been linked. The country in which the player resides, from Steam data. (Read Only)")]
        public FsmString steamInfoCountry;
        [Tooltip("User Steam information, if a Steam account has been linked. Currency type set in the user Steam account. (Read Only)")]
        public FsmString steamInfoCurrency;
        [Tooltip("User Steam information, if a Steam account has been linked. What stage of game ownership the user is listed as being in, from Steam. (Read Only)")]
        public FsmString steamInfoActivation;
        [Tooltip("User Gamecenter information, if a Gamecenter account has been linked. Gamecenter identifier. (Read Only)")]
        public FsmString gameCenterInfoID;
        [Tooltip("User iOS device information, if an iOS device has been linked. iOS device ID. (Read Only)")]
        public FsmString iOSInfoDeviceID;
        [Tooltip("User Android device information, if an Android device has been linked. Android device ID. (Read Only)")]
        public FsmString androidInfoDeviceID;
        [Tooltip("User Kongregate account information, if a Kongregate account has been linked. Kongregate ID. (Read Only)")]
        public FsmString kongregateInfoID;
        [Tooltip("User Kongregate account information, if a Kongregate account has been linked. Kongregate Username. (Read Only)")]
        public FsmString kongregateInfoName;
        [Tooltip("User PSN account information, if a PSN account has been linked. PSN account ID. (Read Only)")]
        public FsmString PSNInfoAccountID;
        [Tooltip("User PSN account information, if a PSN account has been linked. PSN online ID. (Read Only)")]
        public FsmString PSNInfoOnlineID;
        [Tooltip("User Google account information, if a Google account has been linked. Google ID. (Read Only)")]
        public FsmString googleInfoID;
        [Tooltip("User Google account information, if a Google account has been linked. Email address of the Google account. (Read Only)")]
        public FsmString googleInfoEmail;
        [Tooltip("User Google account information, if a Google account has been linked. Locale of the Google account. (Read Only)")]
        public FsmString googleInfoLocale;
        [Tooltip("User Google account information, if a Google account has been linked. Gender information of the Google account. (Read Only)")]
        public FsmString googleInfoGender;
        [Tooltip("User XBox account information, if a XBox account has been linked. XBox user ID. (Read Only)")]
        public FsmString XBOXInfoID;
        [Tooltip("Custom ID information, if a custom ID has been assigned. Custom ID. (Read Only)")]
        public FsmString customIDInfoID;

        /// <summary>
        /// Replaced as a whole on each run when the payload has an inventory. Every element is a
        /// newly created ItemInstance wrapper around one SDK item, in the payload's order.
        /// </summary>
        [UIHint(UIHint.Variable)]
        [ArrayEditor(typeof(ItemInstance))]
        [Tooltip("Array of inventory items in the user's current inventory.")]
        public FsmArray inventory;

        /// <summary>
        /// VirtualCurrency_Keys and VirtualCurrency_Values are parallel: element i of each comes
        /// from the same dictionary entry. A balance is found by locating its code in the keys
        /// array and reading the same index in the values array.
        /// </summary>
        [ActionSection("Response Properties - Virtual Currency And Data")]
        [ArrayEditor(VariableType.String)]
        [Tooltip("Array of virtual currency balance(s) belonging to the user. Key of Key-Value Pair. (Read Only)")]
        public FsmArray VirtualCurrency_Keys;
        [ArrayEditor(VariableType.Int)]
        [Tooltip("Array of virtual currency balance(s) belonging to the user. Value of Key-Value Pair. (Read Only)")]
        public FsmArray VirtualCurrency_Values;
        /// <summary>
        /// The recharge key and value arrays are parallel in the same way. Both become empty arrays
        /// when the payload has balances but no recharge times.
        /// </summary>
        [ArrayEditor(VariableType.String)]
        [Tooltip("Array of remaining times and timestamps for virtual currencies. Key of Key-Value Pair. (Read Only)")]
        public FsmArray VirtualCurrencyRecharge_Keys;
        /// <summary>
        /// Each element is a new VirtualCurrencyRechargeTime wrapper around the SDK recharge record
        /// for the key at the same index.
        /// </summary>
        [UIHint(UIHint.Variable)]
        [ArrayEditor(typeof(VirtualCurrencyRechargeTime))]
        [Tooltip("Array of remaining times and timestamps for virtual currencies. Value of Key-Value Pair. (Read Only)")]
        public FsmArray VirtualCurrencyRecharge_Values;
        /// <summary>
        /// UserData keys and values are parallel arrays. userDataVersion is written in the same
        /// block, so it is only updated when UserData itself is present.
        /// </summary>
        [ArrayEditor(VariableType.String)]
        [Tooltip("User specific custom data. Key of Key-Value Pair. (Read Only)")]
        public FsmArray UserData_Keys;
        [UIHint(UIHint.Variable)]
        [ArrayEditor(typeof(UserDataRecord))]
        [Tooltip("User specific custom data. Value of Key-Value Pair. (Read Only)")]
        public FsmArray UserData_Values;
        [Tooltip("The version of the UserData that was returned. (Read Only)")]
        public FsmInt userDataVersion;
        /// <summary>
        /// Same layout as UserData: parallel arrays, with userReadOnlyDataVersion updated only when
        /// UserReadOnlyData is present.
        /// </summary>
        [ArrayEditor(VariableType.String)]
        [Tooltip("User specific read-only data. Key of Key-Value Pair. (Read Only)")]
        public FsmArray UserReadOnlyData_Keys;
        [UIHint(UIHint.Variable)]
        [ArrayEditor(typeof(UserDataRecord))]
        [Tooltip("User specific read-only data. Value of Key-Value Pair. (Read Only)")]
        public FsmArray UserReadOnlyData_Values;
        [Tooltip("The version of the Read-Only UserData that was returned. (Read Only)")]
        public FsmInt userReadOnlyDataVersion;

        /// <summary>
        /// Each element is a new wrapper around one SDK character record, in payload order.
        /// </summary>
        [ActionSection("Response Properties - Character Results And Player Stats")]
        [UIHint(UIHint.Variable)]
        [ArrayEditor(typeof(CharacterResult))]
        [Tooltip("List of characters for the user.")]
        public FsmArray characterList;
        /// <summary>
        /// One new wrapper per SDK character inventory, in payload order.
        /// </summary>
        [UIHint(UIHint.Variable)]
        [ArrayEditor(typeof(CharacterInventory))]
        [Tooltip("Inventories for each character for the user.")]
        public FsmArray characterInventories;
        /// <summary>
        /// TitleData keys and values are parallel string arrays built from one dictionary, so index
        /// i in both refers to the same entry.
        /// </summary>
        [ArrayEditor(VariableType.String)]
        [Tooltip("Title data for this title. Key of Key-Value Pair. (Read Only)")]
        public FsmArray TitleData_Keys;
        [ArrayEditor(VariableType.String)]
        [Tooltip("Title data for this title. Value of Key-Value Pair. (Read Only)")]
        public FsmArray TitleData_Values;
        /// <summary>
        /// One new StatisticValue wrapper per SDK statistic, in payload order.
        /// </summary>
        [UIHint(UIHint.Variable)]
        [ArrayEditor(typeof(StatisticValue))]
        [Tooltip("List of statistics for this player.")]
        public FsmArray playerStatistics;

        [ActionSection("Miscellaneous Properties")]
        [Tooltip("Gets the error string fired.")]
        public FsmString error;
        /// <summary>
        /// When true, OnEnter writes one success line to the Unity console after all sections are
        /// copied. Nothing is logged if an earlier step throws.
        /// </summary>
        [Tooltip("Turn on the provide the debug info.")]
        public bool log;
        [Tooltip("Fire this event when a Login error is received.")]
        public FsmEvent errorEvent;

        /// <summary>
        /// Runs the whole copy synchronously on state entry. Sections are written in a fixed order,
        /// so an exception partway through leaves the earlier variables updated, the later ones
        /// untouched, and Finish not reached.
        /// </summary>
        public override void OnEnter()
        {
            // A null inner payload throws at the first member read inside CopyAccountInfo, before
            // any variable is written.
            PlayFab.ClientModels.GetPlayerCombinedInfoResultPayload theInfoResultPayload = (infoResultPayload.Value as GetPlayerCombinedInfoResultPayload).getPlayerCombinedInfoResultPayload;
            CopyAccountInfo(theInfoResultPayload);

            // A null inventory leaves the variable as it was. An empty list still replaces it with
            // an empty array.
            if (theInfoResultPayload.UserInventory != null)
            {
                ItemInstance[] storeItemArray = new ItemInstance[theInfoResultPayload.UserInventory.Count];
                for (int i = 0; i < theInfoResultPayload.UserInventory.Count; i++)
                {
                    // Wrappers are made with CreateInstance, as Unity requires for
                    // ScriptableObject types. A new one is made for every item on every run.
                    storeItemArray[i] = ScriptableObject.CreateInstance<ItemInstance >();
                    storeItemArray[i].itemInstance = theInfoResultPayload.UserInventory[i];
                }
                inventory.Values = storeItemArray;
            }

            if (theInfoResultPayload.UserVirtualCurrency != null)
            {
                // A Dictionary's Keys and Values enumerate in the same order, which keeps the two
                // lists aligned. Example: balances {AA: 100, BB: 5} give keys [AA, BB] and values
                // [100, 5], so index 1 pairs BB with 5.
                List<string> listKeys = new List<string>(theInfoResultPayload.UserVirtualCurrency.Keys);
                List<int> listValues = new List<int>(theInfoResultPayload.UserVirtualCurrency.Values);

                // The recharge-time dictionary is read whenever the balances dictionary is
                // present. Without one, no currency recharges and the recharge arrays are empty.
                Dictionary<string, PlayFab.ClientModels.VirtualCurrencyRechargeTime> rechargeTimes = theInfoResultPayload.UserVirtualCurrencyRechargeTimes ?? new Dictionary<string, PlayFab.ClientModels.VirtualCurrencyRechargeTime>();
                List<string> listRechargeKeys = new List<string>(rechargeTimes.Keys);
                List<PlayFab.ClientModels.VirtualCurrencyRechargeTime> listRechargeValues = new List<PlayFab.ClientModels.VirtualCurrencyRechargeTime>(rechargeTimes.Values);

                // A string array can be stored as the object array directly because arrays of
                // reference types convert; the int balances below cannot.
                VirtualCurrency_Keys.Values = listKeys.ToArray();
                // FsmArray.Values is an object array, and an int array cannot be assigned to it.
                // Each balance is therefore boxed into a new object array one by one.
                VirtualCurrency_Values.Values = new object[listValues.Count];
                for (int i = 0; i < listValues.Count; i++)
                {
                    VirtualCurrency_Values.Values[i] = listValues[i];
                }

                VirtualCurrencyRecharge_Keys.Values = listRechargeKeys.ToArray();
                // The loop bound is the dictionary's Count, which equals the length of
                // listRechargeValues. Index i therefore reads the recharge time paired with key i.
                VirtualCurrencyRechargeTime[] rechargeValuesArray = new VirtualCurrencyRechargeTime[rechargeTimes.Count];
                for (int i = 0; i < rechargeTimes.Count; i++)
                {
                    rechargeValuesArray[i] = ScriptableObject.CreateInstance<VirtualCurrencyRechargeTime>();
                    rechargeValuesArray[i].virtualCurrencyRechargeTime = listRechargeValues[i];
                }
                VirtualCurrencyRecharge_Values.Values = rechargeValuesArray;
            }

            if (theInfoResultPayload.UserData != null)
            {
                // Keys and values come from the same dictionary, so storeArray[i] wraps the record
                // for key i.
                List<string> listKeys = new List<string>(theInfoResultPayload.UserData.Keys);
                List<PlayFab.ClientModels.UserDataRecord> listValues = new List<PlayFab.ClientModels.UserDataRecord>(theInfoResultPayload.UserData.Values);
                UserData_Keys.Values = listKeys.ToArray();
                UserDataRecord[] storeArray = new UserDataRecord[listValues.Count];
                for (int i = 0; i < listValues.Count; i++)
                {
                    storeArray[i] = ScriptableObject.CreateInstance<UserDataRecord>();
                    storeArray[i].userDataRecord = listValues[i];
                }
                UserData_Values.Values = storeArray;
                // Convert.ToInt32 turns the version into the int an FsmInt holds. A version above
                // Int32.MaxValue would throw OverflowException here, after the UserData arrays are
                // already written.
                userDataVersion.Value = System.Convert.ToInt32(theInfoResultPayload.UserDataVersion);
            }

            if (theInfoResultPayload.UserReadOnlyData != null)
            {
                // Handled exactly like UserData but into the read-only arrays. The two blocks are
                // independent, so either can be present without the other.
                List<string> listKeys = new List<string>(theInfoResultPayload.UserReadOnlyData.Keys);
                List<PlayFab.ClientModels.UserDataRecord> listValues = new List<PlayFab.ClientModels.UserDataRecord>(theInfoResultPayload.UserReadOnlyData.Values);
                UserReadOnlyData_Keys.Values = listKeys.ToArray();
                UserDataRecord[] storeArray = new UserDataRecord[listValues.Count];
                for (int i = 0; i < listValues.Count; i++)
                {
                    storeArray[i] = ScriptableObject.CreateInstance<UserDataRecord>();
                    storeArray[i].userDataRecord = listValues[i];
                }
                UserReadOnlyData_Values.Values = storeArray;
                // Converted the same way as userDataVersion, with the same overflow edge.
                userReadOnlyDataVersion.Value = System.Convert.ToInt32(theInfoResultPayload.UserReadOnlyDataVersion);
            }

            // Character lists, character inventories and statistics follow the inventory pattern:
            // skipped when null, otherwise replaced by an array of new wrappers.
            if (theInfoResultPayload.CharacterList != null)
            {
                CharacterResult[] storeArray = new CharacterResult[theInfoResultPayload.CharacterList.Count];
                for (int i = 0; i < theInfoResultPayload.CharacterList.Count; i++)
                {
                    storeArray[i] = ScriptableObject.CreateInstance<CharacterResult>();
                    storeArray[i].characterResult = theInfoResultPayload.CharacterList[i];
                }
                characterList.Values = storeArray;
            }

            if (theInfoResultPayload.CharacterInventories != null)
            {
                CharacterInventory[] storeArray = new CharacterInventory[theInfoResultPayload.CharacterInventories.Count];
                for (int i = 0; i < theInfoResultPayload.CharacterInventories.Count; i++)
                {
                    storeArray[i] = ScriptableObject.CreateInstance<CharacterInventory>();
                    storeArray[i].characterInventory = theInfoResultPayload.CharacterInventories[i];
                }
                characterInventories.Values = storeArray;
            }

            if (theInfoResultPayload.TitleData != null)
            {
                List<string> listKeys = new List<string>(theInfoResultPayload.TitleData.Keys);
                List<string> listValues = new List<string>(theInfoResultPayload.TitleData.Values);
                TitleData_Keys.Values = listKeys.ToArray();
                // Copied element by element into a new object array, giving each value the same
                // index as its key in TitleData_Keys.
                TitleData_Values.Values = new object[listValues.Count];
                for (int i = 0; i < listValues.Count; i++)
                {
                    TitleData_Values.Values[i] = listValues[i];
                }
            }

            if (theInfoResultPayload.PlayerStatistics != null)
            {
                StatisticValue[] storeArray = new StatisticValue[theInfoResultPayload.PlayerStatistics.Count];
                for (int i = 0; i < theInfoResultPayload.PlayerStatistics.Count; i++)
                {
                    storeArray[i] = ScriptableObject.CreateInstance<StatisticValue>();
                    storeArray[i].statisticValue = theInfoResultPayload.PlayerStatistics[i];
                }
                playerStatistics.Values = storeArray;
            }

            if (log)
            {
                Debug.Log("PVUELog - Getting User Combined Info was successful (Client)!");
            }

            // Finish ends this action in the frame it entered, letting the state move on once its
            // other actions are done.
            Finish();
        }

        /// <summary>
        /// Copies the account block field by field. Nothing is written when AccountInfo is null.
        /// Inside it, each sub-block (title, private and each linked account) is copied only when
        /// present, so an unlinked account leaves its variables unchanged.
        /// </summary>
        private void CopyAccountInfo(PlayFab.ClientModels.GetPlayerCombinedInfoResultPayload payload)
        {
            if (payload.AccountInfo != null)
            {
                accountInfoPlayFabID.Value = payload.AccountInfo.PlayFabId;
                // Timestamps become text through ToString, so their format follows the current
                // culture of the running device. A nullable with no value would give an empty
                // string.
                accountInfoCreated.Value = payload.AccountInfo.Created.ToString();
                accountInfoUserName.Value = payload.AccountInfo.Username;
                // The title info block is guarded like the linked-account blocks below.
                if (payload.AccountInfo.TitleInfo != null)
                {
                    titleInfoDisplayName.Value = payload.AccountInfo.TitleInfo.DisplayName;
                    // Values such as Origination are stored as the text their ToString gives; for
                    // an enum that is its name.
                    titleInfoOrigination.Value = payload.AccountInfo.TitleInfo.Origination.ToString();
                    titleInfoCreated.Value = payload.AccountInfo.TitleInfo.Created.ToString();
                    titleInfoFirstLogin.Value = payload.AccountInfo.TitleInfo.FirstLogin.ToString();
                    titleInfoLastLogin.Value = payload.AccountInfo.TitleInfo.LastLogin.ToString();
                    // An unset ban flag reads as not banned.
                    titleInfoIsBanned.Value = payload.AccountInfo.TitleInfo.isBanned.GetValueOrDefault();
                }
                if (payload.AccountInfo.PrivateInfo != null)
                {
                    privateInfoEmail.Value = payload.AccountInfo.PrivateInfo.Email;
                }
                if (payload.AccountInfo.FacebookInfo != null)
                {
                    facebookInfoID.Value = payload.AccountInfo.FacebookInfo.FacebookId;
                    facebookInfoName.Value = payload.AccountInfo.FacebookInfo.FullName;
                }
                if (payload.AccountInfo.SteamInfo != null)
                {
                    steamInfoID.Value = payload.AccountInfo.SteamInfo.SteamId;
                    steamInfoCountry.Value = payload.AccountInfo.SteamInfo.SteamCountry;
                    // Currency and activation status are stored as their ToString text, like
                    // Origination above.
                    steamInfoCurrency.Value = payload.AccountInfo.SteamInfo.SteamCurrency.ToString();
                    steamInfoActivation.Value = payload.AccountInfo.SteamInfo.SteamActivationStatus.ToString();
                }
                if (payload.AccountInfo.GameCenterInfo != null)
                {
                    gameCenterInfoID.Value = payload.AccountInfo.GameCenterInfo.GameCenterId;
                }
                if (payload.AccountInfo.IosDeviceInfo != null)
                {
                    iOSInfoDeviceID.Value = payload.AccountInfo.IosDeviceInfo.IosDeviceId;
                }
                if (payload.AccountInfo.AndroidDeviceInfo != null)
                {
                    androidInfoDeviceID.Value = payload.AccountInfo.AndroidDeviceInfo.AndroidDeviceId;
                }
                if (payload.AccountInfo.KongregateInfo != null)
                {
                    kongregateInfoID.Value = payload.AccountInfo.KongregateInfo.KongregateId;
                    kongregateInfoName.Value = payload.AccountInfo.KongregateInfo.KongregateName;
                }
                if (payload.AccountInfo.PsnInfo != null)
                {
                    PSNInfoAccountID.Value = payload.AccountInfo.PsnInfo.PsnAccountId;
                    PSNInfoOnlineID.Value = payload.AccountInfo.PsnInfo.PsnOnlineId;
                }
                if (payload.AccountInfo.GoogleInfo != null)
                {
                    googleInfoID.Value = payload.AccountInfo.GoogleInfo.GoogleId;
                    googleInfoEmail.Value = payload.AccountInfo.GoogleInfo.GoogleEmail;
                    googleInfoGender.Value = payload.AccountInfo.GoogleInfo.GoogleGender;
                    googleInfoLocale.Value = payload.AccountInfo.GoogleInfo.GoogleLocale;
                }
                if (payload.AccountInfo.XboxInfo != null)
                {
                    XBOXInfoID.Value = payload.AccountInfo.XboxInfo.XboxUserId;
                }
                if (payload.AccountInfo.CustomIdInfo != null)
                {
                    customIDInfoID.Value = payload.AccountInfo.CustomIdInfo.CustomId;
                }
            }
        }
    }
}
