// Stand-in for PlayFab's Unity client SDK: one method per client call that src/ makes, in the form
// it is called. Each is answered at once by the in-memory title (PlayFabTitle): the result callback
// runs before the call returns, or the error callback gets the PlayFabError; nothing is thrown.
using System;
using System.Collections.Generic;
using PlayFab.ClientModels;

namespace PlayFab
{
    public static class PlayFabClientAPI
    {
        /// <summary>
        /// Only a PlayFabException thrown by the in-memory title goes to errorCallback, and only
        /// its Error is passed on; any other exception leaves the call. A null callback means that
        /// outcome is dropped.
        /// </summary>
        static void Answer<TRequest, TResult>(Func<TRequest, TResult> call, TRequest request, Action<TResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            TResult result;
            try
            {
                result = call(request);
            }
            catch (PlayFabException e)
            {
                if (errorCallback != null) { errorCallback(e.Error); }
                return;
            }
            if (resultCallback != null) { resultCallback(result); }
        }

        /// <summary>
        /// customData and extraHeaders are ignored here and in every method below. The real SDK
        /// sends extraHeaders with the HTTP request and returns customData on the result's or
        /// error's CustomData, so code reading CustomData gets nothing from this stub.
        /// </summary>
        public static void AcceptTrade(AcceptTradeRequest request, Action<AcceptTradeResponse> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.AcceptTrade, request, resultCallback, errorCallback);
        }

        /// <summary>
        /// Nothing here checks that a player has logged in, in this or any other method that is not
        /// a login call. The real SDK throws a PlayFabException from such calls made before login,
        /// instead of sending the request.
        /// </summary>
        public static void AddFriend(AddFriendRequest request, Action<AddFriendResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.AddFriend, request, resultCallback, errorCallback);
        }

        public static void AddSharedGroupMembers(AddSharedGroupMembersRequest request, Action<AddSharedGroupMembersResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.AddSharedGroupMembers, request, resultCallback, errorCallback);
        }

        public static void AddUserVirtualCurrency(AddUserVirtualCurrencyRequest request, Action<ModifyUserVirtualCurrencyResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.AddUserVirtualCurrency, request, resultCallback, errorCallback);
        }

        public static void AndroidDevicePushNotificationRegistration(AndroidDevicePushNotificationRegistrationRequest request, Action<AndroidDevicePushNotificationRegistrationResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.AndroidDevicePushNotificationRegistration, request, resultCallback, errorCallback);
        }

        public static void AttributeInstall(AttributeInstallRequest request, Action<AttributeInstallResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.AttributeInstall, request, resultCallback, errorCallback);
        }

        public static void CancelTrade(CancelTradeRequest request, Action<CancelTradeResponse> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.CancelTrade, request, resultCallback, errorCallback);
        }

        public static void ConfirmPurchase(ConfirmPurchaseRequest request, Action<ConfirmPurchaseResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.ConfirmPurchase, request, resultCallback, errorCallback);
        }

        public static void ConsumeItem(ConsumeItemRequest request, Action<ConsumeItemResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.ConsumeItem, request, resultCallback, errorCallback);
        }

        public static void CreateSharedGroup(CreateSharedGroupRequest request, Action<CreateSharedGroupResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.CreateSharedGroup, request, resultCallback, errorCallback);
        }

        public static void GetAllUsersCharacters(ListUsersCharactersRequest request, Action<ListUsersCharactersResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.GetAllUsersCharacters, request, resultCallback, errorCallback);
        }

        public static void GetCatalogItems(GetCatalogItemsRequest request, Action<GetCatalogItemsResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.GetCatalogItems, request, resultCallback, errorCallback);
        }

        public static void GetCharacterData(GetCharacterDataRequest request, Action<GetCharacterDataResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.GetCharacterData, request, resultCallback, errorCallback);
        }

        public static void GetCharacterInventory(GetCharacterInventoryRequest request, Action<GetCharacterInventoryResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.GetCharacterInventory, request, resultCallback, errorCallback);
        }

        public static void GetCharacterLeaderboard(GetCharacterLeaderboardRequest request, Action<GetCharacterLeaderboardResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.GetCharacterLeaderboard, request, resultCallback, errorCallback);
        }

        public static void GetCharacterReadOnlyData(GetCharacterDataRequest request, Action<GetCharacterDataResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.GetCharacterReadOnlyData, request, resultCallback, errorCallback);
        }

        public static void GetCharacterStatistics(GetCharacterStatisticsRequest request, Action<GetCharacterStatisticsResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.GetCharacterStatistics, request, resultCallback, errorCallback);
        }

        public static void GetContentDownloadUrl(GetContentDownloadUrlRequest request, Action<GetContentDownloadUrlResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.GetContentDownloadUrl, request, resultCallback, errorCallback);
        }

        public static void GetFriendLeaderboard(GetFriendLeaderboardRequest request, Action<GetLeaderboardResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.GetFriendLeaderboard, request, resultCallback, errorCallback);
        }

        public static void GetFriendLeaderboardAroundPlayer(GetFriendLeaderboardAroundPlayerRequest request, Action<GetFriendLeaderboardAroundPlayerResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.GetFriendLeaderboardAroundPlayer, request, resultCallback, errorCallback);
        }

        public static void GetFriendsList(GetFriendsListRequest request, Action<GetFriendsListResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.GetFriendsList, request, resultCallback, errorCallback);
        }

        public static void GetLeaderboard(GetLeaderboardRequest request, Action<GetLeaderboardResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.GetLeaderboard, request, resultCallback, errorCallback);
        }

        public static void GetLeaderboardAroundCharacter(GetLeaderboardAroundCharacterRequest request, Action<GetLeaderboardAroundCharacterResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.GetLeaderboardAroundCharacter, request, resultCallback, errorCallback);
        }

        public static void GetLeaderboardAroundPlayer(GetLeaderboardAroundPlayerRequest request, Action<GetLeaderboardAroundPlayerResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.GetLeaderboardAroundPlayer, request, resultCallback, errorCallback);
        }

        public static void GetLeaderboardForUserCharacters(GetLeaderboardForUsersCharactersRequest request, Action<GetLeaderboardForUsersCharactersResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.GetLeaderboardForUserCharacters, request, resultCallback, errorCallback);
        }

        public static void GetPhotonAuthenticationToken(GetPhotonAuthenticationTokenRequest request, Action<GetPhotonAuthenticationTokenResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.GetPhotonAuthenticationToken, request, resultCallback, errorCallback);
        }

        public static void GetPlayFabIDsFromTwitchIDs(GetPlayFabIDsFromTwitchIDsRequest request, Action<GetPlayFabIDsFromTwitchIDsResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.GetPlayFabIDsFromTwitchIDs, request, resultCallback, errorCallback);
        }

        public static void GetPlayerStatisticVersions(GetPlayerStatisticVersionsRequest request, Action<GetPlayerStatisticVersionsResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.GetPlayerStatisticVersions, request, resultCallback, errorCallback);
        }

        public static void GetPlayerStatistics(GetPlayerStatisticsRequest request, Action<GetPlayerStatisticsResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.GetPlayerStatistics, request, resultCallback, errorCallback);
        }

        public static void GetPlayerTags(GetPlayerTagsRequest request, Action<GetPlayerTagsResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.GetPlayerTags, request, resultCallback, errorCallback);
        }

        public static void GetPlayerTrades(GetPlayerTradesRequest request, Action<GetPlayerTradesResponse> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.GetPlayerTrades, request, resultCallback, errorCallback);
        }

        public static void GetPublisherData(GetPublisherDataRequest request, Action<GetPublisherDataResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.GetPublisherData, request, resultCallback, errorCallback);
        }

        public static void GetPurchase(GetPurchaseRequest request, Action<GetPurchaseResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.GetPurchase, request, resultCallback, errorCallback);
        }

        public static void GetSharedGroupData(GetSharedGroupDataRequest request, Action<GetSharedGroupDataResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.GetSharedGroupData, request, resultCallback, errorCallback);
        }

        public static void GetStoreItems(GetStoreItemsRequest request, Action<GetStoreItemsResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.GetStoreItems, request, resultCallback, errorCallback);
        }

        public static void GetTime(GetTimeRequest request, Action<GetTimeResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.GetTime, request, resultCallback, errorCallback);
        }

        public static void GetTitleData(GetTitleDataRequest request, Action<GetTitleDataResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.GetTitleData, request, resultCallback, errorCallback);
        }

        public static void GetTitleNews(GetTitleNewsRequest request, Action<GetTitleNewsResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.GetTitleNews, request, resultCallback, errorCallback);
        }

        public static void GetTradeStatus(GetTradeStatusRequest request, Action<GetTradeStatusResponse> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.GetTradeStatus, request, resultCallback, errorCallback);
        }

        public static void GetUserData(GetUserDataRequest request, Action<GetUserDataResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.GetUserData, request, resultCallback, errorCallback);
        }

        public static void GetUserInventory(GetUserInventoryRequest request, Action<GetUserInventoryResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.GetUserInventory, request, resultCallback, errorCallback);
        }

        public static void GetUserPublisherData(GetUserDataRequest request, Action<GetUserDataResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.GetUserPublisherData, request, resultCallback, errorCallback);
        }

        public static void GrantCharacterToUser(GrantCharacterToUserRequest request, Action<GrantCharacterToUserResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.GrantCharacterToUser, request, resultCallback, errorCallback);
        }

        public static void LinkAndroidDeviceID(LinkAndroidDeviceIDRequest request, Action<LinkAndroidDeviceIDResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.LinkAndroidDeviceID, request, resultCallback, errorCallback);
        }

        public static void LinkCustomID(LinkCustomIDRequest request, Action<LinkCustomIDResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.LinkCustomID, request, resultCallback, errorCallback);
        }

        public static void LinkFacebookAccount(LinkFacebookAccountRequest request, Action<LinkFacebookAccountResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.LinkFacebookAccount, request, resultCallback, errorCallback);
        }

        public static void LinkGameCenterAccount(LinkGameCenterAccountRequest request, Action<LinkGameCenterAccountResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.LinkGameCenterAccount, request, resultCallback, errorCallback);
        }

        public static void LinkGoogleAccount(LinkGoogleAccountRequest request, Action<LinkGoogleAccountResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.LinkGoogleAccount, request, resultCallback, errorCallback);
        }

        public static void LinkIOSDeviceID(LinkIOSDeviceIDRequest request, Action<LinkIOSDeviceIDResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.LinkIOSDeviceID, request, resultCallback, errorCallback);
        }

        public static void LinkKongregate(LinkKongregateAccountRequest request, Action<LinkKongregateAccountResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.LinkKongregate, request, resultCallback, errorCallback);
        }

        public static void LinkSteamAccount(LinkSteamAccountRequest request, Action<LinkSteamAccountResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.LinkSteamAccount, request, resultCallback, errorCallback);
        }

        public static void LinkTwitch(LinkTwitchAccountRequest request, Action<LinkTwitchAccountResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.LinkTwitch, request, resultCallback, errorCallback);
        }

        public static void LoginWithAndroidDeviceID(LoginWithAndroidDeviceIDRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.LoginWithAndroidDeviceID, request, resultCallback, errorCallback);
        }

        public static void LoginWithCustomID(LoginWithCustomIDRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.LoginWithCustomID, request, resultCallback, errorCallback);
        }

        public static void LoginWithEmailAddress(LoginWithEmailAddressRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.LoginWithEmailAddress, request, resultCallback, errorCallback);
        }

        public static void LoginWithFacebook(LoginWithFacebookRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.LoginWithFacebook, request, resultCallback, errorCallback);
        }

        public static void LoginWithGameCenter(LoginWithGameCenterRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.LoginWithGameCenter, request, resultCallback, errorCallback);
        }

        public static void LoginWithGoogleAccount(LoginWithGoogleAccountRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.LoginWithGoogleAccount, request, resultCallback, errorCallback);
        }

        public static void LoginWithIOSDeviceID(LoginWithIOSDeviceIDRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.LoginWithIOSDeviceID, request, resultCallback, errorCallback);
        }

        public static void LoginWithKongregate(LoginWithKongregateRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.LoginWithKongregate, request, resultCallback, errorCallback);
        }

        public static void LoginWithPlayFab(LoginWithPlayFabRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.LoginWithPlayFab, request, resultCallback, errorCallback);
        }

        public static void LoginWithSteam(LoginWithSteamRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.LoginWithSteam, request, resultCallback, errorCallback);
        }

        public static void LoginWithTwitch(LoginWithTwitchRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.LoginWithTwitch, request, resultCallback, errorCallback);
        }

        public static void OpenTrade(OpenTradeRequest request, Action<OpenTradeResponse> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.OpenTrade, request, resultCallback, errorCallback);
        }

        public static void PayForPurchase(PayForPurchaseRequest request, Action<PayForPurchaseResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.PayForPurchase, request, resultCallback, errorCallback);
        }

        public static void PurchaseItem(PurchaseItemRequest request, Action<PurchaseItemResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.PurchaseItem, request, resultCallback, errorCallback);
        }

        public static void RedeemCoupon(RedeemCouponRequest request, Action<RedeemCouponResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.RedeemCoupon, request, resultCallback, errorCallback);
        }

        public static void RegisterForIOSPushNotification(RegisterForIOSPushNotificationRequest request, Action<RegisterForIOSPushNotificationResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.RegisterForIOSPushNotification, request, resultCallback, errorCallback);
        }

        public static void RegisterPlayFabUser(RegisterPlayFabUserRequest request, Action<RegisterPlayFabUserResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.RegisterPlayFabUser, request, resultCallback, errorCallback);
        }

        public static void RemoveFriend(RemoveFriendRequest request, Action<RemoveFriendResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.RemoveFriend, request, resultCallback, errorCallback);
        }

        public static void RemoveSharedGroupMembers(RemoveSharedGroupMembersRequest request, Action<RemoveSharedGroupMembersResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.RemoveSharedGroupMembers, request, resultCallback, errorCallback);
        }

        public static void ReportPlayer(ReportPlayerClientRequest request, Action<ReportPlayerClientResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.ReportPlayer, request, resultCallback, errorCallback);
        }

        public static void RestoreIOSPurchases(RestoreIOSPurchasesRequest request, Action<RestoreIOSPurchasesResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.RestoreIOSPurchases, request, resultCallback, errorCallback);
        }

        public static void SendAccountRecoveryEmail(SendAccountRecoveryEmailRequest request, Action<SendAccountRecoveryEmailResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.SendAccountRecoveryEmail, request, resultCallback, errorCallback);
        }

        public static void SetFriendTags(SetFriendTagsRequest request, Action<SetFriendTagsResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.SetFriendTags, request, resultCallback, errorCallback);
        }

        public static void StartPurchase(StartPurchaseRequest request, Action<StartPurchaseResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.StartPurchase, request, resultCallback, errorCallback);
        }

        public static void SubtractUserVirtualCurrency(SubtractUserVirtualCurrencyRequest request, Action<ModifyUserVirtualCurrencyResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.SubtractUserVirtualCurrency, request, resultCallback, errorCallback);
        }

        public static void UnlinkAndroidDeviceID(UnlinkAndroidDeviceIDRequest request, Action<UnlinkAndroidDeviceIDResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.UnlinkAndroidDeviceID, request, resultCallback, errorCallback);
        }

        public static void UnlinkCustomID(UnlinkCustomIDRequest request, Action<UnlinkCustomIDResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.UnlinkCustomID, request, resultCallback, errorCallback);
        }

        public static void UnlinkFacebookAccount(UnlinkFacebookAccountRequest request, Action<UnlinkFacebookAccountResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.UnlinkFacebookAccount, request, resultCallback, errorCallback);
        }

        public static void UnlinkGameCenterAccount(UnlinkGameCenterAccountRequest request, Action<UnlinkGameCenterAccountResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.UnlinkGameCenterAccount, request, resultCallback, errorCallback);
        }

        public static void UnlinkGoogleAccount(UnlinkGoogleAccountRequest request, Action<UnlinkGoogleAccountResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.UnlinkGoogleAccount, request, resultCallback, errorCallback);
        }

        public static void UnlinkIOSDeviceID(UnlinkIOSDeviceIDRequest request, Action<UnlinkIOSDeviceIDResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.UnlinkIOSDeviceID, request, resultCallback, errorCallback);
        }

        public static void UnlinkKongregate(UnlinkKongregateAccountRequest request, Action<UnlinkKongregateAccountResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.UnlinkKongregate, request, resultCallback, errorCallback);
        }

        public static void UnlinkSteamAccount(UnlinkSteamAccountRequest request, Action<UnlinkSteamAccountResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.UnlinkSteamAccount, request, resultCallback, errorCallback);
        }

        public static void UnlinkTwitch(UnlinkTwitchAccountRequest request, Action<UnlinkTwitchAccountResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.UnlinkTwitch, request, resultCallback, errorCallback);
        }

        public static void UnlockContainerInstance(UnlockContainerInstanceRequest request, Action<UnlockContainerItemResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.UnlockContainerInstance, request, resultCallback, errorCallback);
        }

        public static void UnlockContainerItem(UnlockContainerItemRequest request, Action<UnlockContainerItemResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.UnlockContainerItem, request, resultCallback, errorCallback);
        }

        public static void UpdateCharacterData(UpdateCharacterDataRequest request, Action<UpdateCharacterDataResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.UpdateCharacterData, request, resultCallback, errorCallback);
        }

        public static void UpdateCharacterStatistics(UpdateCharacterStatisticsRequest request, Action<UpdateCharacterStatisticsResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.UpdateCharacterStatistics, request, resultCallback, errorCallback);
        }

        public static void UpdatePlayerStatistics(UpdatePlayerStatisticsRequest request, Action<UpdatePlayerStatisticsResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.UpdatePlayerStatistics, request, resultCallback, errorCallback);
        }

        public static void UpdateSharedGroupData(UpdateSharedGroupDataRequest request, Action<UpdateSharedGroupDataResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.UpdateSharedGroupData, request, resultCallback, errorCallback);
        }

        public static void UpdateUserData(UpdateUserDataRequest request, Action<UpdateUserDataResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.UpdateUserData, request, resultCallback, errorCallback);
        }

        public static void UpdateUserTitleDisplayName(UpdateUserTitleDisplayNameRequest request, Action<UpdateUserTitleDisplayNameResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.UpdateUserTitleDisplayName, request, resultCallback, errorCallback);
        }

        public static void ValidateAmazonIAPReceipt(ValidateAmazonReceiptRequest request, Action<ValidateAmazonReceiptResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.ValidateAmazonIAPReceipt, request, resultCallback, errorCallback);
        }

        public static void ValidateGooglePlayPurchase(ValidateGooglePlayPurchaseRequest request, Action<ValidateGooglePlayPurchaseResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.ValidateGooglePlayPurchase, request, resultCallback, errorCallback);
        }

        public static void ValidateIOSReceipt(ValidateIOSReceiptRequest request, Action<ValidateIOSReceiptResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.ValidateIOSReceipt, request, resultCallback, errorCallback);
        }

        public static void WriteCharacterEvent(WriteClientCharacterEventRequest request, Action<WriteEventResponse> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.WriteCharacterEvent, request, resultCallback, errorCallback);
        }

        public static void WritePlayerEvent(WriteClientPlayerEventRequest request, Action<WriteEventResponse> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.WritePlayerEvent, request, resultCallback, errorCallback);
        }

        public static void WriteTitleEvent(WriteTitleEventRequest request, Action<WriteEventResponse> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Answer(PlayFabTitle.Current.WriteTitleEvent, request, resultCallback, errorCallback);
        }
    }
}
