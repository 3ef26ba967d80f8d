/*
 * Runs the PlayMaker client actions for user, publisher and title data, news, time, content,
 * friends, shared groups, events and several smaller calls, and checks their outputs against the
 * Title state that the tests also set and read directly. Each test signs players in and then calls
 * Run with a lambda that fills the action's inputs. It then asserts on the action's output fields
 * and on what changed in Title. Order matters inside a test, because every sign-in and write
 * changes the same Title that later actions read. Two helpers wrap the user data write and turn
 * the read output into a dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HutongGames.PlayMaker.Actions;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using Xunit;

namespace PVUE.Tests
{
    /// <summary>
    /// Actions act as whichever player SignIn chose last, and SignIn returns that player's ID, so
    /// calling SignIn again partway through a test switches the acting player.
    /// </summary>
    public class DataTests : ActionTest
    {
        /// <summary>
        /// Runs the update action as the current player with parallel key and value arrays, one
        /// permission for all written keys, and any keys to delete. Empty key and value arrays plus
        /// a removal name delete a key without writing one.
        /// </summary>
        static PVUEActionsClientUpdateUserData Write(string[] keys, string[] values, UserDataPermission permission = UserDataPermission.Private, params string[] remove)
        {
            // remove is a params array, so a call with no extra arguments passes an empty array
            // rather than null.
            return Run<PVUEActionsClientUpdateUserData>(a => { a.Data_Keys.Values = keys; a.Data_Values.Values = values; a.KeysToRemove.Values = remove; a.permission = permission; });
        }

        /// <summary>
        /// Pairs each returned key with the record at the same index and unwraps the WeltaLin
        /// wrapper to its userDataRecord value. The two arrays must line up, and a duplicate key
        /// would make ToDictionary throw.
        /// </summary>
        static Dictionary<string, string> Read(PVUEActionsClientGetUserData read)
        {
            return read.Data_Keys.Values.Select((key, i) => new { key, record = ((WeltaLin.ClientModels.UserDataRecord)read.Data_Values.Values[i]).userDataRecord })
                .ToDictionary(p => (string)p.key, p => p.record.Value);
        }

        [Fact]
        public void UserDataIsWrittenAndReadBackWithItsVersion()
        {
            SignIn("ann");

            // One write of two keys gives data version 1. The second write only removes a key, yet
            // it still raises the version to 2, so a removal alone counts as a change.
            var first = Write(new[] { "level", "color" }, new[] { "3", "red" });
            var second = Write(new string[0], new string[0], UserDataPermission.Private, "color");
            // With no keys set, the read returns all remaining data. After the removal only level
            // is left, and the version reported is still 2.
            var all = Run<PVUEActionsClientGetUserData>();
            // A requested key that doesn't exist is left out of the result rather than failing the
            // read, so only level comes back.
            var some = Run<PVUEActionsClientGetUserData>(a => a.keys.Values = new object[] { "level", "missing" });

            Assert.True(first.Finished);
            Assert.Equal(1, first.dataVersion.Value);
            Assert.Equal(2, second.dataVersion.Value);
            Assert.Equal(new Dictionary<string, string> { { "level", "3" } }, Read(all));
            Assert.Equal(2, all.dataVersion.Value);
            Assert.Equal(new[] { "level" }, some.Data_Keys.Values);
        }

        [Fact]
        public void AnotherPlayersDataComesBackWithItsPublicKeysOnly()
        {
            // This player writes one public and one private key before a second player signs in.
            string ann = SignIn("ann");
            Write(new[] { "bio" }, new[] { "hello" }, UserDataPermission.Public);
            Write(new[] { "secret" }, new[] { "42" });
            SignIn("bob");

            // Setting playfabID reads that player's data instead of the current player's, and only
            // the public bio key is visible to another player.
            var read = Run<PVUEActionsClientGetUserData>(a => a.playfabID.Value = ann);

            Assert.Equal(new Dictionary<string, string> { { "bio", "hello" } }, Read(read));
        }

        [Fact]
        public void DataIsReadOnlyWhenChangedSinceTheGivenVersion()
        {
            SignIn("ann");
            Write(new[] { "level" }, new[] { "3" });

            // One write leaves the data at version 1. Asking for changes since version 1 returns
            // no keys, while asking since version 0 returns the single key.
            Assert.Empty(Run<PVUEActionsClientGetUserData>(a => a.ifChangedFromDataVersion.Value = 1).Data_Keys.Values);
            Assert.Single(Run<PVUEActionsClientGetUserData>(a => a.ifChangedFromDataVersion.Value = 0).Data_Keys.Values);
        }

        [Fact]
        public void UserDataRecordsUnpack()
        {
            SignIn("ann");
            Write(new[] { "level" }, new[] { "3" }, UserDataPermission.Public);
            var read = Run<PVUEActionsClientGetUserData>();

            // The FromIndex action takes record 0 from the read array and also keeps it in
            // storeUserData. The second action unpacks that stored record, and both must report
            // the same fields.
            var fromIndex = Run<PVUEActionsClientGetUserDataRecordPropertiesFromIndex>(a => { a.userDatas = read.Data_Values; a.index.Value = 0; });
            var properties = Run<PVUEActionsClientGetUserDataRecordProperties>(a => a.userData = fromIndex.storeUserData);

            // Each tuple holds Finished, value, permission and lastUpdated from one of the two
            // unpackers, so the same four checks run on both.
            foreach (var unpacked in new[] { Tuple.Create(fromIndex.Finished, fromIndex.value.Value, fromIndex.permission.Value, fromIndex.lastUpdated.Value), Tuple.Create(properties.Finished, properties.value.Value, properties.permission.Value, properties.lastUpdated.Value) })
            {
                Assert.True(unpacked.Item1);
                Assert.Equal("3", unpacked.Item2);
                Assert.Equal(UserDataPermission.Public, unpacked.Item3);
                // lastUpdated is compared with the stored record's LastUpdated run through
                // ToString, so the action's string must use the same formatting.
                Assert.Equal(Title.CurrentPlayer.Data.Records["level"].LastUpdated.ToString(), unpacked.Item4);
            }
        }

        [Fact]
        public void UserPublisherDataIsThePlayersOwn()
        {
            SignIn("ann");
            // Publisher data is written straight into the current player's PublisherData rather
            // than through an action. This single write puts its version at 1.
            Title.CurrentPlayer.PublisherData.Write(new Dictionary<string, string> { { "tier", "gold" } }, null, UserDataPermission.Private);

            var read = Run<PVUEActionsClientGetUserPublisherData>();

            Assert.True(read.Finished);
            Assert.Equal(new[] { "tier" }, read.Data_Keys.Values);
            // Values and permissions come back as separate arrays that run parallel to the keys,
            // with the permission given as its enum name.
            Assert.Equal(new[] { "gold" }, read.Data_Values_Value.Values);
            Assert.Equal(new[] { "Private" }, read.Data_Values_Permission.Values);
            Assert.Equal(1, read.dataVersion.Value);
            // Asking only for a key that doesn't exist gives an empty key array, not a failure.
            Assert.Empty(Run<PVUEActionsClientGetUserPublisherData>(a => a.keys.Values = new object[] { "missing" }).Data_Keys.Values);
        }

        [Fact]
        public void TitleAndPublisherDataComeBackAllOrByKeys()
        {
            SignIn("ann");
            // Title and publisher data are placed straight into the title's dictionaries, with no
            // action involved.
            Title.TitleData["motd"] = "hi";
            Title.TitleData["max"] = "9";
            Title.PublisherData["studio"] = "us";

            var all = Run<PVUEActionsClientGetTitleData>();
            var some = Run<PVUEActionsClientGetTitleData>(a => a.keys.Values = new object[] { "max" });
            var publisher = Run<PVUEActionsClientGetPublisherData>();

            // The check is order-sensitive: the keys must come back as motd then max, the order in
            // which they were added.
            Assert.Equal(new[] { "motd", "max" }, all.Data_Keys.Values);
            Assert.Equal(new[] { "hi", "9" }, all.Data_Values.Values);
            Assert.Equal(new[] { "9" }, some.Data_Values.Values);
            Assert.Equal(new[] { "us" }, publisher.Data_Values.Values);
            // The missing key is skipped, so only the studio value comes back.
            Assert.Equal(new[] { "us" }, Run<PVUEActionsClientGetPublisherData>(a => a.keys.Values = new object[] { "studio", "missing" }).Data_Values.Values);
        }

        [Fact]
        public void TitleNewsGivesTheNewestItemsAndOneUnpacks()
        {
            SignIn("ann");
            // Adds three news items, one per day, with IDs n1 to n3.
            for (int day = 1; day <= 3; day++)
            {
                Title.News.Add(new TitleNewsItem { NewsId = "n" + day, Title = "Day " + day, Body = "body " + day, Timestamp = new DateTime(2026, 1, day) });
            }

            // With count 2 the action keeps the two newest items, newest first, so index 1 is the
            // second day's item n2.
            var news = Run<PVUEActionsGetTitleNews>(a => a.count.Value = 2);
            var item = Run<PVUEActionsClientGetTitleNewsItemPropertiesFromIndex>(a => { a.titleNews = news.titleNews; a.index.Value = 1; });
            // storeTitleNews carries the chosen item on to the properties action, which supplies
            // its body.
            var properties = Run<PVUEActionsClientGetTitleNewsItemProperties>(a => a.titleNews = item.storeTitleNews);

            Assert.True(news.Finished);
            Assert.Equal(2, news.titleNews.Values.Length);
            Assert.Equal("n2", item.newsID.Value);
            Assert.Equal("Day 2", item.title.Value);
            Assert.Equal(new DateTime(2026, 1, 2).ToString(), item.timeStamp.Value);
            Assert.Equal("body 2", properties.body.Value);
            Assert.True(properties.Finished);
        }

        [Fact]
        public void GetTimeGivesTheServiceTimeAndFinishesOnlyWithIt()
        {
            // With no player signed in, the action fails with NotAuthenticated instead of
            // finishing.
            AssertFailed(Run<PVUEActionsClientGetTime>(), PlayFabErrorCode.NotAuthenticated);
            SignIn("ann");

            // A second of slack on each side of UtcNow lets the parsed service time pass as the
            // current time despite the gap between taking the bounds and the call.
            DateTime before = DateTime.UtcNow.AddSeconds(-1);
            var time = Run<PVUEActionsClientGetTime>();

            Assert.True(time.Finished);
            Assert.InRange(DateTime.Parse(time.time.Value), before, DateTime.UtcNow.AddSeconds(1));
        }

        [Fact]
        public void ContentDownloadUrlIsGivenForAKnownKey()
        {
            SignIn("ann");
            // Only keys listed in ContentKeys resolve. The URL must contain the key, and an
            // unlisted key fails with ContentNotFound.
            Title.ContentKeys.Add("maps/one.bin");

            var url = Run<PVUEActionsClientGetContentDownloadURL>(a => a.key.Value = "maps/one.bin");

            Assert.True(url.Finished);
            Assert.Contains("maps/one.bin", url.url.Value);
            AssertFailed(Run<PVUEActionsClientGetContentDownloadURL>(a => a.key.Value = "maps/two.bin"), PlayFabErrorCode.ContentNotFound);
        }

        [Fact]
        public void FriendsAreAddedTaggedListedAndRemoved()
        {
            // Registers a friend-to-be with a username, email and display name, so that AddFriend
            // can find that player by each of these fields below.
            string bob = Run<PVUEActionsClientRegisterPlayFabUser>(a => { a.titleID.Value = "T1"; a.userName.Value = "bob"; a.email.Value = "bob@example.org"; a.password.Value = "secret"; a.displayName.Value = "Bobby"; }).playFabId.Value;
            string cy = SignIn("cy");
            string dee = SignIn("dee");
            // The display name set here is what lets AddFriend find this player through
            // friendTitleDisplayName.
            Run<PVUEActionsClientUpdateUserTitleDisplayName>(a => a.DisplayName.Value = "Dee");
            string eve = SignIn("eve");
            // Signing in last makes this player the one whose friend list the following actions
            // change.
            SignIn("ann");

            var added = Run<PVUEActionsClientAddFriend>(a => a.friendUserName.Value = "bob");
            // Adds the registered player a second time, by email, without checking the result. The
            // final list still holds that player only once.
            Run<PVUEActionsClientAddFriend>(a => a.friendEmail.Value = "bob@example.org");
            Run<PVUEActionsClientAddFriend>(a => a.friendPlayfabID.Value = cy);
            Run<PVUEActionsClientAddFriend>(a => a.friendTitleDisplayName.Value = "Dee");
            Run<PVUEActionsClientAddFriend>(a => a.friendPlayfabID.Value = eve);
            // Tags are set on the registered player, who is friends[0] in the checks below.
            var tagged = Run<PVUEActionsClientSetFriendTags>(a => { a.friendPlayfabID.Value = bob; a.tags.Values = new[] { "guild" }; });
            // Removing the last friend added leaves the other three in the list.
            var removed = Run<PVUEActionsClientRemoveFriend>(a => a.friendPlayfabID.Value = eve);
            var list = Run<PVUEActionsClientGetFriendsList>();

            Assert.True(added.created.Value);
            Assert.True(tagged.Finished);
            Assert.True(removed.Finished);
            var friends = list.friends.Values.Cast<WeltaLin.ClientModels.FriendInfo>().Select(f => f.friendInfo).ToList();
            // The list keeps friends in the order they were first added, minus the removed one:
            // the registered player, then the two signed-in players.
            Assert.Equal(new[] { bob, cy, dee }, friends.Select(f => f.FriendPlayFabId));
            Assert.Equal(new[] { "guild" }, friends[0].Tags);
            // The friend entry carries the display name given at registration, not a name set
            // later.
            Assert.Equal("Bobby", friends[0].TitleDisplayName);
        }

        [Fact]
        public void UnknownOrRepeatedFriendsAreRefused()
        {
            string bob = SignIn("bob");
            SignIn("ann");
            Run<PVUEActionsClientAddFriend>(a => a.friendPlayfabID.Value = bob);

            // Adding the same ID twice fails with UsersAlreadyFriends. An unknown name or ID fails
            // with AccountNotFound for add, remove and tag alike.
            AssertFailed(Run<PVUEActionsClientAddFriend>(a => a.friendPlayfabID.Value = bob), PlayFabErrorCode.UsersAlreadyFriends);
            AssertFailed(Run<PVUEActionsClientAddFriend>(a => a.friendUserName.Value = "nobody"), PlayFabErrorCode.AccountNotFound);
            AssertFailed(Run<PVUEActionsClientRemoveFriend>(a => a.friendPlayfabID.Value = "nobody"), PlayFabErrorCode.AccountNotFound);
            AssertFailed(Run<PVUEActionsClientSetFriendTags>(a => a.friendPlayfabID.Value = "nobody"), PlayFabErrorCode.AccountNotFound);
        }

        [Fact]
        public void SharedGroupsKeepMembersAndDataRecords()
        {
            string bob = SignIn("bob");
            string cy = SignIn("cy");
            string ann = SignIn("ann");

            // The creator becomes a member, which is why the member list below starts with the
            // signed-in player before the one added.
            var created = Run<PVUEActionsClientCreateSharedGroup>(a => a.shareGroupID.Value = "party");
            var added = Run<PVUEActionsClientAddSharedGroupMembers>(a => { a.shareGroupID.Value = "party"; a.playfabIDs.Values = new[] { bob, cy }; });
            // Removing one of the two added members leaves the creator and one other.
            var removed = Run<PVUEActionsClientRemoveSharedGroupMembers>(a => { a.shareGroupID.Value = "party"; a.playfabIDs.Values = new[] { cy }; });
            // Both keys are written as Public by the current player, who is then reported as
            // lastUpdatedBy.
            var updated = Run<PVUEActionsClientUpdateSharedGroupData>(a => { a.shareGroupID.Value = "party"; a.Data_Keys.Values = new[] { "map", "mode" }; a.Data_Values.Values = new[] { "docks", "ctf" }; a.permission.Value = UserDataPermission.Public; });
            // keys narrows the data to mode, while getMembers asks for the member list as well.
            var read = Run<PVUEActionsClientGetSharedGroupData>(a => { a.shareGroupID.Value = "party"; a.keys.Values = new[] { "mode" }; a.getMembers.Value = true; });
            var fromIndex = Run<PVUEActionsClientGetSharedGroupDataRecordPropertiesFromIndex>(a => { a.sharedGroups = read.Data_Values; a.index.Value = 0; });
            // The properties action is handed the whole Data_Values array, not a stored single
            // record. It still yields the mode record, the only one that was read.
            var properties = Run<PVUEActionsClientGetSharedGroupDataRecordProperties>(a => a.sharedGroup = read.Data_Values);

            Assert.Equal("party", created.shareGroupIDResponse.Value);
            Assert.True(added.Finished && removed.Finished && updated.Finished && read.Finished);
            Assert.Equal(new[] { ann, bob }, read.members.Values);
            Assert.Equal(new[] { "mode" }, read.Data_Keys.Values);
            Assert.Equal("ctf", fromIndex.value.Value);
            Assert.Equal(ann, fromIndex.lastUpdatedBy.Value);
            Assert.Equal(UserDataPermission.Public, fromIndex.permission.Value);
            Assert.Equal(Title.SharedGroups["party"].Data["mode"].LastUpdated.ToString(), fromIndex.lastUpdated.Value);
            Assert.Equal("ctf", properties.value.Value);
            Assert.Equal(ann, properties.lastUpdatedBy.Value);
            Assert.True(properties.Finished);

            // plan is written without setting a permission. The member then sees three keys, but
            // the removed player sees only the two public ones, so plan stays hidden from
            // non-members.
            Run<PVUEActionsClientUpdateSharedGroupData>(a => { a.shareGroupID.Value = "party"; a.Data_Keys.Values = new[] { "plan" }; a.Data_Values.Values = new[] { "secret" }; });
            Assert.Equal(3, Run<PVUEActionsClientGetSharedGroupData>(a => a.shareGroupID.Value = "party").Data_Keys.Values.Length);
            SignIn("cy");
            Assert.Equal(new[] { "map", "mode" }, Run<PVUEActionsClientGetSharedGroupData>(a => a.shareGroupID.Value = "party").Data_Keys.Values);
            SignIn("ann");
            // Removing every remaining member deletes the group from SharedGroups altogether.
            Run<PVUEActionsClientRemoveSharedGroupMembers>(a => { a.shareGroupID.Value = "party"; a.playfabIDs.Values = new[] { ann, bob }; });
            Assert.False(Title.SharedGroups.ContainsKey("party"));
        }

        [Fact]
        public void OnlyMembersChangeASharedGroup()
        {
            SignIn("ann");
            Run<PVUEActionsClientCreateSharedGroup>(a => a.shareGroupID.Value = "party");
            SignIn("bob");

            // An ID already in use can't be created again, a non-member can't write to the group,
            // and reading an unknown group fails with SharedGroupNotFound.
            AssertFailed(Run<PVUEActionsClientCreateSharedGroup>(a => a.shareGroupID.Value = "party"), PlayFabErrorCode.SharedGroupIdInUse);
            AssertFailed(Run<PVUEActionsClientUpdateSharedGroupData>(a => { a.shareGroupID.Value = "party"; a.Data_Keys.Values = new[] { "map" }; a.Data_Values.Values = new[] { "x" }; }), PlayFabErrorCode.NotAuthorized);
            AssertFailed(Run<PVUEActionsClientGetSharedGroupData>(a => a.shareGroupID.Value = "nope"), PlayFabErrorCode.SharedGroupNotFound);
        }

        [Fact]
        public void PlayerAndTitleEventsAreKeptWithTheirBody()
        {
            string ann = SignIn("ann");
            // The body value is a WeltaLin.JsonObject ScriptableObject wrapping a PlayFab
            // JsonObject. The stored event must hold that same inner object, which Assert.Same
            // checks by reference.
            var body = ScriptableObject.CreateInstance<WeltaLin.JsonObject>();
            body.jsonObject = new PlayFab.Json.JsonObject { { "score", 12 } };

            // Body keys and values are parallel arrays, so result maps to the wrapped JSON object.
            var player = Run<PVUEActionsClientWritePlayerEvent>(a => { a.eventName.Value = "level_won"; a.Body_Keys.Values = new[] { "result" }; a.Body_Values.Values = new object[] { body }; });
            // The title event's timestamp is given as a string and must end up as the parsed date
            // in the event's Timestamp.
            var title = Run<PVUEActionsClientWriteTitleEvent>(a => { a.eventName.Value = "season_started"; a.timeStamp.Value = "2026-05-01"; });

            Assert.True(player.Finished && title.Finished);
            // Events are kept in the order they were written, each with the distinct ID its action
            // returned. The player event's EntityId is the signed-in player.
            Assert.Equal(new[] { player.eventID.Value, title.eventID.Value }, Title.Events.Select(e => e.EventId));
            Assert.NotEqual(player.eventID.Value, title.eventID.Value);
            Assert.Equal(ann, Title.Events[0].EntityId);
            Assert.Same(body.jsonObject, Title.Events[0].Body["result"]);
            Assert.Equal(new DateTime(2026, 5, 1), Title.Events[1].Timestamp);
        }

        [Fact]
        public void LogStatementsAndRegionInfosUnpack()
        {
            // These unpacking actions need no sign-in, because they only read objects built here.
            var log = ScriptableObject.CreateInstance<WeltaLin.ClientModels.LogStatement>();
            log.logStatement = new LogStatement { Level = "Warning", Message = "low memory", Data = new Dictionary<string, object> { { "freeMB", 12 } } };
            var region = ScriptableObject.CreateInstance<WeltaLin.ClientModels.RegionInfo>();
            region.regionInfo = new RegionInfo { Region = Region.EUWest, Name = "EU West", Available = true, PingUrl = "https://eu.ping.invalid" };

            // Each FromIndex action picks entry 0 and stores it for the matching properties
            // action, the same chain used for user data and news.
            var logFromIndex = Run<PVUEActionsClientGetLogStatementPropertiesFromIndex>(a => { a.logStatements.Values = new[] { log }; a.index.Value = 0; });
            var logProperties = Run<PVUEActionsClientGetLogStatementProperties>(a => a.logStatement = logFromIndex.storeLogStatement);
            var regionFromIndex = Run<PVUEActionsClientGetRegionInfoPropertiesFromIndex>(a => { a.regions.Values = new[] { region }; a.index.Value = 0; });
            var regionProperties = Run<PVUEActionsClientGetRegionInfoProperties>(a => a.regionFound = regionFromIndex.storeRegionInfo);

            Assert.Equal("Warning", logFromIndex.level.Value);
            Assert.Equal("low memory", logProperties.message.Value);
            Assert.True(logFromIndex.Finished && logProperties.Finished);
            // The data output is expected to be null for this statement.
            Assert.Null(logProperties.data.Value);
            Assert.Equal(Region.EUWest, regionFromIndex.region.Value);
            Assert.Equal("EU West", regionProperties.name.Value);
            Assert.True(regionProperties.available.Value);
            Assert.Equal("https://eu.ping.invalid", regionFromIndex.pingURL.Value);
            Assert.True(regionFromIndex.Finished && regionProperties.Finished);
        }

        [Fact]
        public void ReportingAPlayerLowersTheSubmissionsRemaining()
        {
            string bob = SignIn("bob");
            SignIn("ann");

            // Each report lowers submissionsRemaining by one from PlayFabTitle.ReportsPerDay. For
            // example, with a limit of 5 the first report gives 4 and the second gives 3.
            var first = Run<PVUEActionsClientReportPlayer>(a => { a.reportID.Value = bob; a.comment.Value = "spam"; });
            var second = Run<PVUEActionsClientReportPlayer>(a => a.reportID.Value = bob);

            Assert.Equal(PlayFabTitle.ReportsPerDay - 1, first.submissionsRemaining.Value);
            Assert.Equal(PlayFabTitle.ReportsPerDay - 2, second.submissionsRemaining.Value);
            // Reporting an unknown ID fails with AccountNotFound.
            AssertFailed(Run<PVUEActionsClientReportPlayer>(a => a.reportID.Value = "nobody"), PlayFabErrorCode.AccountNotFound);
        }

        [Fact]
        public void AttributeInstallEndsTheNeedForAttribution()
        {
            SignIn("ann");

            // The advertising ID is stored on the current player.
            var attribute = Run<PVUEActionsClientAttributeInstall>(a => a.androidID.Value = "adid-1");

            Assert.True(attribute.Finished);
            Assert.Equal("adid-1", Title.CurrentPlayer.AdvertisingId);
            // After attribution, a fresh custom-ID login for the same player reports
            // userSettingsAdTracking as false.
            Assert.False(Run<PVUEActionsClientLoginWithCustomID>(a => { a.titleID.Value = "T1"; a.customID.Value = "ann"; }).userSettingsAdTracking.Value);
        }

        [Fact]
        public void PushNotificationDeviceTokensAreKept()
        {
            SignIn("ann");

            // Each platform's token is kept under its own key in PushDeviceTokens, so the iOS
            // registration does not replace the Android one.
            var android = Run<PVUEActionsClientAndroidDevicePushNotificationRegistration>(a => { a.deviceToken.Value = "gcm-1"; a.sendConfirmation = true; a.confirmationMessage.Value = "ok"; });
            var ios = Run<PVUEActionsClientRegisterForIOSPushNotifications>(a => a.deviceToken.Value = "apns-1");

            Assert.True(android.Finished && ios.Finished);
            Assert.Equal("gcm-1", Title.CurrentPlayer.PushDeviceTokens["Android"]);
            Assert.Equal("apns-1", Title.CurrentPlayer.PushDeviceTokens["iOS"]);
        }

        [Fact]
        public void PhotonTokenIsTiedToTheSession()
        {
            // Logs in directly with createAccount so that the session ticket is known to the test.
            var login = Run<PVUEActionsClientLoginWithCustomID>(a => { a.titleID.Value = "T1"; a.customID.Value = "ann"; a.createAccount.Value = true; });

            var token = Run<PVUEActionsClientGetPhotonAuthToken>(a => a.photonAppID.Value = "photon-app");

            Assert.True(token.Finished);
            // The token is the app ID, then a colon, then the session ticket from that login.
            Assert.Equal("photon-app:" + login.sessionTicket.Value, token.photonAuthToken.Value);
        }

        [Fact]
        public void TwitchIdsMapToThePlayersWhoLinkedThem()
        {
            string ann = SignIn("ann");
            Run<PVUEActionsClientLinkTwitch>(a => a.accessToken.Value = "tw-ann");

            // IDs come back in the order requested. An ID that no player linked maps to null at
            // the same index.
            var ids = Run<PVUEActionsClientGetPlayfabIDsFromTwitch>(a => a.twitchIDs.Values = new[] { "tw-ann", "tw-none" });

            Assert.Equal(new[] { "tw-ann", "tw-none" }, ids.twitchIDsResult.Values);
            Assert.Equal(new[] { ann, null }, ids.playfabIDs.Values);
        }

        [Fact]
        public void PlayerTagsComeBackByNamespace()
        {
            string bob = SignIn("bob");
            // Tags are added straight to the player record before another player signs in to read
            // them.
            Title.Players[bob].Tags.AddRange(new[] { "title.T1.vip", "title.T2.beta" });
            SignIn("ann");

            // Asking with a namespace returns only the tag under that namespace, along with the
            // player ID that was asked about.
            var tags = Run<PVUEActionsClientGetPlayerTags>(a => { a.playfabID.Value = bob; a.nameSpace.Value = "title.T1"; });

            Assert.Equal(bob, tags.thePlayfabID.Value);
            Assert.Equal(new[] { "title.T1.vip" }, tags.tags.Values);
        }
    }
}
