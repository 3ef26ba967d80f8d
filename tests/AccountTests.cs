/*
 * Tests the account actions: setting the title, registering, signing in by email, username or a
 * platform identity, recovery email, linking and unlinking identities, and the display name. Each
 * test starts from an empty in-memory title, because the ActionTest constructor clears it. Run
 * gives every action a fresh state and Fsm, so Fired sees only that action's events. Some state
 * carries from one action to the next within a test: the static PlayFabSettings.TitleId and
 * Title.CurrentPlayer, which a sign-in replaces. The assertions therefore depend on the order of
 * the calls.
 */
using System;
using System.Collections.Generic;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using PlayFab;
using UnityEngine;
using Xunit;

namespace PVUE.Tests
{
    public class AccountTests : ActionTest
    {
        [Fact]
        public void SetTitleIdSetsTheTitleThatLaterCallsUse()
        {
            // Run sets titleID after AddAction has handed out fresh variables and called Reset(),
            // and before Enter() calls OnEnter(), so the value is in place when the action runs.
            var set = Run<PVUEActionsClientSetTitleID>(a => a.titleID.Value = "T1");

            Assert.True(set.Finished);
            // The title is read from the static PlayFabSettings after the action is done, so it
            // outlives the action that set it.
            Assert.Equal("T1", PlayFabSettings.TitleId);
        }

        [Fact]
        public void CallsThatNeedATitleFailWithoutOne()
        {
            // Registering leaves an account with this address and sets the title to T1, so the
            // title is cleared on the next line to reach the no-title case.
            Run<PVUEActionsClientRegisterPlayFabUser>(a => { a.titleID.Value = "T1"; a.userName.Value = "ann"; a.email.Value = "ann@example.org"; a.password.Value = "secret"; });
            PlayFabSettings.TitleId = null;

            // This action is given no titleID of its own, so it sees only the cleared global
            // title. AssertFailed checks three things: the action did not finish, it fired only
            // errorEvent, and its error text is the code's name.
            AssertFailed(Run<PVUEActionsClientSendAccountRecoveryEmail>(a => a.email.Value = "ann@example.org"), PlayFabErrorCode.InvalidTitleId);
            Run<PVUEActionsClientSetTitleID>(a => a.titleID.Value = "T1");
            // The same call, still without a titleID, now finishes, because the title set by the
            // separate SetTitleID action carries over.
            Assert.True(Run<PVUEActionsClientSendAccountRecoveryEmail>(a => a.email.Value = "ann@example.org").Finished);
        }

        [Fact]
        public void RegisterCreatesAnAccountAndSignsItIn()
        {
            var register = Run<PVUEActionsClientRegisterPlayFabUser>(a => { a.titleID.Value = "T1"; a.userName.Value = "ann"; a.email.Value = "ann@example.org"; a.password.Value = "secret"; a.displayName.Value = "Ann"; });

            Assert.True(register.Finished);
            Assert.Equal("ann", register.userNameResponse.Value);
            Assert.False(String.IsNullOrEmpty(register.sessionTicket.Value));
            // Assert.Same checks reference identity: the player stored under the returned ID is
            // the very object that became current.
            Assert.Same(Title.Players[register.playFabId.Value], Title.CurrentPlayer);
            Assert.True(register.userSettingsAdTracking.Value);
        }

        [Fact]
        public void RegisterRefusesATakenUsernameOrEmail()
        {
            Run<PVUEActionsClientRegisterPlayFabUser>(a => { a.titleID.Value = "T1"; a.userName.Value = "ann"; a.email.Value = "ann@example.org"; a.password.Value = "secret"; });

            // The name is reused with a new address, so only the username clash is reported.
            AssertFailed(Run<PVUEActionsClientRegisterPlayFabUser>(a => { a.titleID.Value = "T1"; a.userName.Value = "ann"; a.email.Value = "other@example.org"; a.password.Value = "secret"; }), PlayFabErrorCode.UsernameNotAvailable);
            // A new name with the first address isolates the email clash.
            AssertFailed(Run<PVUEActionsClientRegisterPlayFabUser>(a => { a.titleID.Value = "T1"; a.userName.Value = "bob"; a.email.Value = "ann@example.org"; a.password.Value = "secret"; }), PlayFabErrorCode.EmailAddressNotAvailable);
        }

        [Fact]
        public void EmailAndUsernameSignInsNeedTheRightPassword()
        {
            // The registered ID is kept so both sign-in paths can be shown to reach the same
            // account.
            string id = Run<PVUEActionsClientRegisterPlayFabUser>(a => { a.titleID.Value = "T1"; a.userName.Value = "ann"; a.email.Value = "ann@example.org"; a.password.Value = "secret"; }).playFabId.Value;

            var byEmail = Run<PVUEActionsClientLoginWithEmailAddress>(a => { a.titleID.Value = "T1"; a.email.Value = "ann@example.org"; a.password.Value = "secret"; });
            var byName = Run<PVUEActionsClientLoginWithPlayFab>(a => { a.titleID.Value = "T1"; a.userName.Value = "ann"; a.password.Value = "secret"; });

            Assert.Equal(id, byEmail.playFabId.Value);
            // Signing in to an account that already exists fires existingAccount and nothing else.
            Assert.Equal(new[] { "existingAccount" }, Fired(byEmail));
            Assert.Equal(id, byName.playFabId.Value);
            Assert.True(byName.Finished);
            // A wrong password fails the same way on the email path and on the username path.
            AssertFailed(Run<PVUEActionsClientLoginWithEmailAddress>(a => { a.titleID.Value = "T1"; a.email.Value = "ann@example.org"; a.password.Value = "wrong"; }), PlayFabErrorCode.InvalidUsernameOrPassword);
            AssertFailed(Run<PVUEActionsClientLoginWithPlayFab>(a => { a.titleID.Value = "T1"; a.userName.Value = "ann"; a.password.Value = "wrong"; }), PlayFabErrorCode.InvalidUsernameOrPassword);
        }

        [Fact]
        public void RecoveryEmailGoesOnlyToARegisteredAddress()
        {
            Run<PVUEActionsClientRegisterPlayFabUser>(a => { a.titleID.Value = "T1"; a.userName.Value = "ann"; a.email.Value = "ann@example.org"; a.password.Value = "secret"; });

            Assert.True(Run<PVUEActionsClientSendAccountRecoveryEmail>(a => { a.titleID.Value = "T1"; a.email.Value = "ann@example.org"; }).Finished);
            // An unknown address fails and is not recorded, so the recorded list below holds
            // exactly one entry.
            AssertFailed(Run<PVUEActionsClientSendAccountRecoveryEmail>(a => { a.titleID.Value = "T1"; a.email.Value = "nobody@example.org"; }), PlayFabErrorCode.AccountNotFound);
            Assert.Equal(new[] { "ann@example.org" }, Title.RecoveryEmailsSent);
        }

        /// <summary>Each platform's sign-in: the identity it takes, given as the user would.</summary>
        public static IEnumerable<object[]> SignIns()
        {
            // Each entry is a function of (identity, create) so the theory can repeat one sign-in
            // with different createAccount flags.
            Func<string, bool, FsmStateAction> customId = (id, create) => Run<PVUEActionsClientLoginWithCustomID>(a => { a.titleID.Value = "T1"; a.customID.Value = id; a.createAccount.Value = create; });
            // The device sign-ins set no identity and ignore the id argument, so every call uses
            // the same device identity and still finds the account made by the earlier call.
            Func<string, bool, FsmStateAction> android = (id, create) => Run<PVUEActionsClientLoginWithAndroidID>(a => { a.titleID.Value = "T1"; a.createAccount.Value = create; });
            Func<string, bool, FsmStateAction> ios = (id, create) => Run<PVUEActionsClientLoginWithIOSID>(a => { a.titleID.Value = "T1"; a.createAccount.Value = create; });
            Func<string, bool, FsmStateAction> facebook = (id, create) => Run<PVUEActionsClientLoginWithFacebook>(a => { a.titleID.Value = "T1"; a.accessToken.Value = id; a.createAccount.Value = create; });
            Func<string, bool, FsmStateAction> gameCenter = (id, create) => Run<PVUEActionsClientLoginWithGameCenter>(a => { a.titleID.Value = "T1"; a.playerID.Value = id; a.createAccount.Value = create; });
            // The Kongregate sign-in also takes an auth ticket besides its ID.
            Func<string, bool, FsmStateAction> kongregate = (id, create) => Run<PVUEActionsClientLoginWithKongregate>(a => { a.titleID.Value = "T1"; a.kongregateID.Value = id; a.authTicket.Value = "ticket"; a.createAccount.Value = create; });
            Func<string, bool, FsmStateAction> steam = (id, create) => Run<PVUEActionsClientLoginWithSteam>(a => { a.titleID.Value = "T1"; a.steamTicket.Value = id; a.createAccount.Value = create; });
            Func<string, bool, FsmStateAction> google = (id, create) => Run<PVUEActionsClientLoginWithGoogleAccount>(a => { a.titleID.Value = "T1"; a.serverAuthCode.Value = id; a.createAccount.Value = create; });
            // createAccount is assigned whole rather than through .Value. If the field is an
            // FsmBool, the stubs' implicit conversion from bool makes this compile as well.
            Func<string, bool, FsmStateAction> twitch = (id, create) => Run<PVUEActionsClientLoginWithTwitch>(a => { a.titleID.Value = "T1"; a.accessToken.Value = id; a.createAccount = create; });
            // The first element is both the case's label and the key the theory expects in the
            // player's Identities.
            return new[]
            {
                new object[] { "CustomId", customId }, new object[] { "AndroidDevice", android }, new object[] { "IOSDevice", ios },
                new object[] { "Facebook", facebook }, new object[] { "GameCenter", gameCenter }, new object[] { "Kongregate", kongregate },
                new object[] { "Steam", steam }, new object[] { "Google", google }, new object[] { "Twitch", twitch }
            };
        }

        [Theory]
        [MemberData(nameof(SignIns))]
        public void FirstSignInCreatesTheAccountAndTheNextSignsIntoIt(string platform, Func<string, bool, FsmStateAction> signIn)
        {
            // Without createAccount an unknown identity fails and creates nothing, which is why
            // the next call with create fires newAccount.
            AssertFailed(signIn("player-1", false), PlayFabErrorCode.AccountNotFound);

            var first = signIn("player-1", true);
            var again = signIn("player-1", false);

            Assert.True(first.Finished);
            Assert.Equal(new[] { "newAccount" }, Fired(first));
            // Text matches field names ignoring case, so it reads playFabId and playFabID alike
            // across these actions.
            Assert.False(String.IsNullOrEmpty(Text(first, "sessionTicket")));
            Assert.Equal(new[] { "existingAccount" }, Fired(again));
            Assert.Equal(Text(first, "playFabId"), Text(again, "playFabId"));
            // The second sign-in reports, as its lastLoginTime, the time of the first sign-in,
            // formatted with ToString.
            Assert.Equal(Title.Players[Text(first, "playFabId")].FirstLogin.ToString(), Text(again, "lastLoginTime"));
            Assert.True(Title.Players[Text(first, "playFabId")].Identities.ContainsKey(platform));
        }

        [Fact]
        public void CustomIdSignInFallsBackToTheDeviceIdAndReportsAdTracking()
        {
            // customID is left as the empty string AddAction gave it. The assertions show the
            // action then uses the device identifier instead.
            var login = Run<PVUEActionsClientLoginWithCustomID>(a => { a.titleID.Value = "T1"; a.createAccount.Value = true; });

            Assert.Equal(SystemInfo.deviceUniqueIdentifier, login.customID.Value);
            Assert.Equal(SystemInfo.deviceUniqueIdentifier, Title.Players[login.playFabID.Value].Identities["CustomId"]);
            Assert.True(login.userSettingsAdTracking.Value);
        }

        /// <summary>Each platform's link, sign-in with the linked identity, and unlink.</summary>
        public static IEnumerable<object[]> Links()
        {
            // The device ID is read once here so the Android unlink can name the identity the link
            // used.
            string device = SystemInfo.deviceUniqueIdentifier;
            // None of these sign-ins sets createAccount, so it stays false. After an unlink they
            // therefore fail with AccountNotFound rather than creating a new account.
            Func<FsmStateAction> custom = () => Run<PVUEActionsClientLoginWithCustomID>(a => { a.titleID.Value = "T1"; a.customID.Value = "linked"; });
            return new[]
            {
                Link<PVUEActionsClientLinkCustomID, PVUEActionsClientUnlinkCustomID>(a => a.CustomID.Value = "linked", custom, u => { }),
                Link<PVUEActionsClientLinkAndroidDeviceID, PVUEActionsClientUnlinkAndroidDeviceID>(a => { }, () => Run<PVUEActionsClientLoginWithAndroidID>(a => a.titleID.Value = "T1"), u => u.androidDeviceID.Value = device),
                Link<PVUEActionsClientLinkIOSDeviceID, PVUEActionsClientUnlinkIOSDevice>(a => { }, () => Run<PVUEActionsClientLoginWithIOSID>(a => a.titleID.Value = "T1"), u => { }),
                Link<PVUEActionsClientLinkFacebookAccount, PVUEActionsClientUnlinkFacebookAccount>(a => a.accessToken.Value = "fb", () => Run<PVUEActionsClientLoginWithFacebook>(a => { a.titleID.Value = "T1"; a.accessToken.Value = "fb"; }), u => { }),
                Link<PVUEActionsClientLinkGameCenter, PVUEActionsClientUnlinkGameCenter>(a => a.gameCenterID.Value = "gc", () => Run<PVUEActionsClientLoginWithGameCenter>(a => { a.titleID.Value = "T1"; a.playerID.Value = "gc"; }), u => { }),
                Link<PVUEActionsClientLinkGoogleAccount, PVUEActionsClientUnlinkGoogleAccount>(a => a.serverAuthCode.Value = "g", () => Run<PVUEActionsClientLoginWithGoogleAccount>(a => { a.titleID.Value = "T1"; a.serverAuthCode.Value = "g"; }), u => { }),
                Link<PVUEActionsClientLinkKongregate, PVUEActionsClientUnlinkKongregate>(a => { a.kongregateID.Value = "k"; a.authTicket.Value = "t"; }, () => Run<PVUEActionsClientLoginWithKongregate>(a => { a.titleID.Value = "T1"; a.kongregateID.Value = "k"; }), u => { }),
                Link<PVUEActionsClientLinkSteam, PVUEActionsClientUnlinkSteam>(a => a.steamTicket.Value = "s", () => Run<PVUEActionsClientLoginWithSteam>(a => { a.titleID.Value = "T1"; a.steamTicket.Value = "s"; }), u => { }),
                Link<PVUEActionsClientLinkTwitch, PVUEActionsClientUnlinkTwitch>(a => a.accessToken.Value = "tw", () => Run<PVUEActionsClientLoginWithTwitch>(a => { a.titleID.Value = "T1"; a.accessToken.Value = "tw"; }), u => { })
            };
        }

        /// <summary>
        /// Builds one theory row: the link type's name as label, then the link, sign-in and unlink
        /// functions. Run is wrapped in lambdas so no action runs until the test calls it, after
        /// its constructor has cleared the title.
        /// </summary>
        static object[] Link<TLink, TUnlink>(Action<TLink> link, Func<FsmStateAction> signIn, Action<TUnlink> unlink)
            where TLink : FsmStateAction, new() where TUnlink : FsmStateAction, new()
        {
            return new object[] { typeof(TLink).Name, (Func<FsmStateAction>)(() => Run(link)), signIn, (Func<FsmStateAction>)(() => Run(unlink)) };
        }

        [Theory]
        [MemberData(nameof(Links))]
        public void ALinkedIdentitySignsIntoTheAccountUntilUnlinked(string name, Func<FsmStateAction> link, Func<FsmStateAction> signIn, Func<FsmStateAction> unlink)
        {
            // The link actions take no title or player and act on whoever is current, so the owner
            // signs in first.
            string owner = SignIn("owner");

            Assert.True(link().Finished);
            var linked = signIn();
            Assert.Equal(owner, Text(linked, "playFabId"));
            Assert.True(unlink().Finished);
            AssertFailed(signIn(), PlayFabErrorCode.AccountNotFound);
            // Unlinking twice fails the second time, because the identity is no longer linked.
            AssertFailed(unlink(), PlayFabErrorCode.AccountNotLinked);
        }

        [Fact]
        public void AnIdentityLinkedToAnotherAccountIsRefusedUnlessForced()
        {
            SignIn("first");
            Run<PVUEActionsClientLinkTwitch>(a => a.accessToken.Value = "tw");
            Run<PVUEActionsClientLinkSteam>(a => a.steamTicket.Value = "s");
            // The second player's sign-in makes that player current, so the links below are
            // attempted for the second account.
            string second = SignIn("second");

            // The Steam and Twitch identities still belong to the first account, so plain links
            // are refused.
            AssertFailed(Run<PVUEActionsClientLinkSteam>(a => a.steamTicket.Value = "s"), PlayFabErrorCode.LinkedAccountAlreadyClaimed);
            AssertFailed(Run<PVUEActionsClientLinkTwitch>(a => a.accessToken.Value = "tw"), PlayFabErrorCode.LinkedAccountAlreadyClaimed);
            // forceLink moves the Twitch identity to the second account. The next sign-in with
            // that token resolves to the second player, while Steam stays with the first.
            Assert.True(Run<PVUEActionsClientLinkTwitch>(a => { a.accessToken.Value = "tw"; a.forceLink = true; }).Finished);
            Assert.Equal(second, Run<PVUEActionsClientLoginWithTwitch>(a => { a.titleID.Value = "T1"; a.accessToken.Value = "tw"; }).playFabId.Value);
        }

        [Fact]
        public void UpdateUserTitleDisplayNameSetsTheName()
        {
            string id = SignIn("ann");

            // The update acts on the current player, whose stored name is checked through
            // Title.Players.
            var update = Run<PVUEActionsClientUpdateUserTitleDisplayName>(a => a.DisplayName.Value = "Annie");

            Assert.True(update.Finished);
            Assert.Equal("Annie", update.theDisplayName.Value);
            Assert.Equal("Annie", Title.Players[id].DisplayName);
        }

        [Fact]
        public void PlayerCallsFailBeforeAnyoneSignsIn()
        {
            // No one has signed in since the constructor cleared the title, so there is no current
            // player.
            AssertFailed(Run<PVUEActionsClientUpdateUserTitleDisplayName>(a => a.DisplayName.Value = "Annie"), PlayFabErrorCode.NotAuthenticated);
        }
    }
}
