/*
 * Builds PlayFab client request objects from values set in the PlayMaker inspector, and reads a
 * PlayFab account record back out into FSM variables. Each request-building action creates the
 * PlayFab model, fills it field by field, wraps it in a WeltaLin object made with
 * ScriptableObject.CreateInstance, and stores that wrapper in its output variable for later
 * actions to use. The purchase action does this once per item, so its parallel input arrays must
 * line up by index. The account-info action works the other way: it unwraps a stored record and
 * copies each section that is present into its own outputs. Every OnEnter finishes in the same
 * call in which it starts.
 */
using System.Collections.Generic;
using UnityEngine;
using HutongGames.PlayMaker;

using WeltaLin.ClientModels;
using PlayFab.ClientModels;

namespace HutongGames.PlayMaker.Actions
{
    #region Client Actions

    /// <summary>
    /// Sets the Request Properties of the Items Purchase.
    /// </summary>
    [ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Connected API")]
    [Tooltip("Sets the Request Properties of the Statistic Update.")]
    public class PVUEActionsClientSetItemsPurchaseRequestProperties : FsmStateAction
    {
        #region REQUEST PROPERTIES

        /// <summary>
        /// Drives the loop. One request is built per entry, and quantities, annotations and
        /// upgradeFromItems are read at the same positions, so each of them needs at least this
        /// many entries.
        /// </summary>
        [ActionSection("Request Properties")]

        [RequiredField]
        [Tooltip("Unique ItemId of the item to purchase.")]
        public FsmString[] itemIDs;

        /// <summary>
        /// Each value becomes an unsigned count in OnEnter, so it must be zero or positive.
        /// </summary>
        [RequiredField]
        [Tooltip("How many of this item to purchase.")]
        public FsmInt[] quantities;

        /// <summary>
        /// Not marked required, but it is still read once per item ID, so it needs an entry for
        /// every item.
        /// </summary>
        [Tooltip("Title-specific text concerning this purchase.")]
        public FsmString[] annotations;

        /// <summary>
        /// One holder per purchase item, each listing the strings for that item's UpgradeFromItems.
        /// A holder with an empty array gives an empty list.
        /// </summary>
        [ArrayEditor(VariableType.String)]
        [Tooltip("Items to be upgraded as a result of this purchase (upgraded items are hidden, as they are 'replaced' by the new items).")]
        public UpgradeFromItems[] upgradeFromItems;

        #endregion

        #region RESPONSE PROPERTIES

        /// <summary>
        /// Replaced as a whole on each entry by a new array of wrappers, in the same order as
        /// itemIDs.
        /// </summary>
        [ActionSection("Response Properties")]

        [UIHint(UIHint.Variable)]
        [ArrayEditor(typeof(WeltaLin.ClientModels.ItemPurchaseRequest))]
        [Tooltip("Statistics to return.")]
        public FsmArray items;

        #endregion

        #region MISC PROPERTIES

        [ActionSection("Miscellaneous Properties")]
        [Tooltip("Gets the error string fired.")]
        public FsmString error;
        [Tooltip("Turn on the provide the debug info.")]
        public bool log;
        [Tooltip("Fire this event when a Login error is received.")]
        public FsmEvent errorEvent;

        #endregion

        /// <summary>
        /// Builds all PlayFab requests first and wraps them in a second pass. If anything throws in
        /// the first pass, items is left as it was.
        /// </summary>
        public override void OnEnter()
        {
            // Holds the unwrapped PlayFab requests until every entry has been filled.
            List<PlayFab.ClientModels.ItemPurchaseRequest> clientRequests = new List<PlayFab.ClientModels.ItemPurchaseRequest>();
            // Worked example: two item IDs with quantities 1 and 3 give two requests, index 0 with
            // quantity 1 and index 1 with quantity 3.
            for (int i = 0; i < itemIDs.Length; i++)
            {
                // Each value is read as a string. The list is a fresh copy, so later edits to the
                // FsmArray do not reach the request.
                List<string> clientUpgradeFromItems = new List<string>(System.Array.ConvertAll(upgradeFromItems[i].upgradeFromItems.Values, value => value as string));
                // Exactly one Add per pass keeps the list index equal to i, which the assignments
                // below rely on.
                clientRequests.Add(new PlayFab.ClientModels.ItemPurchaseRequest());
                // Taken from the FsmString as it is. An empty ID is passed on without a check.
                clientRequests[i].ItemId = itemIDs[i].Value;
                // Convert.ToUInt32 checks the range of the int. For example, 5 becomes 5, but -1
                // throws OverflowException and stops the action partway through the list.
                clientRequests[i].Quantity = System.Convert.ToUInt32(quantities[i].Value);
                clientRequests[i].Annotation = annotations[i].Value;
                // Each request gets its own list instance, so different requests never share a
                // list.
                clientRequests[i].UpgradeFromItems = clientUpgradeFromItems;
            }

            // Sized from the list count, which equals itemIDs.Length. With no item IDs this is an
            // empty array, and items ends up empty.
            WeltaLin.ClientModels.ItemPurchaseRequest[] itemRequests = new WeltaLin.ClientModels.ItemPurchaseRequest[clientRequests.Count];
            for (int i = 0; i < clientRequests.Count; i++)
            {
                // A fresh wrapper is created on every run, so wrappers stored by an earlier run
                // are replaced, not reused.
                itemRequests[i] = ScriptableObject.CreateInstance<WeltaLin.ClientModels.ItemPurchaseRequest>();
                itemRequests[i].itemPurchaseRequest = clientRequests[i];
            }
             
            // Replaces the whole contents of the output array, dropping any earlier entries.
            items.Values = itemRequests;

            Finish();
        }

        /// <summary>
        /// Gives each purchase item its own string array in the inspector. Its position in the
        /// outer array matches the item ID it belongs to.
        /// </summary>
        public class UpgradeFromItems
        {
            /// <summary>
            /// Elements are converted with "as string", so any value that is not a string becomes a
            /// null entry in the request's list.
            /// </summary>
            [ArrayEditor(VariableType.String)]
            public FsmArray upgradeFromItems;
        }
    }

    /// <summary>
    /// Sets the Request Properties of the Player Combined Info Request.
    /// </summary>
    [ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Connected API")]
    [Tooltip("Sets the Request Properties of the Statistic Update.")]
    public class PVUEActionsClientSetGetPlayerCombinedInfoRequestParamsProperties : FsmStateAction
    {
        #region REQUEST PROPERTIES

        /// <summary>
        /// Each flag and key list is copied straight to the matching PlayFab field. Nothing here
        /// checks that a key list is paired with its enabling flag.
        /// </summary>
        [ActionSection("Request Properties")]

        [Tooltip("Whether to get the player's account Info. Defaults to false.")]
        public bool getUserInfo;
        [Tooltip("Whether to get the player's inventory. Defaults to false.")]
        public bool getUserInentory;
        [Tooltip("Whether to get the player's virtual currency balances. Defaults to false.")]
        public bool getUserVirtualCurrency;
        [Tooltip("Whether to get the player's custom data. Defaults to false.")]
        public bool getUserData;
        /// <summary>
        /// Copied into a new List, so an empty array becomes an empty list, not null.
        /// </summary>
        [Tooltip("Specific keys to search for in the custom data. Leave null to get all keys. Has no effect if UserDataKeys is false.")]
        public string[] userDataKeys;

        [RequiredField]
        [Tooltip("Whether to get the player's read only data. Defaults to false.")]
        public bool getUserReadOnlyData;
        [Tooltip("Specific keys to search for in the custom data. Leave null to get all keys. Has no effect if GetUserReadOnlyData is false.")]
        public string[] userReadOnlyDataKeys;

        [RequiredField]
        [Tooltip("Whether to get character inventories. Defaults to false.")]
        public bool getCharacterInventory;

        [RequiredField]
        [Tooltip("Whether to get the list of characters. Defaults to false.")]
        public bool getCharacterList;

        [RequiredField]
        [Tooltip("Whether to get title data. Defaults to false.")]
        public bool getTitleData;
        [Tooltip("Specific keys to search for in the custom data. Leave null to get all keys. Has no effect if GetTitleData is false.")]
        public string[] titleDataKeys;

        [RequiredField]
        [Tooltip("Whether to get player statistics. Defaults to false.")]
        public bool getPlayerStatistics;
        [Tooltip("Specific statistics to retrieve. Leave null to get all keys. Has no effect if GetPlayerStatistics is false")]
        public string[] playerStatisticNames;

        #endregion

        #region RESPONSE PROPERTIES

        /// <summary>
        /// Receives a new wrapper each time the state is entered. The wrapper stored by a previous
        /// run is not modified.
        /// </summary>
        [ActionSection("Response Properties")]


        [UIHint(UIHint.Variable)]
        [ObjectType(typeof(WeltaLin.ClientModels.GetPlayerCombinedInfoRequestParams))]
        [Tooltip("Player Combined Info Request to return.")]
        public FsmObject infoRequestParameters;

        #endregion

        #region MISC PROPERTIES

        [ActionSection("Miscellaneous Properties")]
        [Tooltip("Gets the error string fired.")]
        public FsmString error;
        [Tooltip("Turn on the provide the debug info.")]
        public bool log;
        [Tooltip("Fire this event when a Login error is received.")]
        public FsmEvent errorEvent;

        #endregion

        /// <summary>
        /// Copies every field in one pass, then wraps and stores the result. No field depends on
        /// another, so their order among themselves does not matter.
        /// </summary>
        public override void OnEnter()
        {
            // A new PlayFab model on every run, so no setting carries over from an earlier entry.
            PlayFab.ClientModels.GetPlayerCombinedInfoRequestParams clientRequestParameters = new PlayFab.ClientModels.GetPlayerCombinedInfoRequestParams();

            clientRequestParameters.GetUserAccountInfo = getUserInfo;
            clientRequestParameters.GetUserInventory = getUserInentory;
            clientRequestParameters.GetUserVirtualCurrency = getUserVirtualCurrency;
            clientRequestParameters.GetUserData = getUserData;
            // The key array is copied, so later edits to the inspector array do not change a
            // request that has already been built.
            clientRequestParameters.UserDataKeys = new List<string>(userDataKeys);
            clientRequestParameters.GetUserReadOnlyData = getUserReadOnlyData;
            clientRequestParameters.UserReadOnlyDataKeys = new List<string>(userReadOnlyDataKeys);
            clientRequestParameters.GetCharacterInventories = getCharacterInventory;
            clientRequestParameters.GetCharacterList = getCharacterList;
            clientRequestParameters.GetTitleData = getTitleData;
            clientRequestParameters.TitleDataKeys = new List<string>(titleDataKeys);
            clientRequestParameters.GetPlayerStatistics = getPlayerStatistics;
            clientRequestParameters.PlayerStatisticNames = new List<string>(playerStatisticNames);

            // Created through CreateInstance because the wrapper is a ScriptableObject, which
            // Unity expects to be made this way rather than with new.
            WeltaLin.ClientModels.GetPlayerCombinedInfoRequestParams infoParameters = ScriptableObject.CreateInstance<WeltaLin.ClientModels.GetPlayerCombinedInfoRequestParams>();
            infoParameters.getPlayerCombinedInfoRequestParams = clientRequestParameters;
            // Assigned only after the model is fully filled, so the variable never holds a partly
            // built request.
            infoRequestParameters.Value = infoParameters;

            Finish();
        }
    }

    /// <summary>
    /// Sets the Request Properties of the Player Combined Info Request.
    /// </summary>
    [ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Connected API")]
    [Tooltip("Sets the Request Properties of the Statistic Update.")]
    public class PVUEActionsClientSetPlayerCombinedInfoRequestParamsProperties : FsmStateAction
    {
        #region REQUEST PROPERTIES

        /// <summary>
        /// Inputs match the previous action one for one. Each key array goes to a List constructor,
        /// which throws ArgumentNullException on null, so the arrays must exist even when they are
        /// empty.
        /// </summary>
        [ActionSection("Request Properties")]

        [Tooltip("Whether to get the player's account Info. Defaults to false.")]
        public bool getUserInfo;
        [Tooltip("Whether to get the player's inventory. Defaults to false.")]
        public bool getUserInentory;
        [Tooltip("Whether to get the player's virtual currency balances. Defaults to false.")]
        public bool getUserVirtualCurrency;
        [Tooltip("Whether to get the player's custom data. Defaults to false.")]
        public bool getUserData;
        [Tooltip("Specific keys to search for in the custom data. Leave null to get all keys. Has no effect if UserDataKeys is false.")]
        public string[] userDataKeys;

        [RequiredField]
        [Tooltip("Whether to get the player's read only data. Defaults to false.")]
        public bool getUserReadOnlyData;
        [Tooltip("Specific keys to search for in the custom data. Leave null to get all keys. Has no effect if GetUserReadOnlyData is false.")]
        public string[] userReadOnlyDataKeys;

        [RequiredField]
        [Tooltip("Whether to get character inventories. Defaults to false.")]
        public bool getCharacterInventory;

        [RequiredField]
        [Tooltip("Whether to get the list of characters. Defaults to false.")]
        public bool getCharacterList;

        [RequiredField]
        [Tooltip("Whether to get title data. Defaults to false.")]
        public bool getTitleData;
        [Tooltip("Specific keys to search for in the custom data. Leave null to get all keys. Has no effect if GetTitleData is false.")]
        public string[] titleDataKeys;

        [RequiredField]
        [Tooltip("Whether to get player statistics. Defaults to false.")]
        public bool getPlayerStatistics;
        [Tooltip("Specific statistics to retrieve. Leave null to get all keys. Has no effect if GetPlayerStatistics is false")]
        public string[] playerStatisticNames;

        #endregion

        #region RESPONSE PROPERTIES

        [ActionSection("Response Properties")]

        [UIHint(UIHint.Variable)]
        [ObjectType(typeof(WeltaLin.ClientModels.GetPlayerCombinedInfoRequestParams))]
        [Tooltip("Player Combined Info Request to return.")]
        public FsmObject infoRequestParameters;

        #endregion

        #region MISC PROPERTIES

        [ActionSection("Miscellaneous Properties")]
        [Tooltip("Gets the error string fired.")]
        public FsmString error;
        [Tooltip("Turn on the provide the debug info.")]
        public bool log;
        [Tooltip("Fire this event when a Login error is received.")]
        public FsmEvent errorEvent;

        #endregion

        /// <summary>
        /// Builds the same parameter set as the "SetGet" action, field for field.
        /// </summary>
        public override void OnEnter()
        {
            // Fills a fresh PlayFab parameter object each run. The flags are plain bools, so an
            // unticked box sends false rather than leaving the field unset.
            PlayFab.ClientModels.GetPlayerCombinedInfoRequestParams requestParameters = new PlayFab.ClientModels.GetPlayerCombinedInfoRequestParams();

            requestParameters.GetUserAccountInfo = getUserInfo;
            requestParameters.GetUserInventory = getUserInentory;
            requestParameters.GetUserVirtualCurrency = getUserVirtualCurrency;
            requestParameters.GetUserData = getUserData;
            // An empty inspector array gives an empty key list here. Its effect still depends on
            // GetUserData being set above.
            requestParameters.UserDataKeys = new List<string>(userDataKeys);
            requestParameters.GetUserReadOnlyData = getUserReadOnlyData;
            requestParameters.UserReadOnlyDataKeys = new List<string>(userReadOnlyDataKeys);
            requestParameters.GetCharacterInventories = getCharacterInventory;
            requestParameters.GetCharacterList = getCharacterList;
            requestParameters.GetTitleData = getTitleData;
            requestParameters.TitleDataKeys = new List<string>(titleDataKeys);
            requestParameters.GetPlayerStatistics = getPlayerStatistics;
            requestParameters.PlayerStatisticNames = new List<string>(playerStatisticNames);

            // A new wrapper every run. The PlayFab model is attached by reference, not copied.
            WeltaLin.ClientModels.GetPlayerCombinedInfoRequestParams parametersHolder = ScriptableObject.CreateInstance<WeltaLin.ClientModels.GetPlayerCombinedInfoRequestParams>();
            parametersHolder.getPlayerCombinedInfoRequestParams = requestParameters;
            // Replaces whatever wrapper the variable held before.
            infoRequestParameters.Value = parametersHolder;

            Finish();
        }
    }

    #endregion

    #region Connected Actions

    /// <summary>
    /// Retrieves the User Account Info properties.
    /// </summary>
    [ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Connected API")]
    [Tooltip("Adds playfab username/password auth to an existing semi-anonymous account created via a 3rd party auth method.")]
    public class PVUEActionsClientGetUserAccountInfoProperties : FsmStateAction
    {
        #region REQUEST PROPERTIES

        /// <summary>
        /// Read only. This action changes neither the wrapper nor the record inside it.
        /// </summary>
        [ActionSection("Request Properties")]

        [UIHint(UIHint.Variable)]
        [ObjectType(typeof(WeltaLin.ClientModels.UserAccountInfo))]
        [Tooltip("Flags for which pieces of info to return for the user.")]
        public FsmObject userInfo;

        #endregion

        #region RESPONSE PROPERTIES

        /// <summary>
        /// Outputs are filled section by section. A section missing from the record leaves its
        /// outputs untouched, so they may still hold values from an earlier run.
        /// </summary>
        [ActionSection("Response Properties")]
        [Tooltip("Unique identifier for the user account. (Read Only)")]
        public FsmString playFabID;
        [Tooltip("Timestamp indicating when the user account was created. (Read Only)")]
        public FsmString created;
        [Tooltip("User account name in the PlayFab service. (Read Only)")]
        public FsmString userName;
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
        [Tooltip("User Twitch account information, if a Twitch account has been linked. Twitch ID. (Read Only)")]
        public FsmString twitchID;
        [Tooltip("User Twitch account information, if a Twitch account has been linked. Twitch User Name. (Read Only)")]
        public FsmString twitchUsername;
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

        #endregion

        #region MISC PROPERTIES

        [ActionSection("Miscellaneous Properties")]
        [Tooltip("Gets the error string fired.")]
        public FsmString error;
        [Tooltip("Turn on the provide the debug info.")]
        public bool log;
        [Tooltip("Fire this event when a Login error is received.")]
        public FsmEvent errorEvent;

        #endregion

        public override void OnEnter()
        {
            // The variable must hold a WeltaLin UserAccountInfo wrapper; otherwise the cast yields
            // null and this line throws.
            PlayFab.ClientModels.UserAccountInfo accountInfo = (userInfo.Value as WeltaLin.ClientModels.UserAccountInfo).userAccountInfo;

            // The top-level fields are read without a null check on the record's sections, because
            // they belong to the record itself.
            playFabID.Value = accountInfo.PlayFabId;
            // Timestamps are turned into text with ToString, so their format depends on the
            // current culture settings.
            created.Value = accountInfo.Created.ToString();
            userName.Value = accountInfo.Username;

            // Title Info
            if (accountInfo.TitleInfo != null)
            {
                // Each section has its own null guard, so a missing section skips only its own
                // outputs and the rest are still filled.
                titleInfoDisplayName.Value = accountInfo.TitleInfo.DisplayName;
                titleInfoOrigination.Value = accountInfo.TitleInfo.Origination.ToString();
                titleInfoCreated.Value = accountInfo.TitleInfo.Created.ToString();
                titleInfoFirstLogin.Value = accountInfo.TitleInfo.FirstLogin.ToString();
                // Both login times are stored as text, so compare them on the record, not in these
                // strings.
                titleInfoLastLogin.Value = accountInfo.TitleInfo.LastLogin.ToString();
                // isBanned is a nullable bool; an unset flag reads as not banned.
                titleInfoIsBanned.Value = accountInfo.TitleInfo.isBanned.GetValueOrDefault();
            }

            // Private Info
            if (accountInfo.PrivateInfo != null)
            {
                // Filled only when the private section is present. Otherwise the email output
                // keeps its old value.
                privateInfoEmail.Value = accountInfo.PrivateInfo.Email;
            }

            // FacebookInfo
            if (accountInfo.FacebookInfo != null)
            {
                // The ID and name come from one section, so they are always set together or not at
                // all.
                facebookInfoID.Value = accountInfo.FacebookInfo.FacebookId;
                facebookInfoName.Value = accountInfo.FacebookInfo.FullName;
            }

            // Steam Info
            if (accountInfo.SteamInfo != null)
            {
                steamInfoID.Value = accountInfo.SteamInfo.SteamId;
                steamInfoCountry.Value = accountInfo.SteamInfo.SteamCountry;
                // Currency and activation status are converted to text with ToString, so these
                // outputs are strings, not typed values.
                steamInfoCurrency.Value = accountInfo.SteamInfo.SteamCurrency.ToString();
                steamInfoActivation.Value = accountInfo.SteamInfo.SteamActivationStatus.ToString();
            }

            // GameCenterInfo
            if (accountInfo.GameCenterInfo != null)
            {
                gameCenterInfoID.Value = accountInfo.GameCenterInfo.GameCenterId;
            }

            // IOSInfo
            if (accountInfo.IosDeviceInfo != null)
            {
                iOSInfoDeviceID.Value = accountInfo.IosDeviceInfo.IosDeviceId;
            }

            // AndroidDeviceInfo
            if (accountInfo.AndroidDeviceInfo != null)
            {
                androidInfoDeviceID.Value = accountInfo.AndroidDeviceInfo.AndroidDeviceId;
            }

            // KongregateInfo
            if (accountInfo.KongregateInfo != null)
            {
                kongregateInfoID.Value = accountInfo.KongregateInfo.KongregateId;
                kongregateInfoName.Value = accountInfo.KongregateInfo.KongregateName;
            }

            // TwitchInfo
            if (accountInfo.TwitchInfo != null)
            {
                twitchID.Value = accountInfo.TwitchInfo.TwitchId;
                twitchUsername.Value = accountInfo.TwitchInfo.TwitchUserName;
            }

            // PSNIfo
            if (accountInfo.PsnInfo != null)
            {
                // The account ID and online ID are written as a pair from the same section.
                PSNInfoAccountID.Value = accountInfo.PsnInfo.PsnAccountId;
                PSNInfoOnlineID.Value = accountInfo.PsnInfo.PsnOnlineId;
            }

            // GoogleInfo
            if (accountInfo.GoogleInfo != null)
            {
                // All four Google outputs are set together. A record without this section leaves
                // all four as they were.
                googleInfoID.Value = accountInfo.GoogleInfo.GoogleId;
                googleInfoEmail.Value = accountInfo.GoogleInfo.GoogleEmail;
                googleInfoGender.Value = accountInfo.GoogleInfo.GoogleGender;
                googleInfoLocale.Value = accountInfo.GoogleInfo.GoogleLocale;
            }

            // XBoxInfo
            if (accountInfo.XboxInfo != null)
            {
                XBOXInfoID.Value = accountInfo.XboxInfo.XboxUserId;
            }

            // CustomIDInfo
            if (accountInfo.CustomIdInfo != null)
            {
                // Last section copied. Once it is done, every present section has been written.
                customIDInfoID.Value = accountInfo.CustomIdInfo.CustomId;
            }


            // Log
            if (log)
            {
                // Logged only after every section has been copied. With log off the action writes
                // nothing to the console.
                Debug.Log("PVUELog - Getting User Account Info Properties was successful (Client)!");
            }

            // Reached only when every read above succeeded.
            Finish();
        }
    }

    #endregion
}
