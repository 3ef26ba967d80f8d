/*
 * Tests the character, statistics, leaderboard and combined-info actions against the in-memory
 * title. The helpers build state through the same actions a user's FSM would run: Character signs
 * a player in and turns a catalog token into a character, Score and Post write statistics, and
 * Ranked sets up a ranked group with friends. Many results come back as FsmArrays of wrapper
 * objects. The tests feed these, or a single entry picked by index, into the matching properties
 * actions, chaining one action's output variable into the next action's input. Some setup writes
 * directly into Title when no action covers it, such as adding statistic versions or read-only
 * data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using Xunit;

namespace PVUE.Tests
{
    public class CharacterTests : ActionTest
    {
        /// <summary>Gives the title a character token, signs the player in with one, and makes a character.</summary>
        string Character(string customId, string name, string type = "warrior")
        {
            // The catalog is made only once per test, so a second Character call does not replace
            // it. Each test starts with an empty title.
            if (!Title.Catalogs.ContainsKey("Main"))
            {
                Title.Catalogs["Main"] = new List<CatalogItem>
                {
                    new CatalogItem { ItemId = "warrior", CanBecomeCharacter = true },
                    new CatalogItem { ItemId = "mage", CanBecomeCharacter = true },
                    new CatalogItem { ItemId = "sword" }
                };
            }
            // Signing in with a known custom ID returns to the same account, so repeated calls for
            // one player add characters to that player.
            SignIn(customId);
            // The grant fails with ItemNotFound unless the player holds a token of that item. The
            // name is part of the instance ID, so two tokens of one type stay distinct.
            Title.CurrentPlayer.Inventory.Add(new ItemInstance { ItemId = type, ItemInstanceId = "token-" + name });
            return Run<PVUEActionsClientGrantCharacterToUser>(a => { a.itemID.Value = type; a.characterName.Value = name; }).characterID.Value;
        }

        PVUEActionsClientUpdateCharacterStatistics Score(string characterId, int score)
        {
            // Keys and values are parallel arrays, so the key at index 0 pairs with the value at
            // index 0. The write goes to a character of the player who is current at that moment.
            return Run<PVUEActionsClientUpdateCharacterStatistics>(a => { a.characterID.Value = characterId; a.CharacterStatistics_Keys.Values = new[] { "score" }; a.CharacterStatistics_Value.Values = new object[] { score }; });
        }

        [Fact]
        public void ACharacterTokenBecomesACharacter()
        {
            SignIn("ann");
            // Only the warrior item exists here, so the outcome turns on the token alone.
            Title.Catalogs["Main"] = new List<CatalogItem> { new CatalogItem { ItemId = "warrior", CanBecomeCharacter = true } };
            AssertFailed(Run<PVUEActionsClientGrantCharacterToUser>(a => { a.itemID.Value = "warrior"; a.characterName.Value = "Conan"; }), PlayFabErrorCode.ItemNotFound);
            Title.CurrentPlayer.Inventory.Add(new ItemInstance { ItemId = "warrior", ItemInstanceId = "token" });

            var grant = Run<PVUEActionsClientGrantCharacterToUser>(a => { a.itemID.Value = "warrior"; a.characterName.Value = "Conan"; });

            Assert.True(grant.theResult.Value);
            Assert.Equal("warrior", grant.characterType.Value);
            Assert.Equal(grant.characterID.Value, Title.CurrentPlayer.Characters.Single().CharacterId);
            // The token is consumed, leaving the inventory empty.
            Assert.Empty(Title.CurrentPlayer.Inventory);
        }

        [Fact]
        public void ThePlayersCharactersAreListedAndUnpacked()
        {
            string conan = Character("ann", "Conan");
            string merlin = Character("ann", "Merlin", "mage");

            var all = Run<PVUEActionsClientGetAllUserCharacters>();
            // The whole characters array is passed along. Index 1 picks the second character
            // created, the mage, as the next assertion shows.
            var fromIndex = Run<PVUEActionsClientGetCharacterResultPropertiesFromIndex>(a => { a.characters = all.characters; a.index.Value = 1; });
            // storeCharacter holds the picked entry. Its first value is cast back to a
            // UnityEngine.Object to feed the character variable of the properties action.
            var properties = Run<PVUEActionsClientGetCharacterResultProperties>(a => a.character.Value = (UnityEngine.Object)fromIndex.storeCharacter.Values[0]);

            Assert.Equal(2, all.characters.Values.Length);
            Assert.Equal(new[] { merlin, "Merlin", "mage" }, new[] { fromIndex.characterID.Value, fromIndex.characterName.Value, fromIndex.characterType.Value });
            Assert.Equal(merlin, properties.characterID.Value);
            Assert.True(fromIndex.Finished && properties.Finished);
        }

        [Fact]
        public void CharacterDataIsWrittenReadBackAndUnpacked()
        {
            string conan = Character("ann", "Conan");
            // Read-only data is written directly, because this test runs no action that writes it.
            Title.CurrentPlayer.Characters[0].ReadOnlyData.Write(new Dictionary<string, string> { { "class", "barbarian" } }, null, UserDataPermission.Public);

            var update = Run<PVUEActionsClientUpdateCharacterData>(a => { a.characterID.Value = conan; a.Data_Keys.Values = new[] { "hp" }; a.Data_Values.Values = new[] { "40" }; });
            var data = Run<PVUEActionsClientGetCharacterData>(a => a.characterID.Value = conan);
            var readOnly = Run<PVUEActionsClientGetCharacterReadOnlyData>(a => a.characterID.Value = conan);
            var record = Run<PVUEActionsClientGetUserDataRecordPropertiesFromIndex>(a => { a.userDatas = readOnly.Data_Values; a.index.Value = 0; });
            // Of the two keys asked for, only hp exists, so only hp comes back.
            var dataByKey = Run<PVUEActionsClientGetCharacterData>(a => { a.characterID.Value = conan; a.keys.Values = new object[] { "hp", "mp" }; });
            var readOnlyByKey = Run<PVUEActionsClientGetCharacterReadOnlyData>(a => { a.characterID.Value = conan; a.keys.Values = new object[] { "class" }; });

            // The first write to a character's data yields version 1.
            Assert.Equal(1, update.dataVersion.Value);
            // Character data is kept apart from the player's own data, which stays empty.
            Assert.Empty(Title.CurrentPlayer.Data.Records);
            Assert.Equal(new[] { conan, "hp" }, new object[] { data.characterIDResponse.Value, data.Data_Keys.Values[0] });
            // Each data value comes back as a wrapper record whose variable holds the stored
            // string.
            Assert.Equal("40", ((WeltaLin.ClientModels.UserDataRecord)data.Data_Values.Values[0]).userDataRecord.Value);
            Assert.Equal(1, data.dataVersion.Value);
            Assert.Equal(new[] { "class" }, readOnly.Data_Keys.Values);
            Assert.Equal(new[] { "hp" }, dataByKey.Data_Keys.Values);
            Assert.Equal(new[] { "class" }, readOnlyByKey.Data_Keys.Values);
            Assert.Equal(new object[] { "barbarian", UserDataPermission.Public }, new object[] { record.value.Value, record.permission.Value });
            // The lookup fails on the character ID before any data would be written.
            AssertFailed(Run<PVUEActionsClientUpdateCharacterData>(a => a.characterID.Value = "nobody"), PlayFabErrorCode.CharacterNotFound);
        }

        [Fact]
        public void ACharactersInventoryIsItsOwn()
        {
            string conan = Character("ann", "Conan");
            // The item and the currency are put straight onto the character, so the inventory read
            // must return the character's holdings.
            Title.CurrentPlayer.Characters[0].Inventory.Add(new ItemInstance { ItemId = "sword", ItemInstanceId = "s1" });
            Title.CurrentPlayer.Characters[0].VirtualCurrency["GO"] = 12;

            var inventory = Run<PVUEActionsClientGetCharacterInventory>(a => a.characterID.Value = conan);

            Assert.Equal(conan, inventory.characterIDResponse.Value);
            Assert.Equal(new[] { "s1" }, inventory.inventory.Values.Select(i => ((WeltaLin.ClientModels.ItemInstance)i).itemInstance.ItemInstanceId));
            Assert.Equal(new[] { "GO" }, inventory.VirtualCurrency_Keys.Values);
            // Currency values come back boxed as ints, parallel to the currency keys.
            Assert.Equal(new object[] { 12 }, inventory.VirtualCurrency_Values.Values);
            Assert.True(inventory.Finished);
        }

        [Fact]
        public void CharacterEventsAreKeptForTheCharacter()
        {
            string conan = Character("ann", "Conan");
            var value = ScriptableObject.CreateInstance<WeltaLin.JsonObject>();
            value.jsonObject = new PlayFab.Json.JsonObject { { "gold", 5 } };

            // The body is given as parallel key and value arrays, with each value a JsonObject
            // wrapper.
            var written = Run<PVUEActionsClientWriteCharacterEvent>(a => { a.characterID.Value = conan; a.eventName.Value = "chest_opened"; a.Body_Keys.Values = new[] { "loot" }; a.Body_Values.Values = new object[] { value }; });

            Assert.True(written.Finished);
            // The event gets an ID the action returns, and it is stored under the character's ID
            // as its entity.
            Assert.Equal(new[] { written.eventID.Value, conan }, new[] { Title.Events.Single().EventId, Title.Events.Single().EntityId });
            // The stored body holds the wrapper's JsonObject instance itself, not a copy.
            Assert.Same(value.jsonObject, Title.Events.Single().Body["loot"]);
            AssertFailed(Run<PVUEActionsClientWriteCharacterEvent>(a => { a.characterID.Value = "nobody"; a.eventName.Value = "x"; }), PlayFabErrorCode.CharacterNotFound);
        }

        [Fact]
        public void CharacterStatisticsAreWrittenAndReadBack()
        {
            string conan = Character("ann", "Conan");

            var update = Score(conan, 70);
            var read = Run<PVUEActionsClientGetCharacterStatistics>(a => a.characterID.Value = conan);

            Assert.True(update.Finished);
            Assert.Equal(new[] { "score" }, read.CharacterStatistics_Keys.Values);
            Assert.Equal(new object[] { 70 }, read.CharacterStatistics_Value.Values);
        }

        PVUEActionsClientUpdatePlayerStatistics Post(string name, int value, int version = 0)
        {
            // Builds the update list through the properties action. The strings and ints convert
            // implicitly to FsmString and FsmInt, and the version defaults to 0.
            var update = Run<PVUEActionsClientSetStatisticUpdateProperties>(a => { a.statisticNames = new FsmString[] { name }; a.values = new FsmInt[] { value }; a.versions = new FsmInt[] { version }; });
            return Run<PVUEActionsClientUpdatePlayerStatistics>(a => a.statistics = update.statistics);
        }

        [Fact]
        public void PlayerStatisticsAreWrittenReadByNameAndVersionAndUnpacked()
        {
            SignIn("ann");
            Post("score", 10);
            // Version 1 is added directly. The lookup relies on the first post having already
            // created the version list for score.
            Title.StatisticVersions["score"].Add(new PlayerStatisticVersion { StatisticName = "score", Version = 1, ActivationTime = DateTime.UtcNow });
            // 25 is posted to version 1, while version 0 keeps 10.
            var current = Post("score", 25, 1);
            var byName = Run<PVUEActionsClientGetPlayerStatistics>(a => a.statisticNames.Values = new[] { "score" });
            var old = ScriptableObject.CreateInstance<WeltaLin.ClientModels.StatisticNameVersion>();
            old.statisticNameVersion = new StatisticNameVersion { StatisticName = "score", Version = 0 };
            // Asking by name and version reaches the older version 0, which is wrapped as the
            // action expects.
            var byVersion = Run<PVUEActionsClientGetPlayerStatistics>(a => a.statisticNameVersions.Values = new object[] { old });
            var fromIndex = Run<PVUEActionsClientGetStatisticValuePropertiesFromIndex>(a => { a.statistics = byVersion.statistics; a.index.Value = 0; });
            var properties = Run<PVUEActionsClientGetStatisticValueProperties>(a => a.statistics = fromIndex.storeStatistics);

            Assert.True(current.Finished);
            // Version is compared as 1u because StatisticValue.Version is unsigned. A read by name
            // alone returns the newest version: 25 at version 1.
            Assert.Equal(new object[] { "score", 25, 1u }, new object[] { Value(byName, 0).StatisticName, Value(byName, 0).Value, Value(byName, 0).Version });
            Assert.Equal(new object[] { "score", 10, 0 }, new object[] { fromIndex.statisticName.Value, fromIndex.value.Value, fromIndex.version.Value });
            Assert.Equal(10, properties.value.Value);
            Assert.True(properties.Finished);
            // Once version 1 exists, writing to version 0 is refused.
            AssertFailed(Post("score", 5, 0), PlayFabErrorCode.InvalidParams);
            // versions is not set and stays the empty array AddAction gave it.
            var unversioned = Run<PVUEActionsClientSetStatisticUpdateProperties>(a => { a.statisticNames = new FsmString[] { "score" }; a.values = new FsmInt[] { 30 }; });
            // A fresh object array holding the one update is passed. With no version given, 30
            // lands in version 1, the current one, as the next line checks.
            Assert.True(Run<PVUEActionsClientUpdatePlayerStatistics>(a => a.statistics.Values = new object[] { unversioned.statistics.Values[0] }).Finished);
            Assert.Equal(30, Title.CurrentPlayer.Statistics["score"][1]);
        }

        static StatisticValue Value(PVUEActionsClientGetPlayerStatistics read, int index)
        {
            // Unwraps one entry of the statistics array into the client model it wraps.
            return ((WeltaLin.ClientModels.StatisticValue)read.statistics.Values[index]).statisticValue;
        }

        [Fact]
        public void StatisticVersionsAreListedAndUnpackedByIndex()
        {
            SignIn("ann");
            Post("score", 10);
            // A second version is added so that the list holds two entries.
            Title.StatisticVersions["score"].Add(new PlayerStatisticVersion { StatisticName = "score", Version = 1, ActivationTime = new DateTime(2026, 2, 1) });

            var versions = Run<PVUEActionsClientGetPlayerStatisticVersions>(a => a.statisticName.Value = "score");
            var second = Run<PVUEActionsClientGetPlayerStatisticVersionProperties>(a => { a.playerStatistics = versions.statisticVersions; a.index.Value = 1; });
            var first = Run<PVUEActionsClientGetPlayerStatisticVersionPropertiesFromIndex>(a => { a.playerStatistics = versions.statisticVersions; a.index.Value = 0; });

            Assert.Equal(2, versions.statisticVersions.Values.Length);
            // activationTime comes back as the DateTime's ToString text, and the entry at index 1
            // is version 1.
            Assert.Equal(new object[] { "score", 1, new DateTime(2026, 2, 1).ToString() }, new object[] { second.statisticName.Value, second.version.Value, second.activationTime.Value });
            Assert.Equal(0, first.version.Value);
            // storeStatistics holds the very wrapper from the list, not a new one.
            Assert.Same(versions.statisticVersions.Values[0], first.storeStatistics.Value);
            Assert.True(first.Finished && second.Finished);
        }

        /// <summary>Five players with scores 10 to 50; ann (30) has bob (50) and cy (10) as friends.</summary>
        Dictionary<string, string> Ranked()
        {
            var ids = new Dictionary<string, string>();
            foreach (var player in new[] { Tuple.Create("cy", 10), Tuple.Create("dee", 20), Tuple.Create("ann", 30), Tuple.Create("eve", 40), Tuple.Create("bob", 50) })
            {
                // Each SignIn makes that player current, so the Post right after it writes that
                // player's score.
                ids[player.Item1] = SignIn(player.Item1);
                Post("score", player.Item2);
            }
            // Signing back in as the score-30 player makes the friends below, and the later
            // "around me" reads, belong to that player.
            SignIn("ann");
            Run<PVUEActionsClientAddFriend>(a => a.friendPlayfabID.Value = ids["bob"]);
            Run<PVUEActionsClientAddFriend>(a => a.friendPlayfabID.Value = ids["cy"]);
            return ids;
        }

        static IEnumerable<string> Entries(FsmArray leaderboard)
        {
            // Formats each entry as position:score, e.g. "1:40" for the entry at position 1 with
            // 40.
            return leaderboard.Values.Select(e => ((WeltaLin.ClientModels.PlayerLeaderboardEntry)e).playerLeaderboardEntry).Select(e => e.Position + ":" + e.StatValue);
        }

        [Fact]
        public void LeaderboardsRankPlayersHighestFirst()
        {
            var ids = Ranked();

            // Positions are zero-based with 50 at 0. Starting at 1 with two results therefore
            // gives 40 and 30.
            var top = Run<PVUEActionsClientGetLeaderboard>(a => { a.statisticName.Value = "score"; a.startPosition.Value = 1; a.maxResultsCount.Value = 2; });
            // The player with 20 is at position 3. Three results around that player give positions
            // 2 to 4, which are 30, 20 and 10.
            var around = Run<PVUEActionsClientGetLeaderboardAroundPlayer>(a => { a.statisticName.Value = "score"; a.playfabID.Value = ids["dee"]; a.maxResultsCount.Value = 3; });
            // The friend leaderboard holds the current player and both friends, ranked among
            // themselves from 0: 50, 30, 10.
            var friends = Run<PVUEActionsClientGetFriendLeaderboard>(a => { a.statisticName.Value = "score"; a.maxResultsCount.Value = 10; });
            // With room for one, only the current player's own entry is returned, at friend
            // position 1.
            var aroundMe = Run<PVUEActionsClientGetFriendLeaderboardAroundPlayer>(a => { a.statisticName.Value = "score"; a.maxResultsCount.Value = 1; });

            Assert.Equal(new[] { "1:40", "2:30" }, Entries(top.leaderBoard));
            Assert.Equal(new[] { "2:30", "3:20", "4:10" }, Entries(around.leaderBoard));
            Assert.Equal(new[] { "0:50", "1:30", "2:10" }, Entries(friends.leaderBoard));
            Assert.Equal(new[] { "1:30" }, Entries(aroundMe.leaderBoard));
            Assert.Equal(ids["bob"], ((WeltaLin.ClientModels.PlayerLeaderboardEntry)friends.leaderBoard.Values[0]).playerLeaderboardEntry.PlayFabId);
            Assert.True(top.Finished && around.Finished && friends.Finished && aroundMe.Finished);
        }

        [Fact]
        public void CharacterLeaderboardsRankCharactersAndUnpack()
        {
            // The first player's warrior scores 90. The later players' characters score 70
            // (warrior) and 80 (mage).
            string bobs = Character("bob", "Brute");
            Score(bobs, 90);
            string conan = Character("ann", "Conan");
            Score(conan, 70);
            string merlin = Character("ann", "Merlin", "mage");
            Score(merlin, 80);

            // Only warriors are ranked, so the mage is left out: 90 comes before 70.
            var warriors = Run<PVUEActionsClientGetCharacterLeaderboard>(a => { a.statisticName.Value = "score"; a.characterType.Value = "warrior"; a.maxResultsCount.Value = 10; });
            var around = Run<PVUEActionsClientGetLeaderboardAroundCharacter>(a => { a.statisticName.Value = "score"; a.characterID.Value = conan; a.maxResultsCount.Value = 1; });
            // The current player is the last one Character signed in. That player's two characters
            // come back as 80 then 70.
            var mine = Run<PVUEActionsClientGetLeaderboardForUserCharacters>(a => { a.statisticName.Value = "score"; a.maxResultsCount.Value = 10; });
            var entry = Run<PVUEActionsClientGetCharacterLeaderboardEntryPropertiesFromIndex>(a => { a.leaderboard = mine.leaderBoard; a.index.Value = 1; });
            var properties = Run<PVUEActionsClientGetCharacterLeaderboardEntryProperties>(a => a.leaderboard = entry.storeLeaderboard);

            Assert.Equal(new[] { "Brute", "Conan" }, Names(warriors.leaderBoard));
            Assert.Equal(new[] { "Conan" }, Names(around.leaderBoard));
            Assert.Equal(new[] { "Merlin", "Conan" }, Names(mine.leaderBoard));
            // The position is the character's overall rank, not its index in this list. 90, 80 and
            // 70 put the 70 warrior at 2, even though it is entry 1 here.
            Assert.Equal(new object[] { Title.CurrentPlayer.PlayFabId, conan, "Conan", "warrior", 70, 2 }, new object[] { entry.playfabID.Value, entry.characterID.Value, entry.characterName.Value, entry.characterType.Value, entry.statValue.Value, entry.position.Value });
            Assert.Equal(70, properties.statValue.Value);
            Assert.True(entry.Finished && properties.Finished);
        }

        static IEnumerable<string> Names(FsmArray leaderboard)
        {
            // Reads each character's name from the wrapped leaderboard entries.
            return leaderboard.Values.Select(e => ((WeltaLin.ClientModels.CharacterLeaderboardEntry)e).characterLeaderboardEntry.CharacterName);
        }

        [Fact]
        public void SigningInWithGoogleOrTwitchReturnsTheCombinedInfoAskedFor()
        {
            Title.TitleData["motd"] = "hi";
            Title.TitleData["max"] = "9";
            string conan = Character("ann", "Conan");
            // The Google and Twitch identities are linked to the current player so the sign-ins
            // below find this account.
            Run<PVUEActionsClientLinkGoogleAccount>(a => a.serverAuthCode.Value = "g-ann");
            Run<PVUEActionsClientLinkTwitch>(a => a.accessToken.Value = "tw-ann");
            Title.CurrentPlayer.Email = "ann@example.org";
            Title.CurrentPlayer.Inventory.Add(new ItemInstance { ItemId = "sword", ItemInstanceId = "s1" });
            Title.CurrentPlayer.VirtualCurrency["GO"] = 7;
            Title.CurrentPlayer.ReadOnlyData.Write(new Dictionary<string, string> { { "rank", "gold" } }, null, UserDataPermission.Private);
            // Two keys are written, but the key filter below asks for only level.
            Run<PVUEActionsClientUpdateUserData>(a => { a.Data_Keys.Values = new[] { "level", "color" }; a.Data_Values.Values = new[] { "3", "red" }; });
            Post("score", 42);
            var parameters = Run<PVUEActionsClientSetGetPlayerCombinedInfoRequestParamsProperties>(a =>
            {
                // Every section is requested, so the payload should carry all the data set up
                // above.
                a.getUserInfo = a.getUserInentory = a.getUserVirtualCurrency = a.getUserData = a.getUserReadOnlyData = a.getCharacterList = a.getCharacterInventory = a.getTitleData = a.getPlayerStatistics = true;
                a.userDataKeys = new[] { "level" };
                // Of the two title data keys, only motd is asked for.
                a.titleDataKeys = new[] { "motd" };
            });

            var google = Run<PVUEActionsClientLoginWithGoogleAccount>(a => { a.titleID.Value = "T1"; a.serverAuthCode.Value = "g-ann"; a.infoRequestParameters = parameters.infoRequestParameters; });
            var info = Run<PVUEActionsClientGetPlayerCombinedInfoResultPayloadProperties>(a => a.infoResultPayload = google.infoResultPayload);

            Assert.Equal(new[] { "existingAccount" }, Fired(google));
            // The custom ID and origination come from the account having been created by a custom
            // ID sign-in.
            Assert.Equal(new[] { google.playFabId.Value, "ann@example.org", "g-ann", "ann", "CustomId" }, new[] { info.accountInfoPlayFabID.Value, info.privateInfoEmail.Value, info.googleInfoID.Value, info.customIDInfoID.Value, info.titleInfoOrigination.Value });
            Assert.Equal(new[] { "s1" }, info.inventory.Values.Select(i => ((WeltaLin.ClientModels.ItemInstance)i).itemInstance.ItemInstanceId));
            Assert.Equal(new object[] { 7 }, info.VirtualCurrency_Values.Values);
            Assert.Equal(new[] { "level" }, info.UserData_Keys.Values);
            // One update of the player's data gives data version 1.
            Assert.Equal(1, info.userDataVersion.Value);
            Assert.Equal(new[] { "rank" }, info.UserReadOnlyData_Keys.Values);
            Assert.Equal(conan, ((WeltaLin.ClientModels.CharacterResult)info.characterList.Values[0]).characterResult.CharacterId);
            Assert.Equal(conan, ((WeltaLin.ClientModels.CharacterInventory)info.characterInventories.Values[0]).characterInventory.CharacterId);
            Assert.Equal(new object[] { "hi" }, info.TitleData_Values.Values);
            Assert.Equal(42, ((WeltaLin.ClientModels.StatisticValue)info.playerStatistics.Values[0]).statisticValue.Value);
            Assert.True(info.Finished);
            // The payload object is changed in place. The next properties run reads the same
            // object, so it sees the nulls.
            var googlePayload = ((WeltaLin.ClientModels.GetPlayerCombinedInfoResultPayload)google.infoResultPayload.Value).getPlayerCombinedInfoResultPayload;
            googlePayload.UserVirtualCurrencyRechargeTimes = null;
            googlePayload.AccountInfo.TitleInfo.isBanned = null;
            var unsetBan = Run<PVUEActionsClientGetPlayerCombinedInfoResultPayloadProperties>(a => a.infoResultPayload = google.infoResultPayload);
            googlePayload.AccountInfo.TitleInfo = null;
            var noTitleInfo = Run<PVUEActionsClientGetPlayerCombinedInfoResultPayloadProperties>(a => a.infoResultPayload = google.infoResultPayload);
            Assert.True(unsetBan.Finished && noTitleInfo.Finished);
            // A null recharge map unpacks to empty keys, and a null ban flag reads as false.
            Assert.Empty(unsetBan.VirtualCurrencyRecharge_Keys.Values);
            Assert.False(unsetBan.titleInfoIsBanned.Value);
            // With TitleInfo gone, the other account fields still unpack.
            Assert.Equal("ann@example.org", noTitleInfo.privateInfoEmail.Value);

            // Only the account info is requested, so the other sections stay null.
            var onlyAccount = Run<PVUEActionsClientSetPlayerCombinedInfoRequestParamsProperties>(a => a.getUserInfo = true);
            var twitch = Run<PVUEActionsClientLoginWithTwitch>(a => { a.titleID.Value = "T1"; a.accessToken.Value = "tw-ann"; a.infoRequestParameters = onlyAccount.infoRequestParameters; });
            var payload = ((WeltaLin.ClientModels.GetPlayerCombinedInfoResultPayload)twitch.infoResultPayload.Value).getPlayerCombinedInfoResultPayload;
            var userInfo = ScriptableObject.CreateInstance<WeltaLin.ClientModels.UserAccountInfo>();
            // The account info is rewrapped in its own wrapper because the account properties
            // action takes a UserAccountInfo, not a payload.
            userInfo.userAccountInfo = payload.AccountInfo;
            var account = Run<PVUEActionsClientGetUserAccountInfoProperties>(a => a.userInfo.Value = userInfo);

            Assert.Null(payload.UserInventory);
            Assert.Null(payload.UserData);
            // titleInfoLastLogin is the player's LastLogin as ToString text, set by this Twitch
            // sign-in.
            Assert.Equal(new[] { twitch.playFabId.Value, "tw-ann", Title.CurrentPlayer.LastLogin.ToString() }, new[] { account.playFabID.Value, account.twitchID.Value, account.titleInfoLastLogin.Value });
            Assert.False(account.titleInfoIsBanned.Value);
            Assert.True(account.Finished);
            // Removing TitleInfo from the shared account info still lets the Twitch ID be read.
            payload.AccountInfo.TitleInfo = null;
            Assert.Equal("tw-ann", Run<PVUEActionsClientGetUserAccountInfoProperties>(a => a.userInfo.Value = userInfo).twitchID.Value);
        }
    }
}
