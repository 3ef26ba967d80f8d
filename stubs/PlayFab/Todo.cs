using System;
using PlayFab.ClientModels;

namespace PlayFab
{
    public partial class PlayFabTitle
    {
        GetPlayerCombinedInfoResultPayload CombinedInfo(Player player, GetPlayerCombinedInfoRequestParams request) { throw new NotImplementedException(); }
        public AcceptTradeResponse AcceptTrade(AcceptTradeRequest request) { throw new NotImplementedException(); }
        public ModifyUserVirtualCurrencyResult AddUserVirtualCurrency(AddUserVirtualCurrencyRequest request) { throw new NotImplementedException(); }
        public CancelTradeResponse CancelTrade(CancelTradeRequest request) { throw new NotImplementedException(); }
        public ConfirmPurchaseResult ConfirmPurchase(ConfirmPurchaseRequest request) { throw new NotImplementedException(); }
        public ConsumeItemResult ConsumeItem(ConsumeItemRequest request) { throw new NotImplementedException(); }
        public ListUsersCharactersResult GetAllUsersCharacters(ListUsersCharactersRequest request) { throw new NotImplementedException(); }
        public GetCatalogItemsResult GetCatalogItems(GetCatalogItemsRequest request) { throw new NotImplementedException(); }
        public GetCharacterDataResult GetCharacterData(GetCharacterDataRequest request) { throw new NotImplementedException(); }
        public GetCharacterInventoryResult GetCharacterInventory(GetCharacterInventoryRequest request) { throw new NotImplementedException(); }
        public GetCharacterLeaderboardResult GetCharacterLeaderboard(GetCharacterLeaderboardRequest request) { throw new NotImplementedException(); }
        public GetCharacterDataResult GetCharacterReadOnlyData(GetCharacterDataRequest request) { throw new NotImplementedException(); }
        public GetCharacterStatisticsResult GetCharacterStatistics(GetCharacterStatisticsRequest request) { throw new NotImplementedException(); }
        public GetLeaderboardResult GetFriendLeaderboard(GetFriendLeaderboardRequest request) { throw new NotImplementedException(); }
        public GetFriendLeaderboardAroundPlayerResult GetFriendLeaderboardAroundPlayer(GetFriendLeaderboardAroundPlayerRequest request) { throw new NotImplementedException(); }
        public GetLeaderboardResult GetLeaderboard(GetLeaderboardRequest request) { throw new NotImplementedException(); }
        public GetLeaderboardAroundCharacterResult GetLeaderboardAroundCharacter(GetLeaderboardAroundCharacterRequest request) { throw new NotImplementedException(); }
        public GetLeaderboardAroundPlayerResult GetLeaderboardAroundPlayer(GetLeaderboardAroundPlayerRequest request) { throw new NotImplementedException(); }
        public GetLeaderboardForUsersCharactersResult GetLeaderboardForUserCharacters(GetLeaderboardForUsersCharactersRequest request) { throw new NotImplementedException(); }
        public GetPlayerStatisticVersionsResult GetPlayerStatisticVersions(GetPlayerStatisticVersionsRequest request) { throw new NotImplementedException(); }
        public GetPlayerStatisticsResult GetPlayerStatistics(GetPlayerStatisticsRequest request) { throw new NotImplementedException(); }
        public GetPlayerTradesResponse GetPlayerTrades(GetPlayerTradesRequest request) { throw new NotImplementedException(); }
        public GetPurchaseResult GetPurchase(GetPurchaseRequest request) { throw new NotImplementedException(); }
        public GetStoreItemsResult GetStoreItems(GetStoreItemsRequest request) { throw new NotImplementedException(); }
        public GetTradeStatusResponse GetTradeStatus(GetTradeStatusRequest request) { throw new NotImplementedException(); }
        public GetUserInventoryResult GetUserInventory(GetUserInventoryRequest request) { throw new NotImplementedException(); }
        public GrantCharacterToUserResult GrantCharacterToUser(GrantCharacterToUserRequest request) { throw new NotImplementedException(); }
        public OpenTradeResponse OpenTrade(OpenTradeRequest request) { throw new NotImplementedException(); }
        public PayForPurchaseResult PayForPurchase(PayForPurchaseRequest request) { throw new NotImplementedException(); }
        public PurchaseItemResult PurchaseItem(PurchaseItemRequest request) { throw new NotImplementedException(); }
        public RedeemCouponResult RedeemCoupon(RedeemCouponRequest request) { throw new NotImplementedException(); }
        public RestoreIOSPurchasesResult RestoreIOSPurchases(RestoreIOSPurchasesRequest request) { throw new NotImplementedException(); }
        public StartPurchaseResult StartPurchase(StartPurchaseRequest request) { throw new NotImplementedException(); }
        public ModifyUserVirtualCurrencyResult SubtractUserVirtualCurrency(SubtractUserVirtualCurrencyRequest request) { throw new NotImplementedException(); }
        public UnlockContainerItemResult UnlockContainerInstance(UnlockContainerInstanceRequest request) { throw new NotImplementedException(); }
        public UnlockContainerItemResult UnlockContainerItem(UnlockContainerItemRequest request) { throw new NotImplementedException(); }
        public UpdateCharacterStatisticsResult UpdateCharacterStatistics(UpdateCharacterStatisticsRequest request) { throw new NotImplementedException(); }
        public UpdatePlayerStatisticsResult UpdatePlayerStatistics(UpdatePlayerStatisticsRequest request) { throw new NotImplementedException(); }
        public ValidateAmazonReceiptResult ValidateAmazonIAPReceipt(ValidateAmazonReceiptRequest request) { throw new NotImplementedException(); }
        public ValidateGooglePlayPurchaseResult ValidateGooglePlayPurchase(ValidateGooglePlayPurchaseRequest request) { throw new NotImplementedException(); }
        public ValidateIOSReceiptResult ValidateIOSReceipt(ValidateIOSReceiptRequest request) { throw new NotImplementedException(); }
        public WriteEventResponse WriteCharacterEvent(WriteClientCharacterEventRequest request) { throw new NotImplementedException(); }
    }
}
