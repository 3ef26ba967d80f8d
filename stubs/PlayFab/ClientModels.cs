// Stand-in for PlayFab's Unity client SDK: the request, result and model classes of the client API,
// with only the members that the actions in src/ set or read, typed as they use them.
using System;
using System.Collections.Generic;

namespace PlayFab.ClientModels
{
    public enum UserDataPermission { Private, Public }

    /// <summary>
    /// Only EUWest exists in this stub, while the SDK's Region enum also names its other server
    /// regions, so no other region can be represented here.
    /// </summary>
    public enum Region { EUWest }

    /// <summary>
    /// The SDK's TradeStatus also has states such as Invalid, Opening, Accepting and Accepted; this
    /// stub keeps only Open, Filled and Cancelled.
    /// </summary>
    public enum TradeStatus { Open, Filled, Cancelled }

    public enum StatisticVersionArchivalStatus { NotScheduled, Scheduled, Queued, InProgress, Complete }

    public class CartItem
    {
        public string Description;
        public string DisplayName;
        public string ItemClass;
        public string ItemId;
        public string ItemInstanceId;
        public Dictionary<string, uint> RealCurrencyPrices;
        public Dictionary<string, uint> VCAmount;
        public Dictionary<string, uint> VirtualCurrencyPrices;
    }

    /// <summary>
    /// The SDK's CatalogItem also carries fields such as CustomData and the limited-edition
    /// settings, which this stub leaves out.
    /// </summary>
    public class CatalogItem
    {
        public CatalogItemBundleInfo Bundle;
        public bool CanBecomeCharacter;
        public string CatalogVersion;
        public CatalogItemConsumableInfo Consumable;
        public CatalogItemContainerInfo Container;
        public string Description;
        public string DisplayName;
        public bool IsStackable;
        public bool IsTradable;
        public string ItemClass;
        public string ItemId;
        public string ItemImageUrl;
        public Dictionary<string, uint> RealCurrencyPrices;
        public List<string> Tags;
        public Dictionary<string, uint> VirtualCurrencyPrices;
    }

    public class CatalogItemBundleInfo
    {
        public List<string> BundledItems;
        public List<string> BundledResultTables;
        public Dictionary<string, uint> BundledVirtualCurrencies;
    }

    public class CatalogItemConsumableInfo
    {
        public uint? UsageCount;
        public uint? UsagePeriod;
        public string UsagePeriodGroup;
    }

    public class CatalogItemContainerInfo
    {
        public List<string> ItemContents;
        public string KeyItemId;
        public List<string> ResultTableContents;
        public Dictionary<string, uint> VirtualCurrencyContents;
    }

    public class CharacterInventory
    {
        public string CharacterId;
        public List<ItemInstance> Inventory;
    }

    public class CharacterLeaderboardEntry
    {
        public string CharacterId;
        public string CharacterName;
        public string CharacterType;
        public string DisplayName;
        public string PlayFabId;
        public int Position;
        public int StatValue;
    }

    public class CharacterResult
    {
        public string CharacterId;
        public string CharacterName;
        public string CharacterType;
    }

    public class FriendInfo
    {
        public string FriendPlayFabId;
        public List<string> Tags;
        public string TitleDisplayName;
        public string Username;
    }

    public class GetPlayerCombinedInfoRequestParams
    {
        public bool GetCharacterInventories;
        public bool GetCharacterList;
        public bool GetPlayerStatistics;
        public bool GetTitleData;
        public bool GetUserAccountInfo;
        public bool GetUserData;
        public bool GetUserInventory;
        public bool GetUserReadOnlyData;
        public bool GetUserVirtualCurrency;
        public List<string> PlayerStatisticNames;
        public List<string> TitleDataKeys;
        public List<string> UserDataKeys;
        public List<string> UserReadOnlyDataKeys;
    }

    public class GetPlayerCombinedInfoResultPayload
    {
        public UserAccountInfo AccountInfo;
        public List<CharacterInventory> CharacterInventories;
        public List<CharacterResult> CharacterList;
        public List<StatisticValue> PlayerStatistics;
        public Dictionary<string, string> TitleData;
        public Dictionary<string, UserDataRecord> UserData;
        public uint UserDataVersion;
        public List<ItemInstance> UserInventory;
        public Dictionary<string, UserDataRecord> UserReadOnlyData;
        public uint UserReadOnlyDataVersion;
        public Dictionary<string, int> UserVirtualCurrency;
        public Dictionary<string, VirtualCurrencyRechargeTime> UserVirtualCurrencyRechargeTimes;
    }

    public class ItemInstance
    {
        public string Annotation;
        public List<string> BundleContents;
        public string BundleParent;
        public string CatalogVersion;
        public Dictionary<string, string> CustomData;
        public string DisplayName;
        public DateTime? Expiration;
        public string ItemClass;
        public string ItemId;
        public string ItemInstanceId;
        public DateTime? PurchaseDate;
        public int? RemainingUses;
        public string UnitCurrency;
        public uint UnitPrice;
        public int? UsesIncrementedBy;
    }

    public class ItemPurchaseRequest
    {
        public string Annotation;
        public string ItemId;
        public uint Quantity;
        public List<string> UpgradeFromItems;
    }

    public class LogStatement
    {
        public object Data;
        public string Level;
        public string Message;
    }

    public class PaymentOption
    {
        public string Currency;
        public uint Price;
        public string ProviderName;
        public uint StoreCredit;
    }

    public class PlayerLeaderboardEntry
    {
        public string DisplayName;
        public string PlayFabId;
        public int Position;
        public int StatValue;
    }

    public class PlayerStatisticVersion
    {
        public DateTime ActivationTime;
        public string ArchiveDownloadUrl;
        public StatisticVersionArchivalStatus? ArchiveStatus;
        public DateTime? DeactivationTime;
        public DateTime? ScheduledActivationTime;
        public DateTime? ScheduledDeactivationTime;
        public string StatisticName;
        public uint Version;
    }

    public class RegionInfo
    {
        public bool Available;
        public string Name;
        public string PingUrl;
        public Region Region;
    }

    public class SharedGroupDataRecord
    {
        public DateTime LastUpdated;
        public string LastUpdatedBy;
        public UserDataPermission? Permission;
        public string Value;
    }

    public class StatisticNameVersion
    {
        public string StatisticName;
        public uint Version;
    }

    public class StatisticUpdate
    {
        public string StatisticName;
        public int Value;
        public uint? Version;
    }

    public class StatisticValue
    {
        public string StatisticName;
        public int Value;
        public uint Version;
    }

    public class StoreItem
    {
        public string ItemId;
        public Dictionary<string, uint> RealCurrencyPrices;
        public Dictionary<string, uint> VirtualCurrencyPrices;
    }

    public class TitleNewsItem
    {
        public string Body;
        public string NewsId;
        public DateTime Timestamp;
        public string Title;
    }

    public class TradeInfo
    {
        public List<string> AcceptedInventoryInstanceIds;
        public string AcceptedPlayerId;
        public List<string> AllowedPlayerIds;
        public DateTime? CancelledAt;
        public DateTime? FilledAt;
        public DateTime? InvalidatedAt;
        public List<string> OfferedCatalogItemIds;
        public List<string> OfferedInventoryInstanceIds;
        public string OfferingPlayerId;
        public DateTime? OpenedAt;
        public List<string> RequestedCatalogItemIds;
        public TradeStatus? Status;
        public string TradeId;
    }

    public class TwitchPlayFabIdPair
    {
        public string PlayFabId;
        public string TwitchId;
    }

    public class UserAccountInfo
    {
        public UserAndroidDeviceInfo AndroidDeviceInfo;
        public DateTime Created;
        public UserCustomIdInfo CustomIdInfo;
        public UserFacebookInfo FacebookInfo;
        public UserGameCenterInfo GameCenterInfo;
        public UserGoogleInfo GoogleInfo;
        public UserIosDeviceInfo IosDeviceInfo;
        public UserKongregateInfo KongregateInfo;
        public string PlayFabId;
        public UserPrivateAccountInfo PrivateInfo;
        public UserPsnInfo PsnInfo;
        public UserSteamInfo SteamInfo;
        public UserTitleInfo TitleInfo;
        public UserTwitchInfo TwitchInfo;
        public string Username;
        public UserXboxInfo XboxInfo;
    }

    public class UserAndroidDeviceInfo
    {
        public string AndroidDeviceId;
    }

    public class UserCustomIdInfo
    {
        public string CustomId;
    }

    public class UserFacebookInfo
    {
        public string FacebookId;
        public string FullName;
    }

    public class UserGameCenterInfo
    {
        public string GameCenterId;
    }

    public class UserGoogleInfo
    {
        public string GoogleEmail;
        public string GoogleGender;
        public string GoogleId;
        public string GoogleLocale;
    }

    public class UserIosDeviceInfo
    {
        public string IosDeviceId;
    }

    public class UserKongregateInfo
    {
        public string KongregateId;
        public string KongregateName;
    }

    public class UserPrivateAccountInfo
    {
        public string Email;
    }

    public class UserPsnInfo
    {
        public string PsnAccountId;
        public string PsnOnlineId;
    }

    public class UserSteamInfo
    {
        public string SteamActivationStatus;
        public string SteamCountry;
        public string SteamCurrency;
        public string SteamId;
    }

    public class UserTitleInfo
    {
        public DateTime Created;
        public string DisplayName;
        public DateTime? FirstLogin;
        public bool? isBanned;
        public DateTime? LastLogin;
        public string Origination;
    }

    public class UserTwitchInfo
    {
        public string TwitchId;
        public string TwitchUserName;
    }

    public class UserXboxInfo
    {
        public string XboxUserId;
    }

    public class UserDataRecord
    {
        public DateTime LastUpdated;
        public UserDataPermission? Permission;
        public string Value;
    }

    public class UserSettings
    {
        public bool NeedsAttribution;
    }

    public class VirtualCurrencyRechargeTime
    {
        public int RechargeMax;
        public DateTime RechargeTime;
        public int SecondsToRecharge;
    }

    public class AcceptTradeRequest
    {
        public List<string> AcceptedInventoryInstanceIds;
        public string OfferingPlayerId;
        public string TradeId;
    }

    public class AcceptTradeResponse
    {
        public TradeInfo Trade;
    }

    public class AddFriendRequest
    {
        public string FriendEmail;
        public string FriendPlayFabId;
        public string FriendTitleDisplayName;
        public string FriendUsername;
    }

    public class AddFriendResult
    {
        public bool Created;
    }

    public class AddSharedGroupMembersRequest
    {
        public List<string> PlayFabIds;
        public string SharedGroupId;
    }

    public class AddSharedGroupMembersResult
    {
    }

    public class AddUserVirtualCurrencyRequest
    {
        public int Amount;
        public string VirtualCurrency;
    }

    public class AndroidDevicePushNotificationRegistrationRequest
    {
        public string ConfirmationMessage;
        public string DeviceToken;
        public bool? SendPushNotificationConfirmation;
    }

    public class AndroidDevicePushNotificationRegistrationResult
    {
    }

    public class AttributeInstallRequest
    {
        public string Adid;
        public string Idfa;
    }

    public class AttributeInstallResult
    {
    }

    public class CancelTradeRequest
    {
        public string TradeId;
    }

    public class CancelTradeResponse
    {
        public TradeInfo Trade;
    }

    public class ConfirmPurchaseRequest
    {
        public string OrderId;
    }

    public class ConfirmPurchaseResult
    {
        public List<ItemInstance> Items;
        public string OrderId;
        public DateTime PurchaseDate;
    }

    public class ConsumeItemRequest
    {
        public string CharacterId;
        public int ConsumeCount;
        public string ItemInstanceId;
    }

    public class ConsumeItemResult
    {
        public string ItemInstanceId;
        public int RemainingUses;
    }

    public class CreateSharedGroupRequest
    {
        public string SharedGroupId;
    }

    public class CreateSharedGroupResult
    {
        public string SharedGroupId;
    }

    public class GetCatalogItemsRequest
    {
        public string CatalogVersion;
    }

    public class GetCatalogItemsResult
    {
        public List<CatalogItem> Catalog;
    }

    public class GetCharacterDataRequest
    {
        public string CharacterId;
        public uint? IfChangedFromDataVersion;
        public List<string> Keys;
        public string PlayFabId;
    }

    public class GetCharacterDataResult
    {
        public string CharacterId;
        public Dictionary<string, UserDataRecord> Data;
        public uint DataVersion;
    }

    public class GetCharacterInventoryRequest
    {
        public string CatalogVersion;
        public string CharacterId;
    }

    public class GetCharacterInventoryResult
    {
        public string CharacterId;
        public List<ItemInstance> Inventory;
        public Dictionary<string, int> VirtualCurrency;
        public Dictionary<string, VirtualCurrencyRechargeTime> VirtualCurrencyRechargeTimes;
    }

    public class GetCharacterLeaderboardRequest
    {
        public string CharacterType;
        public int? MaxResultsCount;
        public int StartPosition;
        public string StatisticName;
    }

    public class GetCharacterLeaderboardResult
    {
        public List<CharacterLeaderboardEntry> Leaderboard;
    }

    public class GetCharacterStatisticsRequest
    {
        public string CharacterId;
    }

    public class GetCharacterStatisticsResult
    {
        public Dictionary<string, int> CharacterStatistics;
    }

    public class GetContentDownloadUrlRequest
    {
        public string HttpMethod;
        public string Key;
        public bool? ThruCDN;
    }

    public class GetContentDownloadUrlResult
    {
        public string URL;
    }

    public class GetFriendLeaderboardAroundPlayerRequest
    {
        public bool? IncludeFacebookFriends;
        public bool? IncludeSteamFriends;
        public int? MaxResultsCount;
        public string PlayFabId;
        public string StatisticName;
    }

    public class GetFriendLeaderboardAroundPlayerResult
    {
        public List<PlayerLeaderboardEntry> Leaderboard;
    }

    public class GetFriendLeaderboardRequest
    {
        public bool? IncludeFacebookFriends;
        public bool? IncludeSteamFriends;
        public int? MaxResultsCount;
        public int StartPosition;
        public string StatisticName;
    }

    public class GetFriendsListRequest
    {
        public bool? IncludeFacebookFriends;
        public bool? IncludeSteamFriends;
    }

    public class GetFriendsListResult
    {
        public List<FriendInfo> Friends;
    }

    public class GetLeaderboardAroundCharacterRequest
    {
        public string CharacterId;
        public string CharacterType;
        public int? MaxResultsCount;
        public string StatisticName;
    }

    public class GetLeaderboardAroundCharacterResult
    {
        public List<CharacterLeaderboardEntry> Leaderboard;
    }

    public class GetLeaderboardAroundPlayerRequest
    {
        public int? MaxResultsCount;
        public string PlayFabId;
        public string StatisticName;
    }

    public class GetLeaderboardAroundPlayerResult
    {
        public List<PlayerLeaderboardEntry> Leaderboard;
    }

    public class GetLeaderboardForUsersCharactersRequest
    {
        public int MaxResultsCount;
        public string StatisticName;
    }

    public class GetLeaderboardForUsersCharactersResult
    {
        public List<CharacterLeaderboardEntry> Leaderboard;
    }

    public class GetLeaderboardRequest
    {
        public int? MaxResultsCount;
        public int StartPosition;
        public string StatisticName;
    }

    public class GetLeaderboardResult
    {
        public List<PlayerLeaderboardEntry> Leaderboard;
    }

    public class GetPhotonAuthenticationTokenRequest
    {
        public string PhotonApplicationId;
    }

    public class GetPhotonAuthenticationTokenResult
    {
        public string PhotonCustomAuthenticationToken;
    }

    public class GetPlayFabIDsFromTwitchIDsRequest
    {
        public List<string> TwitchIds;
    }

    public class GetPlayFabIDsFromTwitchIDsResult
    {
        public List<TwitchPlayFabIdPair> Data;
    }

    public class GetPlayerStatisticVersionsRequest
    {
        public string StatisticName;
    }

    public class GetPlayerStatisticVersionsResult
    {
        public List<PlayerStatisticVersion> StatisticVersions;
    }

    public class GetPlayerStatisticsRequest
    {
        public List<StatisticNameVersion> StatisticNameVersions;
        public List<string> StatisticNames;
    }

    public class GetPlayerStatisticsResult
    {
        public List<StatisticValue> Statistics;
    }

    public class GetPlayerTagsRequest
    {
        public string Namespace;
        public string PlayFabId;
    }

    public class GetPlayerTagsResult
    {
        public string PlayFabId;
        public List<string> Tags;
    }

    public class GetPlayerTradesRequest
    {
        public TradeStatus? StatusFilter;
    }

    public class GetPlayerTradesResponse
    {
        public List<TradeInfo> AcceptedTrades;
        public List<TradeInfo> OpenedTrades;
    }

    public class GetPublisherDataRequest
    {
        public List<string> Keys;
    }

    public class GetPublisherDataResult
    {
        public Dictionary<string, string> Data;
    }

    public class GetPurchaseRequest
    {
        public string OrderId;
    }

    public class GetPurchaseResult
    {
        public string OrderId;
        public string PaymentProvider;
        public DateTime PurchaseDate;
        public string TransactionId;
        public string TransactionStatus;
    }

    public class GetSharedGroupDataRequest
    {
        public bool? GetMembers;
        public List<string> Keys;
        public string SharedGroupId;
    }

    public class GetSharedGroupDataResult
    {
        public Dictionary<string, SharedGroupDataRecord> Data;
        public List<string> Members;
    }

    public class GetStoreItemsRequest
    {
        public string CatalogVersion;
        public string StoreId;
    }

    public class GetStoreItemsResult
    {
        public List<StoreItem> Store;
    }

    public class GetTimeRequest
    {
    }

    public class GetTimeResult
    {
        public DateTime Time;
    }

    public class GetTitleDataRequest
    {
        public List<string> Keys;
    }

    public class GetTitleDataResult
    {
        public Dictionary<string, string> Data;
    }

    public class GetTitleNewsRequest
    {
        public int? Count;
    }

    public class GetTitleNewsResult
    {
        public List<TitleNewsItem> News;
    }

    public class GetTradeStatusRequest
    {
        public string OfferingPlayerId;
        public string TradeId;
    }

    public class GetTradeStatusResponse
    {
        public TradeInfo Trade;
    }

    public class GetUserDataRequest
    {
        public uint? IfChangedFromDataVersion;
        public List<string> Keys;
        public string PlayFabId;
    }

    public class GetUserDataResult
    {
        public Dictionary<string, UserDataRecord> Data;
        public uint DataVersion;
    }

    public class GetUserInventoryRequest
    {
    }

    public class GetUserInventoryResult
    {
        public List<ItemInstance> Inventory;
        public Dictionary<string, int> VirtualCurrency;
        public Dictionary<string, VirtualCurrencyRechargeTime> VirtualCurrencyRechargeTimes;
    }

    public class GrantCharacterToUserRequest
    {
        public string CatalogVersion;
        public string CharacterName;
        public string ItemId;
    }

    public class GrantCharacterToUserResult
    {
        public string CharacterId;
        public string CharacterType;
        public bool Result;
    }

    public class LinkAndroidDeviceIDRequest
    {
        public string AndroidDevice;
        public string AndroidDeviceId;
        public string OS;
    }

    public class LinkAndroidDeviceIDResult
    {
    }

    public class LinkCustomIDRequest
    {
        public string CustomId;
    }

    public class LinkCustomIDResult
    {
    }

    public class LinkFacebookAccountRequest
    {
        public string AccessToken;
    }

    public class LinkFacebookAccountResult
    {
    }

    public class LinkGameCenterAccountRequest
    {
        public string GameCenterId;
    }

    public class LinkGameCenterAccountResult
    {
    }

    public class LinkGoogleAccountRequest
    {
        public bool? ForceLink;
        public string ServerAuthCode;
    }

    public class LinkGoogleAccountResult
    {
    }

    public class LinkIOSDeviceIDRequest
    {
        public string DeviceId;
        public string DeviceModel;
        public string OS;
    }

    public class LinkIOSDeviceIDResult
    {
    }

    public class LinkKongregateAccountRequest
    {
        public string AuthTicket;
        public string KongregateId;
    }

    public class LinkKongregateAccountResult
    {
    }

    public class LinkSteamAccountRequest
    {
        public string SteamTicket;
    }

    public class LinkSteamAccountResult
    {
    }

    public class LinkTwitchAccountRequest
    {
        public string AccessToken;
        public bool? ForceLink;
    }

    public class LinkTwitchAccountResult
    {
    }

    public class ListUsersCharactersRequest
    {
        public string PlayFabId;
    }

    public class ListUsersCharactersResult
    {
        public List<CharacterResult> Characters;
    }

    public class LoginResult
    {
        public GetPlayerCombinedInfoResultPayload InfoResultPayload;
        public DateTime? LastLoginTime;
        public bool NewlyCreated;
        public string PlayFabId;
        public string SessionTicket;
        public UserSettings SettingsForUser;
    }

    public class LoginWithAndroidDeviceIDRequest
    {
        public string AndroidDevice;
        public string AndroidDeviceId;
        public bool? CreateAccount;
        public string OS;
        public string TitleId;
    }

    public class LoginWithCustomIDRequest
    {
        public bool? CreateAccount;
        public string CustomId;
        public string TitleId;
    }

    public class LoginWithEmailAddressRequest
    {
        public string Email;
        public string Password;
        public string TitleId;
    }

    public class LoginWithFacebookRequest
    {
        public string AccessToken;
        public bool? CreateAccount;
        public string TitleId;
    }

    public class LoginWithGameCenterRequest
    {
        public bool? CreateAccount;
        public string PlayerId;
        public string TitleId;
    }

    public class LoginWithGoogleAccountRequest
    {
        public bool? CreateAccount;
        public GetPlayerCombinedInfoRequestParams InfoRequestParameters;
        public string ServerAuthCode;
        public string TitleId;
    }

    public class LoginWithIOSDeviceIDRequest
    {
        public bool? CreateAccount;
        public string DeviceId;
        public string DeviceModel;
        public string OS;
        public string TitleId;
    }

    public class LoginWithKongregateRequest
    {
        public string AuthTicket;
        public bool? CreateAccount;
        public string KongregateId;
        public string TitleId;
    }

    public class LoginWithPlayFabRequest
    {
        public string Password;
        public string TitleId;
        public string Username;
    }

    public class LoginWithSteamRequest
    {
        public bool? CreateAccount;
        public string SteamTicket;
        public string TitleId;
    }

    public class LoginWithTwitchRequest
    {
        public string AccessToken;
        public bool? CreateAccount;
        public GetPlayerCombinedInfoRequestParams InfoRequestParameters;
        public string TitleId;
    }

    public class ModifyUserVirtualCurrencyResult
    {
        public int Balance;
        public int BalanceChange;
        public string PlayFabId;
        public string VirtualCurrency;
    }

    public class OpenTradeRequest
    {
        public List<string> AllowedPlayerIds;
        public List<string> OfferedInventoryInstanceIds;
        public List<string> RequestedCatalogItemIds;
    }

    public class OpenTradeResponse
    {
        public TradeInfo Trade;
    }

    public class PayForPurchaseRequest
    {
        public string Currency;
        public string OrderId;
        public string ProviderName;
        public string ProviderTransactionId;
    }

    public class PayForPurchaseResult
    {
        public uint CreditApplied;
        public string OrderId;
        public string ProviderData;
        public string PurchaseConfirmationPageURL;
        public string PurchaseCurrency;
        public uint PurchasePrice;
        public string Status;
        public Dictionary<string, int> VCAmount;
        public Dictionary<string, int> VirtualCurrency;
    }

    public class PurchaseItemRequest
    {
        public string CatalogVersion;
        public string CharacterId;
        public string ItemId;
        public int Price;
        public string StoreId;
        public string VirtualCurrency;
    }

    public class PurchaseItemResult
    {
        public List<ItemInstance> Items;
    }

    public class RedeemCouponRequest
    {
        public string CatalogVersion;
        public string CouponCode;
    }

    public class RedeemCouponResult
    {
        public List<ItemInstance> GrantedItems;
    }

    public class RegisterForIOSPushNotificationRequest
    {
        public string ConfirmationMessage;
        public string DeviceToken;
        public bool? SendPushNotificationConfirmation;
    }

    public class RegisterForIOSPushNotificationResult
    {
    }

    public class RegisterPlayFabUserRequest
    {
        public string DisplayName;
        public string Email;
        public string Password;
        public bool? RequireBothUsernameAndEmail;
        public string TitleId;
        public string Username;
    }

    public class RegisterPlayFabUserResult
    {
        public string PlayFabId;
        public string SessionTicket;
        public UserSettings SettingsForUser;
        public string Username;
    }

    public class RemoveFriendRequest
    {
        public string FriendPlayFabId;
    }

    public class RemoveFriendResult
    {
    }

    public class RemoveSharedGroupMembersRequest
    {
        public List<string> PlayFabIds;
        public string SharedGroupId;
    }

    public class RemoveSharedGroupMembersResult
    {
    }

    public class ReportPlayerClientRequest
    {
        public string Comment;
        public string ReporteeId;
    }

    public class ReportPlayerClientResult
    {
        public int SubmissionsRemaining;
    }

    public class RestoreIOSPurchasesRequest
    {
        public string ReceiptData;
    }

    public class RestoreIOSPurchasesResult
    {
    }

    public class SendAccountRecoveryEmailRequest
    {
        public string Email;
        public string TitleId;
    }

    public class SendAccountRecoveryEmailResult
    {
    }

    public class SetFriendTagsRequest
    {
        public string FriendPlayFabId;
        public List<string> Tags;
    }

    public class SetFriendTagsResult
    {
    }

    public class StartPurchaseRequest
    {
        public string CatalogVersion;
        public List<ItemPurchaseRequest> Items;
        public string StoreId;
    }

    public class StartPurchaseResult
    {
        public List<CartItem> Contents;
        public string OrderId;
        public List<PaymentOption> PaymentOptions;
        public Dictionary<string, int> VirtualCurrencyBalances;
    }

    public class SubtractUserVirtualCurrencyRequest
    {
        public int Amount;
        public string VirtualCurrency;
    }

    public class UnlinkAndroidDeviceIDRequest
    {
        public string AndroidDeviceId;
    }

    public class UnlinkAndroidDeviceIDResult
    {
    }

    public class UnlinkCustomIDRequest
    {
        public string CustomId;
    }

    public class UnlinkCustomIDResult
    {
    }

    public class UnlinkFacebookAccountRequest
    {
    }

    public class UnlinkFacebookAccountResult
    {
    }

    public class UnlinkGameCenterAccountRequest
    {
    }

    public class UnlinkGameCenterAccountResult
    {
    }

    public class UnlinkGoogleAccountRequest
    {
    }

    public class UnlinkGoogleAccountResult
    {
    }

    public class UnlinkIOSDeviceIDRequest
    {
        public string DeviceId;
    }

    public class UnlinkIOSDeviceIDResult
    {
    }

    public class UnlinkKongregateAccountRequest
    {
    }

    public class UnlinkKongregateAccountResult
    {
    }

    public class UnlinkSteamAccountRequest
    {
    }

    public class UnlinkSteamAccountResult
    {
    }

    public class UnlinkTwitchAccountRequest
    {
    }

    public class UnlinkTwitchAccountResult
    {
    }

    public class UnlockContainerInstanceRequest
    {
        public string CatalogVersion;
        public string CharacterId;
        public string ContainerItemInstanceId;
        public string KeyItemInstanceId;
    }

    public class UnlockContainerItemRequest
    {
        public string CatalogVersion;
        public string CharacterId;
        public string ContainerItemId;
    }

    public class UnlockContainerItemResult
    {
        public List<ItemInstance> GrantedItems;
        public string UnlockedItemInstanceId;
        public string UnlockedWithItemInstanceId;
        public Dictionary<string, uint> VirtualCurrency;
    }

    public class UpdateCharacterDataRequest
    {
        public string CharacterId;
        public Dictionary<string, string> Data;
        public List<string> KeysToRemove;
        public UserDataPermission? Permission;
    }

    public class UpdateCharacterDataResult
    {
        public uint DataVersion;
    }

    public class UpdateCharacterStatisticsRequest
    {
        public string CharacterId;
        public Dictionary<string, int> CharacterStatistics;
    }

    public class UpdateCharacterStatisticsResult
    {
    }

    public class UpdatePlayerStatisticsRequest
    {
        public List<StatisticUpdate> Statistics;
    }

    public class UpdatePlayerStatisticsResult
    {
    }

    public class UpdateSharedGroupDataRequest
    {
        public Dictionary<string, string> Data;
        public List<string> KeysToRemove;
        public UserDataPermission? Permission;
        public string SharedGroupId;
    }

    public class UpdateSharedGroupDataResult
    {
    }

    public class UpdateUserDataRequest
    {
        public Dictionary<string, string> Data;
        public List<string> KeysToRemove;
        public UserDataPermission? Permission;
    }

    public class UpdateUserDataResult
    {
        public uint DataVersion;
    }

    public class UpdateUserTitleDisplayNameRequest
    {
        public string DisplayName;
    }

    public class UpdateUserTitleDisplayNameResult
    {
        public string DisplayName;
    }

    public class ValidateAmazonReceiptRequest
    {
        public string CatalogVersion;
        public string CurrencyCode;
        public int PurchasePrice;
        public string ReceiptId;
        public string UserId;
    }

    public class ValidateAmazonReceiptResult
    {
    }

    public class ValidateGooglePlayPurchaseRequest
    {
        public string CurrencyCode;
        public uint? PurchasePrice;
        public string ReceiptJson;
        public string Signature;
    }

    public class ValidateGooglePlayPurchaseResult
    {
    }

    public class ValidateIOSReceiptRequest
    {
        public string CurrencyCode;
        public int PurchasePrice;
        public string ReceiptData;
    }

    public class ValidateIOSReceiptResult
    {
    }

    public class WriteClientCharacterEventRequest
    {
        public Dictionary<string, object> Body;
        public string CharacterId;
        public string EventName;
        public DateTime? Timestamp;
    }

    public class WriteClientPlayerEventRequest
    {
        public Dictionary<string, object> Body;
        public string EventName;
        public DateTime? Timestamp;
    }

    public class WriteEventResponse
    {
        public string EventId;
    }

    public class WriteTitleEventRequest
    {
        public Dictionary<string, object> Body;
        public string EventName;
        public DateTime? Timestamp;
    }
}
