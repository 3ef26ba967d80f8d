using System;
using PlayFab.ClientModels;

namespace PlayFab
{
    public partial class PlayFabTitle
    {
        GetPlayerCombinedInfoResultPayload CombinedInfo(Player player, GetPlayerCombinedInfoRequestParams request) { throw new NotImplementedException(); }
        public AcceptTradeResponse AcceptTrade(AcceptTradeRequest request) { throw new NotImplementedException(); }
        public AddFriendResult AddFriend(AddFriendRequest request) { throw new NotImplementedException(); }
        public AddSharedGroupMembersResult AddSharedGroupMembers(AddSharedGroupMembersRequest request) { throw new NotImplementedException(); }
        public ModifyUserVirtualCurrencyResult AddUserVirtualCurrency(AddUserVirtualCurrencyRequest request) { throw new NotImplementedException(); }
        public AndroidDevicePushNotificationRegistrationResult AndroidDevicePushNotificationRegistration(AndroidDevicePushNotificationRegistrationRequest request) { throw new NotImplementedException(); }
        public AttributeInstallResult AttributeInstall(AttributeInstallRequest request) { throw new NotImplementedException(); }
        public CancelTradeResponse CancelTrade(CancelTradeRequest request) { throw new NotImplementedException(); }
        public ConfirmPurchaseResult ConfirmPurchase(ConfirmPurchaseRequest request) { throw new NotImplementedException(); }
        public ConsumeItemResult ConsumeItem(ConsumeItemRequest request) { throw new NotImplementedException(); }
        public CreateSharedGroupResult CreateSharedGroup(CreateSharedGroupRequest request) { throw new NotImplementedException(); }
        public ListUsersCharactersResult GetAllUsersCharacters(ListUsersCharactersRequest request) { throw new NotImplementedException(); }
        public GetCatalogItemsResult GetCatalogItems(GetCatalogItemsRequest request) { throw new NotImplementedException(); }
        public GetCharacterDataResult GetCharacterData(GetCharacterDataRequest request) { throw new NotImplementedException(); }
        public GetCharacterInventoryResult GetCharacterInventory(GetCharacterInventoryRequest request) { throw new NotImplementedException(); }
        public GetCharacterLeaderboardResult GetCharacterLeaderboard(GetCharacterLeaderboardRequest request) { throw new NotImplementedException(); }
        public GetCharacterDataResult GetCharacterReadOnlyData(GetCharacterDataRequest request) { throw new NotImplementedException(); }
        public GetCharacterStatisticsResult GetCharacterStatistics(GetCharacterStatisticsRequest request) { throw new NotImplementedException(); }
        public GetContentDownloadUrlResult GetContentDownloadUrl(GetContentDownloadUrlRequest request) { throw new NotImplementedException(); }
        public GetLeaderboardResult GetFriendLeaderboard(GetFriendLeaderboardRequest request) { throw new NotImplementedException(); }
        public GetFriendLeaderboardAroundPlayerResult GetFriendLeaderboardAroundPlayer(GetFriendLeaderboardAroundPlayerRequest request) { throw new NotImplementedException(); }
        public GetFriendsListResult GetFriendsList(GetFriendsListRequest request) { throw new NotImplementedException(); }
        public GetLeaderboardResult GetLeaderboard(GetLeaderboardRequest request) { throw new NotImplementedException(); }
        public GetLeaderboardAroundCharacterResult GetLeaderboardAroundCharacter(GetLeaderboardAroundCharacterRequest request) { throw new NotImplementedException(); }
        public GetLeaderboardAroundPlayerResult GetLeaderboardAroundPlayer(GetLeaderboardAroundPlayerRequest request) { throw new NotImplementedException(); }
        public GetLeaderboardForUsersCharactersResult GetLeaderboardForUserCharacters(GetLeaderboardForUsersCharactersRequest request) { throw new NotImplementedException(); }
        public GetPhotonAuthenticationTokenResult GetPhotonAuthenticationToken(GetPhotonAuthenticationTokenRequest request) { throw new NotImplementedException(); }
        public GetPlayFabIDsFromTwitchIDsResult GetPlayFabIDsFromTwitchIDs(GetPlayFabIDsFromTwitchIDsRequest request) { throw new NotImplementedException(); }
        public GetPlayerStatisticVersionsResult GetPlayerStatisticVersions(GetPlayerStatisticVersionsRequest request) { throw new NotImplementedException(); }
        public GetPlayerStatisticsResult GetPlayerStatistics(GetPlayerStatisticsRequest request) { throw new NotImplementedException(); }
        public GetPlayerTagsResult GetPlayerTags(GetPlayerTagsRequest request) { throw new NotImplementedException(); }
        public GetPlayerTradesResponse GetPlayerTrades(GetPlayerTradesRequest request) { throw new NotImplementedException(); }
        public GetPublisherDataResult GetPublisherData(GetPublisherDataRequest request) { throw new NotImplementedException(); }
        public GetPurchaseResult GetPurchase(GetPurchaseRequest request) { throw new NotImplementedException(); }
        public GetSharedGroupDataResult GetSharedGroupData(GetSharedGroupDataRequest request) { throw new NotImplementedException(); }
        public GetStoreItemsResult GetStoreItems(GetStoreItemsRequest request) { throw new NotImplementedException(); }
        public GetTimeResult GetTime(GetTimeRequest request) { throw new NotImplementedException(); }
        public GetTitleDataResult GetTitleData(GetTitleDataRequest request) { throw new NotImplementedException(); }
        public GetTitleNewsResult GetTitleNews(GetTitleNewsRequest request) { throw new NotImplementedException(); }
        public GetTradeStatusResponse GetTradeStatus(GetTradeStatusRequest request) { throw new NotImplementedException(); }
        public GetUserDataResult GetUserData(GetUserDataRequest request) { throw new NotImplementedException(); }
        public GetUserInventoryResult GetUserInventory(GetUserInventoryRequest request) { throw new NotImplementedException(); }
        public GetUserDataResult GetUserPublisherData(GetUserDataRequest request) { throw new NotImplementedException(); }
        public GrantCharacterToUserResult GrantCharacterToUser(GrantCharacterToUserRequest request) { throw new NotImplementedException(); }
        public OpenTradeResponse OpenTrade(OpenTradeRequest request) { throw new NotImplementedException(); }
        public PayForPurchaseResult PayForPurchase(PayForPurchaseRequest request) { throw new NotImplementedException(); }
        public PurchaseItemResult PurchaseItem(PurchaseItemRequest request) { throw new NotImplementedException(); }
        public RedeemCouponResult RedeemCoupon(RedeemCouponRequest request) { throw new NotImplementedException(); }
        public RegisterForIOSPushNotificationResult RegisterForIOSPushNotification(RegisterForIOSPushNotificationRequest request) { throw new NotImplementedException(); }
        public RemoveFriendResult RemoveFriend(RemoveFriendRequest request) { throw new NotImplementedException(); }
        public RemoveSharedGroupMembersResult RemoveSharedGroupMembers(RemoveSharedGroupMembersRequest request) { throw new NotImplementedException(); }
        public ReportPlayerClientResult ReportPlayer(ReportPlayerClientRequest request) { throw new NotImplementedException(); }
        public RestoreIOSPurchasesResult RestoreIOSPurchases(RestoreIOSPurchasesRequest request) { throw new NotImplementedException(); }
        public SetFriendTagsResult SetFriendTags(SetFriendTagsRequest request) { throw new NotImplementedException(); }
        public StartPurchaseResult StartPurchase(StartPurchaseRequest request) { throw new NotImplementedException(); }
        public ModifyUserVirtualCurrencyResult SubtractUserVirtualCurrency(SubtractUserVirtualCurrencyRequest request) { throw new NotImplementedException(); }
        public UnlockContainerItemResult UnlockContainerInstance(UnlockContainerInstanceRequest request) { throw new NotImplementedException(); }
        public UnlockContainerItemResult UnlockContainerItem(UnlockContainerItemRequest request) { throw new NotImplementedException(); }
        public UpdateCharacterStatisticsResult UpdateCharacterStatistics(UpdateCharacterStatisticsRequest request) { throw new NotImplementedException(); }
        public UpdatePlayerStatisticsResult UpdatePlayerStatistics(UpdatePlayerStatisticsRequest request) { throw new NotImplementedException(); }
        public UpdateSharedGroupDataResult UpdateSharedGroupData(UpdateSharedGroupDataRequest request) { throw new NotImplementedException(); }
        public UpdateUserDataResult UpdateUserData(UpdateUserDataRequest request) { throw new NotImplementedException(); }
        public ValidateAmazonReceiptResult ValidateAmazonIAPReceipt(ValidateAmazonReceiptRequest request) { throw new NotImplementedException(); }
        public ValidateGooglePlayPurchaseResult ValidateGooglePlayPurchase(ValidateGooglePlayPurchaseRequest request) { throw new NotImplementedException(); }
        public ValidateIOSReceiptResult ValidateIOSReceipt(ValidateIOSReceiptRequest request) { throw new NotImplementedException(); }
        public WriteEventResponse WriteCharacterEvent(WriteClientCharacterEventRequest request) { throw new NotImplementedException(); }
        public WriteEventResponse WritePlayerEvent(WriteClientPlayerEventRequest request) { throw new NotImplementedException(); }
        public WriteEventResponse WriteTitleEvent(WriteTitleEventRequest request) { throw new NotImplementedException(); }
    }
}
