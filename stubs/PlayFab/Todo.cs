using System;
using PlayFab.ClientModels;

namespace PlayFab
{
    public partial class PlayFabTitle
    {
        InventoryOwner Holder(string characterId) { if (String.IsNullOrEmpty(characterId)) return Me(); throw new NotImplementedException(); }
        GetPlayerCombinedInfoResultPayload CombinedInfo(Player player, GetPlayerCombinedInfoRequestParams request) { throw new NotImplementedException(); }
        public ListUsersCharactersResult GetAllUsersCharacters(ListUsersCharactersRequest request) { throw new NotImplementedException(); }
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
        public GrantCharacterToUserResult GrantCharacterToUser(GrantCharacterToUserRequest request) { throw new NotImplementedException(); }
        public UpdateCharacterStatisticsResult UpdateCharacterStatistics(UpdateCharacterStatisticsRequest request) { throw new NotImplementedException(); }
        public UpdatePlayerStatisticsResult UpdatePlayerStatistics(UpdatePlayerStatisticsRequest request) { throw new NotImplementedException(); }
        public WriteEventResponse WriteCharacterEvent(WriteClientCharacterEventRequest request) { throw new NotImplementedException(); }
    }
}
