// Stand-in for the PlayFab service: player data, title content, friends, shared groups, events and
// the other player calls.
using System;
using System.Collections.Generic;
using System.Linq;
using PlayFab.ClientModels;

namespace PlayFab
{
    /// <summary>Key/value records of a player or a character, and their data version.</summary>
    public class DataRecords
    {
        public readonly Dictionary<string, UserDataRecord> Records = new Dictionary<string, UserDataRecord>();
        public uint Version;

        /// <summary>Writes the values (a null value removes its key), removes the keys, and moves the version on.</summary>
        public void Write(Dictionary<string, string> data, List<string> keysToRemove, UserDataPermission? permission)
        {
            DateTime now = DateTime.UtcNow;
            foreach (KeyValuePair<string, string> pair in data ?? new Dictionary<string, string>())
            {
                if (pair.Value == null) { Records.Remove(pair.Key); }
                else { Records[pair.Key] = new UserDataRecord { Value = pair.Value, LastUpdated = now, Permission = permission ?? UserDataPermission.Private }; }
            }
            foreach (string key in keysToRemove ?? new List<string>())
            {
                Records.Remove(key);
            }
            Version++;
        }

        /// <summary>The records of those keys (all of them when none are named), unless nothing changed since that version.</summary>
        public Dictionary<string, UserDataRecord> Read(List<string> keys, uint? ifChangedFromDataVersion, bool publicOnly)
        {
            var found = new Dictionary<string, UserDataRecord>();
            if (ifChangedFromDataVersion.HasValue && Version <= ifChangedFromDataVersion.Value) { return found; }
            foreach (KeyValuePair<string, UserDataRecord> pair in Records)
            {
                if ((keys == null || keys.Count == 0 || keys.Contains(pair.Key)) && (!publicOnly || pair.Value.Permission == UserDataPermission.Public))
                {
                    found[pair.Key] = pair.Value;
                }
            }
            return found;
        }
    }

    public class SharedGroup
    {
        public readonly List<string> Members = new List<string>();
        public readonly Dictionary<string, SharedGroupDataRecord> Data = new Dictionary<string, SharedGroupDataRecord>();
    }

    /// <summary>An event written by a player, a character or the title.</summary>
    public class WrittenEvent
    {
        public string EventId;
        public string EventName;
        public string EntityId;
        public DateTime Timestamp;
        public Dictionary<string, object> Body;
    }

    public partial class Player
    {
        public string SessionTicket;
        public string AdvertisingId;
        public int ReportsSubmitted;
        public readonly DataRecords Data = new DataRecords();
        public readonly DataRecords ReadOnlyData = new DataRecords();
        public readonly DataRecords PublisherData = new DataRecords();
        /// <summary>The player's friends: PlayFab ID to the tags the player gave them.</summary>
        public readonly Dictionary<string, List<string>> Friends = new Dictionary<string, List<string>>();
        /// <summary>The push notification device token, by platform (Android, iOS).</summary>
        public readonly Dictionary<string, string> PushDeviceTokens = new Dictionary<string, string>();
        /// <summary>The player's tags, written by the title as "title.{TitleId}.{tag}".</summary>
        public readonly List<string> Tags = new List<string>();
    }

    public partial class PlayFabTitle
    {
        public const int ReportsPerDay = 5;

        public readonly Dictionary<string, string> TitleData = new Dictionary<string, string>();
        public readonly Dictionary<string, string> PublisherData = new Dictionary<string, string>();
        public readonly List<TitleNewsItem> News = new List<TitleNewsItem>();
        public readonly HashSet<string> ContentKeys = new HashSet<string>();
        public readonly Dictionary<string, SharedGroup> SharedGroups = new Dictionary<string, SharedGroup>();
        public readonly List<WrittenEvent> Events = new List<WrittenEvent>();

        static Dictionary<string, string> Pick(Dictionary<string, string> values, List<string> keys)
        {
            return values.Where(pair => keys == null || keys.Count == 0 || keys.Contains(pair.Key)).ToDictionary(pair => pair.Key, pair => pair.Value);
        }

        public UpdateUserDataResult UpdateUserData(UpdateUserDataRequest request)
        {
            Player me = Me();
            me.Data.Write(request.Data, request.KeysToRemove, request.Permission);
            return new UpdateUserDataResult { DataVersion = me.Data.Version };
        }

        /// <summary>Another player's records come back with their public keys only.</summary>
        GetUserDataResult ReadData(GetUserDataRequest request, Func<Player, DataRecords> records)
        {
            Player me = Me();
            Player player = PlayerOrMe(request.PlayFabId);
            DataRecords data = records(player);
            return new GetUserDataResult { Data = data.Read(request.Keys, request.IfChangedFromDataVersion, player != me), DataVersion = data.Version };
        }

        public GetUserDataResult GetUserData(GetUserDataRequest request) { return ReadData(request, p => p.Data); }

        public GetUserDataResult GetUserPublisherData(GetUserDataRequest request) { return ReadData(request, p => p.PublisherData); }

        public GetTitleDataResult GetTitleData(GetTitleDataRequest request)
        {
            Me();
            return new GetTitleDataResult { Data = Pick(TitleData, request.Keys) };
        }

        public GetPublisherDataResult GetPublisherData(GetPublisherDataRequest request)
        {
            Me();
            return new GetPublisherDataResult { Data = Pick(PublisherData, request.Keys) };
        }

        public GetTitleNewsResult GetTitleNews(GetTitleNewsRequest request)
        {
            Me();
            return new GetTitleNewsResult { News = News.OrderByDescending(n => n.Timestamp).Take(request.Count ?? 10).ToList() };
        }

        public GetTimeResult GetTime(GetTimeRequest request)
        {
            Me();
            return new GetTimeResult { Time = DateTime.UtcNow };
        }

        public GetContentDownloadUrlResult GetContentDownloadUrl(GetContentDownloadUrlRequest request)
        {
            Me();
            if (request.Key == null || !ContentKeys.Contains(request.Key)) { throw Fail(PlayFabErrorCode.ContentNotFound, "No content with key " + request.Key); }
            // The URL is built from the title ID, key and method on a host under the reserved
            // .invalid domain, so nothing can be downloaded from it in this stub, unlike PlayFab,
            // which returns a pre-signed URL to the stored content file.
            string host = request.ThruCDN == false ? "content.invalid" : "cdn.content.invalid";
            return new GetContentDownloadUrlResult { URL = "https://" + host + "/" + PlayFabSettings.TitleId + "/" + request.Key + "?method=" + (String.IsNullOrEmpty(request.HttpMethod) ? "GET" : request.HttpMethod) };
        }

        public AddFriendResult AddFriend(AddFriendRequest request)
        {
            Player me = Me();
            Player friend = FindBy(p =>
                (!String.IsNullOrEmpty(request.FriendPlayFabId) && p.PlayFabId == request.FriendPlayFabId) ||
                (!String.IsNullOrEmpty(request.FriendUsername) && p.Username == request.FriendUsername) ||
                (!String.IsNullOrEmpty(request.FriendEmail) && p.Email == request.FriendEmail) ||
                (!String.IsNullOrEmpty(request.FriendTitleDisplayName) && p.DisplayName == request.FriendTitleDisplayName));
            if (friend == null || friend == me) { throw Fail(PlayFabErrorCode.AccountNotFound, "No such player to befriend"); }
            if (me.Friends.ContainsKey(friend.PlayFabId)) { throw Fail(PlayFabErrorCode.UsersAlreadyFriends, "Already friends"); }
            me.Friends.Add(friend.PlayFabId, new List<string>());
            return new AddFriendResult { Created = true };
        }

        List<string> FriendTags(Player me, string friendPlayFabId)
        {
            List<string> tags;
            if (friendPlayFabId == null || !me.Friends.TryGetValue(friendPlayFabId, out tags)) { throw Fail(PlayFabErrorCode.AccountNotFound, "Not a friend: " + friendPlayFabId); }
            return tags;
        }

        public RemoveFriendResult RemoveFriend(RemoveFriendRequest request)
        {
            Player me = Me();
            FriendTags(me, request.FriendPlayFabId);
            me.Friends.Remove(request.FriendPlayFabId);
            return new RemoveFriendResult();
        }

        public SetFriendTagsResult SetFriendTags(SetFriendTagsRequest request)
        {
            Player me = Me();
            FriendTags(me, request.FriendPlayFabId);
            me.Friends[request.FriendPlayFabId] = new List<string>(request.Tags ?? new List<string>());
            return new SetFriendTagsResult();
        }

        public GetFriendsListResult GetFriendsList(GetFriendsListRequest request)
        {
            Player me = Me();
            return new GetFriendsListResult
            {
                Friends = me.Friends.Select(pair => new FriendInfo
                {
                    FriendPlayFabId = pair.Key,
                    Username = Players[pair.Key].Username,
                    TitleDisplayName = Players[pair.Key].DisplayName,
                    Tags = new List<string>(pair.Value)
                }).ToList()
            };
        }

        SharedGroup Group(string sharedGroupId)
        {
            SharedGroup group;
            if (sharedGroupId == null || !SharedGroups.TryGetValue(sharedGroupId, out group)) { throw Fail(PlayFabErrorCode.SharedGroupNotFound, "No shared group " + sharedGroupId); }
            return group;
        }

        /// <summary>The group, when the signed-in player is one of its members.</summary>
        SharedGroup MyGroup(string sharedGroupId)
        {
            Player me = Me();
            SharedGroup group = Group(sharedGroupId);
            if (!group.Members.Contains(me.PlayFabId)) { throw Fail(PlayFabErrorCode.NotAuthorized, "Not a member of shared group " + sharedGroupId); }
            return group;
        }

        public CreateSharedGroupResult CreateSharedGroup(CreateSharedGroupRequest request)
        {
            Player me = Me();
            string id = String.IsNullOrEmpty(request.SharedGroupId) ? NewId() : request.SharedGroupId;
            if (SharedGroups.ContainsKey(id)) { throw Fail(PlayFabErrorCode.SharedGroupIdInUse, "Shared group ID in use: " + id); }
            var group = new SharedGroup();
            group.Members.Add(me.PlayFabId);
            SharedGroups.Add(id, group);
            return new CreateSharedGroupResult { SharedGroupId = id };
        }

        public AddSharedGroupMembersResult AddSharedGroupMembers(AddSharedGroupMembersRequest request)
        {
            SharedGroup group = MyGroup(request.SharedGroupId);
            foreach (string id in request.PlayFabIds)
            {
                PlayerById(id);
            }
            group.Members.AddRange(request.PlayFabIds.Where(id => !group.Members.Contains(id)).Distinct());
            return new AddSharedGroupMembersResult();
        }

        public RemoveSharedGroupMembersResult RemoveSharedGroupMembers(RemoveSharedGroupMembersRequest request)
        {
            SharedGroup group = MyGroup(request.SharedGroupId);
            group.Members.RemoveAll(id => request.PlayFabIds.Contains(id));
            if (group.Members.Count == 0) { SharedGroups.Remove(request.SharedGroupId); }
            return new RemoveSharedGroupMembersResult();
        }

        public UpdateSharedGroupDataResult UpdateSharedGroupData(UpdateSharedGroupDataRequest request)
        {
            SharedGroup group = MyGroup(request.SharedGroupId);
            DateTime now = DateTime.UtcNow;
            foreach (KeyValuePair<string, string> pair in request.Data ?? new Dictionary<string, string>())
            {
                if (pair.Value == null) { group.Data.Remove(pair.Key); continue; }
                group.Data[pair.Key] = new SharedGroupDataRecord { Value = pair.Value, LastUpdated = now, LastUpdatedBy = CurrentPlayer.PlayFabId, Permission = request.Permission ?? UserDataPermission.Private };
            }
            foreach (string key in request.KeysToRemove ?? new List<string>())
            {
                group.Data.Remove(key);
            }
            return new UpdateSharedGroupDataResult();
        }

        public GetSharedGroupDataResult GetSharedGroupData(GetSharedGroupDataRequest request)
        {
            Player me = Me();
            SharedGroup group = Group(request.SharedGroupId);
            bool member = group.Members.Contains(me.PlayFabId);
            return new GetSharedGroupDataResult
            {
                Data = group.Data.Where(pair => (request.Keys == null || request.Keys.Contains(pair.Key)) && (member || pair.Value.Permission == UserDataPermission.Public)).ToDictionary(pair => pair.Key, pair => pair.Value),
                Members = request.GetMembers == true ? new List<string>(group.Members) : new List<string>()
            };
        }

        WriteEventResponse Keep(string entityId, string eventName, DateTime? timestamp, Dictionary<string, object> body)
        {
            Require(eventName, "EventName");
            var written = new WrittenEvent { EventId = NewId(), EventName = eventName, EntityId = entityId, Timestamp = timestamp ?? DateTime.UtcNow, Body = body };
            Events.Add(written);
            return new WriteEventResponse { EventId = written.EventId };
        }

        public WriteEventResponse WritePlayerEvent(WriteClientPlayerEventRequest request) { return Keep(Me().PlayFabId, request.EventName, request.Timestamp, request.Body); }

        public WriteEventResponse WriteTitleEvent(WriteTitleEventRequest request)
        {
            Me();
            return Keep(PlayFabSettings.TitleId, request.EventName, request.Timestamp, request.Body);
        }

        public ReportPlayerClientResult ReportPlayer(ReportPlayerClientRequest request)
        {
            Player me = Me();
            Player reportee = PlayerById(request.ReporteeId);
            if (reportee == me) { throw Fail(PlayFabErrorCode.InvalidParams, "A player cannot report themselves"); }
            me.ReportsSubmitted++;
            return new ReportPlayerClientResult { SubmissionsRemaining = Math.Max(0, ReportsPerDay - me.ReportsSubmitted) };
        }

        public AttributeInstallResult AttributeInstall(AttributeInstallRequest request)
        {
            Player me = Me();
            me.AdvertisingId = String.IsNullOrEmpty(request.Idfa) ? request.Adid : request.Idfa;
            Require(me.AdvertisingId, "Idfa or Adid");
            me.NeedsAttribution = false;
            return new AttributeInstallResult();
        }

        void RegisterPush(string platform, string deviceToken)
        {
            Player me = Me();
            Require(deviceToken, "DeviceToken");
            me.PushDeviceTokens[platform] = deviceToken;
        }

        public AndroidDevicePushNotificationRegistrationResult AndroidDevicePushNotificationRegistration(AndroidDevicePushNotificationRegistrationRequest request)
        {
            RegisterPush("Android", request.DeviceToken);
            return new AndroidDevicePushNotificationRegistrationResult();
        }

        public RegisterForIOSPushNotificationResult RegisterForIOSPushNotification(RegisterForIOSPushNotificationRequest request)
        {
            RegisterPush("iOS", request.DeviceToken);
            return new RegisterForIOSPushNotificationResult();
        }

        public GetPhotonAuthenticationTokenResult GetPhotonAuthenticationToken(GetPhotonAuthenticationTokenRequest request)
        {
            Player me = Me();
            Require(request.PhotonApplicationId, "PhotonApplicationId");
            // The token is only the Photon application ID and the player's session ticket joined
            // by a colon, and this stub does no check with Photon, unlike PlayFab, which issues a
            // token that Photon's custom authentication then validates against PlayFab.
            return new GetPhotonAuthenticationTokenResult { PhotonCustomAuthenticationToken = request.PhotonApplicationId + ":" + me.SessionTicket };
        }

        public GetPlayFabIDsFromTwitchIDsResult GetPlayFabIDsFromTwitchIDs(GetPlayFabIDsFromTwitchIDsRequest request)
        {
            Me();
            return new GetPlayFabIDsFromTwitchIDsResult
            {
                Data = request.TwitchIds.Select(id =>
                {
                    Player linked = FindByIdentity("Twitch", id);
                    return new TwitchPlayFabIdPair { TwitchId = id, PlayFabId = linked == null ? null : linked.PlayFabId };
                }).ToList()
            };
        }

        public GetPlayerTagsResult GetPlayerTags(GetPlayerTagsRequest request)
        {
            Me();
            Player player = PlayerOrMe(request.PlayFabId);
            return new GetPlayerTagsResult
            {
                PlayFabId = player.PlayFabId,
                Tags = player.Tags.Where(tag => String.IsNullOrEmpty(request.Namespace) || tag.StartsWith(request.Namespace + ".")).ToList()
            };
        }
    }
}
