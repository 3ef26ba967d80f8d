// Stand-in for the PlayFab service: characters, statistics, leaderboards and the combined player
// info that a sign-in can ask for.
using System;
using System.Collections.Generic;
using System.Linq;
using PlayFab.ClientModels;

namespace PlayFab
{
    public class Character : InventoryOwner
    {
        public string CharacterId;
        public string CharacterName;
        public string CharacterType;
        public string PlayFabId;
        public readonly DataRecords Data = new DataRecords();
        public readonly DataRecords ReadOnlyData = new DataRecords();
        public readonly Dictionary<string, int> Statistics = new Dictionary<string, int>();
    }

    public partial class Player
    {
        public readonly List<Character> Characters = new List<Character>();
        /// <summary>The player's statistics: name to version to value.</summary>
        public readonly Dictionary<string, Dictionary<uint, int>> Statistics = new Dictionary<string, Dictionary<uint, int>>();
    }

    public partial class PlayFabTitle
    {
        /// <summary>The versions of each statistic, oldest first; the last is the current one.</summary>
        public readonly Dictionary<string, List<PlayerStatisticVersion>> StatisticVersions = new Dictionary<string, List<PlayerStatisticVersion>>();

        /// <summary>The signed-in player, or one of their characters when an ID is given.</summary>
        InventoryOwner Holder(string characterId)
        {
            Player me = Me();
            return String.IsNullOrEmpty(characterId) ? (InventoryOwner)me : CharacterOf(me, characterId);
        }

        Character CharacterOf(Player player, string characterId)
        {
            Character character = player.Characters.FirstOrDefault(c => c.CharacterId == characterId);
            if (character == null) { throw Fail(PlayFabErrorCode.CharacterNotFound, "No character " + characterId); }
            return character;
        }

        IEnumerable<Character> AllCharacters()
        {
            return Players.Values.SelectMany(p => p.Characters);
        }

        public GrantCharacterToUserResult GrantCharacterToUser(GrantCharacterToUserRequest request)
        {
            Player me = Me();
            Require(request.CharacterName, "CharacterName");
            CatalogItem item = CatalogItem(request.CatalogVersion, request.ItemId);
            ItemInstance token = me.Inventory.FirstOrDefault(i => i.ItemId == item.ItemId);
            if (!item.CanBecomeCharacter || token == null) { throw Fail(PlayFabErrorCode.ItemNotFound, "No character token " + request.ItemId + " in the inventory"); }
            me.Inventory.Remove(token);
            var character = new Character { CharacterId = NewId(), CharacterName = request.CharacterName, CharacterType = item.ItemId, PlayFabId = me.PlayFabId };
            me.Characters.Add(character);
            return new GrantCharacterToUserResult { CharacterId = character.CharacterId, CharacterType = character.CharacterType, Result = true };
        }

        static CharacterResult Describe(Character character)
        {
            return new CharacterResult { CharacterId = character.CharacterId, CharacterName = character.CharacterName, CharacterType = character.CharacterType };
        }

        public ListUsersCharactersResult GetAllUsersCharacters(ListUsersCharactersRequest request)
        {
            Me();
            return new ListUsersCharactersResult { Characters = PlayerOrMe(request.PlayFabId).Characters.Select(Describe).ToList() };
        }

        /// <summary>Another player's character data comes back with its public keys only.</summary>
        GetCharacterDataResult ReadCharacterData(GetCharacterDataRequest request, Func<Character, DataRecords> records)
        {
            Player me = Me();
            Player player = PlayerOrMe(request.PlayFabId);
            DataRecords data = records(CharacterOf(player, request.CharacterId));
            return new GetCharacterDataResult { CharacterId = request.CharacterId, Data = data.Read(request.Keys, request.IfChangedFromDataVersion, player != me), DataVersion = data.Version };
        }

        public GetCharacterDataResult GetCharacterData(GetCharacterDataRequest request) { return ReadCharacterData(request, c => c.Data); }

        public GetCharacterDataResult GetCharacterReadOnlyData(GetCharacterDataRequest request) { return ReadCharacterData(request, c => c.ReadOnlyData); }

        public UpdateCharacterDataResult UpdateCharacterData(UpdateCharacterDataRequest request)
        {
            Character character = CharacterOf(Me(), request.CharacterId);
            character.Data.Write(request.Data, request.KeysToRemove, request.Permission);
            return new UpdateCharacterDataResult { DataVersion = character.Data.Version };
        }

        public GetCharacterInventoryResult GetCharacterInventory(GetCharacterInventoryRequest request)
        {
            Character character = CharacterOf(Me(), request.CharacterId);
            return new GetCharacterInventoryResult
            {
                CharacterId = character.CharacterId,
                Inventory = character.Inventory.Select(Snapshot).ToList(),
                VirtualCurrency = new Dictionary<string, int>(character.VirtualCurrency),
                VirtualCurrencyRechargeTimes = new Dictionary<string, VirtualCurrencyRechargeTime>()
            };
        }

        public WriteEventResponse WriteCharacterEvent(WriteClientCharacterEventRequest request)
        {
            Character character = CharacterOf(Me(), request.CharacterId);
            return Keep(character.CharacterId, request.EventName, request.Timestamp, request.Body);
        }

        public UpdateCharacterStatisticsResult UpdateCharacterStatistics(UpdateCharacterStatisticsRequest request)
        {
            Character character = CharacterOf(Me(), request.CharacterId);
            // Each value is written as sent, without the title setting that the service needs
            // before it accepts client-posted statistics.
            foreach (KeyValuePair<string, int> statistic in request.CharacterStatistics ?? new Dictionary<string, int>())
            {
                character.Statistics[statistic.Key] = statistic.Value;
            }
            return new UpdateCharacterStatisticsResult();
        }

        public GetCharacterStatisticsResult GetCharacterStatistics(GetCharacterStatisticsRequest request)
        {
            Character character = CharacterOf(Me(), request.CharacterId);
            return new GetCharacterStatisticsResult { CharacterStatistics = new Dictionary<string, int>(character.Statistics) };
        }

        /// <summary>The statistic's current version, made the first time the statistic is written.</summary>
        uint CurrentVersion(string statisticName, bool create)
        {
            List<PlayerStatisticVersion> versions;
            if (!StatisticVersions.TryGetValue(statisticName, out versions))
            {
                if (!create) { return 0; }
                versions = new List<PlayerStatisticVersion> { new PlayerStatisticVersion { StatisticName = statisticName, Version = 0, ActivationTime = DateTime.UtcNow } };
                StatisticVersions.Add(statisticName, versions);
            }
            return versions[versions.Count - 1].Version;
        }

        public UpdatePlayerStatisticsResult UpdatePlayerStatistics(UpdatePlayerStatisticsRequest request)
        {
            Player me = Me();
            // These client updates need no title setting here, unlike the service, which allows
            // them only when clients may post statistics. The value sent always replaces the
            // stored one. The service can instead keep the minimum, maximum or sum, as the
            // statistic's aggregation method says.
            foreach (StatisticUpdate update in request.Statistics ?? new List<StatisticUpdate>())
            {
                Require(update.StatisticName, "StatisticName");
                uint current = CurrentVersion(update.StatisticName, true);
                if (update.Version.HasValue && update.Version.Value != current)
                {
                    throw Fail(PlayFabErrorCode.InvalidParams, "Version " + update.Version + " of " + update.StatisticName + " is not the current one");
                }
                Dictionary<uint, int> values;
                if (!me.Statistics.TryGetValue(update.StatisticName, out values)) { me.Statistics[update.StatisticName] = values = new Dictionary<uint, int>(); }
                values[current] = update.Value;
            }
            return new UpdatePlayerStatisticsResult();
        }

        /// <summary>The player's value of the statistic in that version (the current one when none is given), if any.</summary>
        int? StatisticValue(Player player, string statisticName, uint? version = null)
        {
            Dictionary<uint, int> values;
            int value;
            if (player.Statistics.TryGetValue(statisticName, out values) && values.TryGetValue(version ?? CurrentVersion(statisticName, false), out value)) { return value; }
            return null;
        }

        List<StatisticValue> Statistics(Player player, List<string> names)
        {
            return player.Statistics.Keys.Where(name => names == null || names.Count == 0 || names.Contains(name))
                .Where(name => StatisticValue(player, name).HasValue)
                .Select(name => new StatisticValue { StatisticName = name, Value = StatisticValue(player, name).Value, Version = CurrentVersion(name, false) }).ToList();
        }

        public GetPlayerStatisticsResult GetPlayerStatistics(GetPlayerStatisticsRequest request)
        {
            Player me = Me();
            if (request.StatisticNameVersions == null || request.StatisticNameVersions.Count == 0)
            {
                return new GetPlayerStatisticsResult { Statistics = Statistics(me, request.StatisticNames) };
            }
            return new GetPlayerStatisticsResult
            {
                Statistics = request.StatisticNameVersions.Where(v => StatisticValue(me, v.StatisticName, v.Version).HasValue)
                    .Select(v => new StatisticValue { StatisticName = v.StatisticName, Version = v.Version, Value = StatisticValue(me, v.StatisticName, v.Version).Value }).ToList()
            };
        }

        public GetPlayerStatisticVersionsResult GetPlayerStatisticVersions(GetPlayerStatisticVersionsRequest request)
        {
            Me();
            List<PlayerStatisticVersion> versions;
            StatisticVersions.TryGetValue(request.StatisticName ?? "", out versions);
            return new GetPlayerStatisticVersionsResult { StatisticVersions = (versions ?? new List<PlayerStatisticVersion>()).Select(Snapshot).ToList() };
        }

        /// <summary>The players that have the statistic, highest first, with their positions.</summary>
        List<PlayerLeaderboardEntry> Ranking(IEnumerable<Player> players, string statisticName)
        {
            return players.Where(p => StatisticValue(p, statisticName).HasValue)
                .OrderByDescending(p => StatisticValue(p, statisticName).Value)
                .Select((p, i) => new PlayerLeaderboardEntry { PlayFabId = p.PlayFabId, DisplayName = p.DisplayName, StatValue = StatisticValue(p, statisticName).Value, Position = i })
                .ToList();
        }

        /// <summary>The part of a ranking that starts at a position, or that centres on an entry.</summary>
        static List<T> Page<T>(List<T> ranking, int? maxResultsCount, int startPosition = 0, Func<T, bool> centre = null)
        {
            // Any count is taken as is, where the service caps leaderboard pages at 100 entries.
            int count = maxResultsCount ?? 10;
            if (centre != null)
            {
                int index = ranking.FindIndex(e => centre(e));
                startPosition = Math.Max(0, Math.Min(index - count / 2, ranking.Count - count));
            }
            return ranking.Skip(startPosition).Take(count).ToList();
        }

        IEnumerable<Player> MeAndFriends()
        {
            Player me = Me();
            return new[] { me }.Concat(me.Friends.Keys.Select(id => Players[id]));
        }

        public GetLeaderboardResult GetLeaderboard(GetLeaderboardRequest request)
        {
            Me();
            return new GetLeaderboardResult { Leaderboard = Page(Ranking(Players.Values, request.StatisticName), request.MaxResultsCount, request.StartPosition) };
        }

        public GetLeaderboardAroundPlayerResult GetLeaderboardAroundPlayer(GetLeaderboardAroundPlayerRequest request)
        {
            Me();
            string playFabId = PlayerOrMe(request.PlayFabId).PlayFabId;
            return new GetLeaderboardAroundPlayerResult { Leaderboard = Page(Ranking(Players.Values, request.StatisticName), request.MaxResultsCount, 0, e => e.PlayFabId == playFabId) };
        }

        public GetLeaderboardResult GetFriendLeaderboard(GetFriendLeaderboardRequest request)
        {
            return new GetLeaderboardResult { Leaderboard = Page(Ranking(MeAndFriends(), request.StatisticName), request.MaxResultsCount, request.StartPosition) };
        }

        public GetFriendLeaderboardAroundPlayerResult GetFriendLeaderboardAroundPlayer(GetFriendLeaderboardAroundPlayerRequest request)
        {
            List<PlayerLeaderboardEntry> ranking = Ranking(MeAndFriends(), request.StatisticName);
            string playFabId = PlayerOrMe(request.PlayFabId).PlayFabId;
            return new GetFriendLeaderboardAroundPlayerResult { Leaderboard = Page(ranking, request.MaxResultsCount, 0, e => e.PlayFabId == playFabId) };
        }

        /// <summary>The characters that have the statistic (of that type, where one is given), highest first.</summary>
        List<CharacterLeaderboardEntry> CharacterRanking(string statisticName, string characterType)
        {
            return AllCharacters().Where(c => c.Statistics.ContainsKey(statisticName ?? "") && (String.IsNullOrEmpty(characterType) || c.CharacterType == characterType))
                .OrderByDescending(c => c.Statistics[statisticName])
                .Select((c, i) => new CharacterLeaderboardEntry
                {
                    CharacterId = c.CharacterId,
                    CharacterName = c.CharacterName,
                    CharacterType = c.CharacterType,
                    PlayFabId = c.PlayFabId,
                    DisplayName = Players[c.PlayFabId].DisplayName,
                    StatValue = c.Statistics[statisticName],
                    Position = i
                }).ToList();
        }

        public GetCharacterLeaderboardResult GetCharacterLeaderboard(GetCharacterLeaderboardRequest request)
        {
            Me();
            return new GetCharacterLeaderboardResult { Leaderboard = Page(CharacterRanking(request.StatisticName, request.CharacterType), request.MaxResultsCount, request.StartPosition) };
        }

        public GetLeaderboardAroundCharacterResult GetLeaderboardAroundCharacter(GetLeaderboardAroundCharacterRequest request)
        {
            Character character = CharacterOf(Me(), request.CharacterId);
            return new GetLeaderboardAroundCharacterResult { Leaderboard = Page(CharacterRanking(request.StatisticName, request.CharacterType), request.MaxResultsCount, 0, e => e.CharacterId == character.CharacterId) };
        }

        public GetLeaderboardForUsersCharactersResult GetLeaderboardForUserCharacters(GetLeaderboardForUsersCharactersRequest request)
        {
            Player me = Me();
            return new GetLeaderboardForUsersCharactersResult { Leaderboard = CharacterRanking(request.StatisticName, null).Where(e => e.PlayFabId == me.PlayFabId).Take(request.MaxResultsCount).ToList() };
        }

        UserAccountInfo AccountInfo(Player player)
        {
            Func<string, string> linked = kind =>
            {
                string id;
                return player.Identities.TryGetValue(kind, out id) ? id : null;
            };
            // isBanned is always false here, unlike the service's account info, which reports
            // banned players as banned.
            return new UserAccountInfo
            {
                PlayFabId = player.PlayFabId,
                Created = player.Created,
                Username = player.Username,
                TitleInfo = new UserTitleInfo { DisplayName = player.DisplayName, Origination = player.Origination, Created = player.Created, FirstLogin = player.FirstLogin, LastLogin = player.LastLogin, isBanned = false },
                PrivateInfo = player.Email == null ? null : new UserPrivateAccountInfo { Email = player.Email },
                CustomIdInfo = linked("CustomId") == null ? null : new UserCustomIdInfo { CustomId = linked("CustomId") },
                AndroidDeviceInfo = linked("AndroidDevice") == null ? null : new UserAndroidDeviceInfo { AndroidDeviceId = linked("AndroidDevice") },
                IosDeviceInfo = linked("IOSDevice") == null ? null : new UserIosDeviceInfo { IosDeviceId = linked("IOSDevice") },
                FacebookInfo = linked("Facebook") == null ? null : new UserFacebookInfo { FacebookId = linked("Facebook") },
                GameCenterInfo = linked("GameCenter") == null ? null : new UserGameCenterInfo { GameCenterId = linked("GameCenter") },
                GoogleInfo = linked("Google") == null ? null : new UserGoogleInfo { GoogleId = linked("Google") },
                KongregateInfo = linked("Kongregate") == null ? null : new UserKongregateInfo { KongregateId = linked("Kongregate") },
                SteamInfo = linked("Steam") == null ? null : new UserSteamInfo { SteamId = linked("Steam") },
                TwitchInfo = linked("Twitch") == null ? null : new UserTwitchInfo { TwitchId = linked("Twitch") }
            };
        }

        /// <summary>The player's info that the sign-in asked for, and nothing else.</summary>
        GetPlayerCombinedInfoResultPayload CombinedInfo(Player player, GetPlayerCombinedInfoRequestParams asked)
        {
            var info = new GetPlayerCombinedInfoResultPayload();
            if (asked.GetUserAccountInfo) { info.AccountInfo = AccountInfo(player); }
            if (asked.GetUserInventory) { info.UserInventory = player.Inventory.Select(Snapshot).ToList(); }
            if (asked.GetUserVirtualCurrency)
            {
                info.UserVirtualCurrency = Balances(player);
                info.UserVirtualCurrencyRechargeTimes = RechargeTimes(player);
            }
            if (asked.GetUserData)
            {
                info.UserData = player.Data.Read(asked.UserDataKeys, null, false);
                info.UserDataVersion = player.Data.Version;
            }
            if (asked.GetUserReadOnlyData)
            {
                info.UserReadOnlyData = player.ReadOnlyData.Read(asked.UserReadOnlyDataKeys, null, false);
                info.UserReadOnlyDataVersion = player.ReadOnlyData.Version;
            }
            if (asked.GetCharacterList) { info.CharacterList = player.Characters.Select(Describe).ToList(); }
            if (asked.GetCharacterInventories)
            {
                info.CharacterInventories = player.Characters.Select(c => new CharacterInventory { CharacterId = c.CharacterId, Inventory = c.Inventory.Select(Snapshot).ToList() }).ToList();
            }
            if (asked.GetTitleData) { info.TitleData = Pick(TitleData, asked.TitleDataKeys); }
            if (asked.GetPlayerStatistics) { info.PlayerStatistics = Statistics(player, asked.PlayerStatisticNames); }
            return info;
        }
    }
}
