// Stand-in for the PlayFab service: accounts, their linked identities, sign-in and the current
// player. A platform's token or id (Facebook, Google, Steam, Game Center, Kongregate, Twitch) is
// taken as that platform's identity: the platforms' sign-in services are not rebuilt.
using System;
using System.Collections.Generic;
using PlayFab.ClientModels;

namespace PlayFab
{
    public partial class PlayFabTitle
    {
        /// <summary>The addresses that a recovery email went to, in order.</summary>
        public readonly List<string> RecoveryEmailsSent = new List<string>();

        static void RequireTitle(string titleId)
        {
            if (String.IsNullOrEmpty(titleId) && String.IsNullOrEmpty(PlayFabSettings.TitleId))
            {
                throw Fail(PlayFabErrorCode.InvalidTitleId, "Must have PlayFabSettings.TitleId set to call this method");
            }
        }

        static void Require(string value, string name)
        {
            if (String.IsNullOrEmpty(value)) { throw Fail(PlayFabErrorCode.InvalidParams, name + " is required"); }
        }

        Player FindByIdentity(string kind, string id)
        {
            foreach (Player player in Players.Values)
            {
                string linked;
                if (player.Identities.TryGetValue(kind, out linked) && linked == id) { return player; }
            }
            return null;
        }

        Player NewPlayer(string origination)
        {
            var player = new Player { PlayFabId = NewId(), Origination = origination, Created = DateTime.UtcNow };
            foreach (KeyValuePair<string, int> deposit in Currencies)
            {
                player.VirtualCurrency[deposit.Key] = deposit.Value;
            }
            Players.Add(player.PlayFabId, player);
            return player;
        }

        /// <summary>Makes the player the current one and answers as every sign-in does.</summary>
        LoginResult Start(Player player, bool newlyCreated, GetPlayerCombinedInfoRequestParams infoRequest)
        {
            DateTime? lastLogin = player.LastLogin ?? DateTime.MinValue;
            DateTime now = DateTime.UtcNow;
            player.FirstLogin = player.FirstLogin ?? now;
            player.LastLogin = now;
            player.SessionTicket = player.PlayFabId + "-" + NewId();
            CurrentPlayer = player;
            return new LoginResult
            {
                PlayFabId = player.PlayFabId,
                SessionTicket = player.SessionTicket,
                NewlyCreated = newlyCreated,
                LastLoginTime = lastLogin,
                SettingsForUser = new UserSettings { NeedsAttribution = player.NeedsAttribution },
                InfoResultPayload = infoRequest == null ? null : CombinedInfo(player, infoRequest)
            };
        }

        LoginResult SignIn(string titleId, string kind, string id, bool? createAccount, GetPlayerCombinedInfoRequestParams infoRequest = null)
        {
            RequireTitle(titleId);
            Require(id, kind);
            Player player = FindByIdentity(kind, id);
            if (player != null) { return Start(player, false, infoRequest); }
            if (createAccount != true) { throw Fail(PlayFabErrorCode.AccountNotFound, "No account is linked to this " + kind); }
            player = NewPlayer(kind);
            player.Identities[kind] = id;
            return Start(player, true, infoRequest);
        }

        /// <summary>
        /// Only the Google and Twitch links pass ForceLink on. Every other link always fails when
        /// another account already holds the identity. The SDK's other link requests also carry
        /// ForceLink and can take the identity over.
        /// </summary>
        void Link(string kind, string id, bool? forceLink = null)
        {
            Player me = Me();
            Require(id, kind);
            Player owner = FindByIdentity(kind, id);
            if (owner != null && owner != me)
            {
                if (forceLink != true) { throw Fail(PlayFabErrorCode.LinkedAccountAlreadyClaimed, "This " + kind + " is already linked to another account"); }
                owner.Identities.Remove(kind);
            }
            me.Identities[kind] = id;
        }

        /// <summary>Unlinks the player's identity of that kind; an id, where given, must be the linked one.</summary>
        void Unlink(string kind, string id = null)
        {
            Player me = Me();
            string linked;
            if (!me.Identities.TryGetValue(kind, out linked) || (!String.IsNullOrEmpty(id) && linked != id))
            {
                throw Fail(PlayFabErrorCode.AccountNotLinked, "No such " + kind + " is linked to this account");
            }
            me.Identities.Remove(kind);
        }

        /// <summary>
        /// Only the Google and Twitch sign-ins pass InfoRequestParameters on, so every other
        /// sign-in gives a null InfoResultPayload. The SDK's login requests all carry those
        /// parameters.
        /// </summary>
        public LoginResult LoginWithCustomID(LoginWithCustomIDRequest request) { return SignIn(request.TitleId, "CustomId", request.CustomId, request.CreateAccount); }

        public LoginResult LoginWithAndroidDeviceID(LoginWithAndroidDeviceIDRequest request) { return SignIn(request.TitleId, "AndroidDevice", request.AndroidDeviceId, request.CreateAccount); }

        public LoginResult LoginWithIOSDeviceID(LoginWithIOSDeviceIDRequest request) { return SignIn(request.TitleId, "IOSDevice", request.DeviceId, request.CreateAccount); }

        public LoginResult LoginWithFacebook(LoginWithFacebookRequest request) { return SignIn(request.TitleId, "Facebook", request.AccessToken, request.CreateAccount); }

        public LoginResult LoginWithGameCenter(LoginWithGameCenterRequest request) { return SignIn(request.TitleId, "GameCenter", request.PlayerId, request.CreateAccount); }

        public LoginResult LoginWithGoogleAccount(LoginWithGoogleAccountRequest request) { return SignIn(request.TitleId, "Google", request.ServerAuthCode, request.CreateAccount, request.InfoRequestParameters); }

        public LoginResult LoginWithKongregate(LoginWithKongregateRequest request) { return SignIn(request.TitleId, "Kongregate", request.KongregateId, request.CreateAccount); }

        public LoginResult LoginWithSteam(LoginWithSteamRequest request) { return SignIn(request.TitleId, "Steam", request.SteamTicket, request.CreateAccount); }

        public LoginResult LoginWithTwitch(LoginWithTwitchRequest request) { return SignIn(request.TitleId, "Twitch", request.AccessToken, request.CreateAccount, request.InfoRequestParameters); }

        LoginResult SignInWithPassword(string titleId, Player player, string password)
        {
            RequireTitle(titleId);
            if (player == null || player.Password != password)
            {
                throw Fail(PlayFabErrorCode.InvalidUsernameOrPassword, "Invalid username, email or password");
            }
            return Start(player, false, null);
        }

        Player FindBy(Func<Player, bool> match)
        {
            foreach (Player player in Players.Values)
            {
                if (match(player)) { return player; }
            }
            return null;
        }

        public LoginResult LoginWithEmailAddress(LoginWithEmailAddressRequest request)
        {
            Require(request.Email, "Email");
            return SignInWithPassword(request.TitleId, FindBy(p => p.Email == request.Email), request.Password);
        }

        public LoginResult LoginWithPlayFab(LoginWithPlayFabRequest request)
        {
            Require(request.Username, "Username");
            return SignInWithPassword(request.TitleId, FindBy(p => p.Username == request.Username), request.Password);
        }

        /// <summary>
        /// Usernames, passwords and emails are checked only for presence and uniqueness. Their
        /// length and format are not checked, unlike the service, which rejects values outside its
        /// limits with InvalidParams.
        /// </summary>
        public RegisterPlayFabUserResult RegisterPlayFabUser(RegisterPlayFabUserRequest request)
        {
            RequireTitle(request.TitleId);
            Require(request.Password, "Password");
            if (request.RequireBothUsernameAndEmail != false)
            {
                Require(request.Username, "Username");
                Require(request.Email, "Email");
            }
            else if (String.IsNullOrEmpty(request.Username) && String.IsNullOrEmpty(request.Email))
            {
                throw Fail(PlayFabErrorCode.InvalidParams, "Username or Email is required");
            }
            if (!String.IsNullOrEmpty(request.Username) && FindBy(p => p.Username == request.Username) != null)
            {
                throw Fail(PlayFabErrorCode.UsernameNotAvailable, "Username not available");
            }
            if (!String.IsNullOrEmpty(request.Email) && FindBy(p => p.Email == request.Email) != null)
            {
                throw Fail(PlayFabErrorCode.EmailAddressNotAvailable, "Email address not available");
            }
            Player player = NewPlayer("Organic");
            player.Username = request.Username;
            player.Email = request.Email;
            player.Password = request.Password;
            player.DisplayName = request.DisplayName;
            LoginResult login = Start(player, true, null);
            return new RegisterPlayFabUserResult
            {
                PlayFabId = login.PlayFabId,
                SessionTicket = login.SessionTicket,
                SettingsForUser = login.SettingsForUser,
                Username = player.Username
            };
        }

        public SendAccountRecoveryEmailResult SendAccountRecoveryEmail(SendAccountRecoveryEmailRequest request)
        {
            RequireTitle(request.TitleId);
            Require(request.Email, "Email");
            if (FindBy(p => p.Email == request.Email) == null)
            {
                throw Fail(PlayFabErrorCode.AccountNotFound, "No account with that email address");
            }
            RecoveryEmailsSent.Add(request.Email);
            return new SendAccountRecoveryEmailResult();
        }

        /// <summary>
        /// Any non-empty name is taken, with no length or uniqueness check. The service rejects a
        /// display name another player already uses.
        /// </summary>
        public UpdateUserTitleDisplayNameResult UpdateUserTitleDisplayName(UpdateUserTitleDisplayNameRequest request)
        {
            Player me = Me();
            Require(request.DisplayName, "DisplayName");
            me.DisplayName = request.DisplayName;
            return new UpdateUserTitleDisplayNameResult { DisplayName = me.DisplayName };
        }

        public LinkAndroidDeviceIDResult LinkAndroidDeviceID(LinkAndroidDeviceIDRequest request) { Link("AndroidDevice", request.AndroidDeviceId); return new LinkAndroidDeviceIDResult(); }

        public LinkCustomIDResult LinkCustomID(LinkCustomIDRequest request) { Link("CustomId", request.CustomId); return new LinkCustomIDResult(); }

        public LinkFacebookAccountResult LinkFacebookAccount(LinkFacebookAccountRequest request) { Link("Facebook", request.AccessToken); return new LinkFacebookAccountResult(); }

        public LinkGameCenterAccountResult LinkGameCenterAccount(LinkGameCenterAccountRequest request) { Link("GameCenter", request.GameCenterId); return new LinkGameCenterAccountResult(); }

        public LinkGoogleAccountResult LinkGoogleAccount(LinkGoogleAccountRequest request) { Link("Google", request.ServerAuthCode, request.ForceLink); return new LinkGoogleAccountResult(); }

        public LinkIOSDeviceIDResult LinkIOSDeviceID(LinkIOSDeviceIDRequest request) { Link("IOSDevice", request.DeviceId); return new LinkIOSDeviceIDResult(); }

        public LinkKongregateAccountResult LinkKongregate(LinkKongregateAccountRequest request) { Link("Kongregate", request.KongregateId); return new LinkKongregateAccountResult(); }

        public LinkSteamAccountResult LinkSteamAccount(LinkSteamAccountRequest request) { Link("Steam", request.SteamTicket); return new LinkSteamAccountResult(); }

        public LinkTwitchAccountResult LinkTwitch(LinkTwitchAccountRequest request) { Link("Twitch", request.AccessToken, request.ForceLink); return new LinkTwitchAccountResult(); }

        public UnlinkAndroidDeviceIDResult UnlinkAndroidDeviceID(UnlinkAndroidDeviceIDRequest request) { Unlink("AndroidDevice", request.AndroidDeviceId); return new UnlinkAndroidDeviceIDResult(); }

        public UnlinkCustomIDResult UnlinkCustomID(UnlinkCustomIDRequest request) { Unlink("CustomId", request.CustomId); return new UnlinkCustomIDResult(); }

        public UnlinkFacebookAccountResult UnlinkFacebookAccount(UnlinkFacebookAccountRequest request) { Unlink("Facebook"); return new UnlinkFacebookAccountResult(); }

        public UnlinkGameCenterAccountResult UnlinkGameCenterAccount(UnlinkGameCenterAccountRequest request) { Unlink("GameCenter"); return new UnlinkGameCenterAccountResult(); }

        public UnlinkGoogleAccountResult UnlinkGoogleAccount(UnlinkGoogleAccountRequest request) { Unlink("Google"); return new UnlinkGoogleAccountResult(); }

        public UnlinkIOSDeviceIDResult UnlinkIOSDeviceID(UnlinkIOSDeviceIDRequest request) { Unlink("IOSDevice", request.DeviceId); return new UnlinkIOSDeviceIDResult(); }

        public UnlinkKongregateAccountResult UnlinkKongregate(UnlinkKongregateAccountRequest request) { Unlink("Kongregate"); return new UnlinkKongregateAccountResult(); }

        public UnlinkSteamAccountResult UnlinkSteamAccount(UnlinkSteamAccountRequest request) { Unlink("Steam"); return new UnlinkSteamAccountResult(); }

        public UnlinkTwitchAccountResult UnlinkTwitch(UnlinkTwitchAccountRequest request) { Unlink("Twitch"); return new UnlinkTwitchAccountResult(); }
    }
}
