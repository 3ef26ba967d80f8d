// Stand-in for the PlayFab service behind the client SDK: one title held in memory. Every answer is
// computed from the request and what earlier calls wrote. What only the title's owner writes on the
// real service (catalog, stores, title data, news, ...) sits in plain public members here, for the
// example and the tests to fill, as the Game Manager would.
using System;
using System.Collections.Generic;
using PlayFab.ClientModels;

namespace PlayFab
{
    /// <summary>A call's failure, turned into the error callback by PlayFabClientAPI.</summary>
    public class PlayFabException : Exception
    {
        public PlayFabException(PlayFabErrorCode code, string message) : base(message)
        {
            Error = new PlayFabError(code, message);
        }

        public PlayFabError Error { get; private set; }
    }

    /// <summary>One player account of the title, with what the calls wrote for it.</summary>
    public partial class Player
    {
        public string PlayFabId;
        public string Username;
        public string Email;
        public string Password;
        public string DisplayName;
        public string Origination;
        public DateTime Created;
        public DateTime? FirstLogin;
        public DateTime? LastLogin;
        public bool NeedsAttribution = true;

        /// <summary>The identities linked to the account: kind (CustomId, Steam, ...) to id.</summary>
        public readonly Dictionary<string, string> Identities = new Dictionary<string, string>();
    }

    public partial class PlayFabTitle
    {
        public static PlayFabTitle Current { get; private set; } = new PlayFabTitle();

        /// <summary>Empties the title, so that the next call starts from nothing.</summary>
        public static void Clear()
        {
            Current = new PlayFabTitle();
            PlayFabSettings.TitleId = null;
        }

        /// <summary>Every account, by PlayFab ID.</summary>
        public readonly Dictionary<string, Player> Players = new Dictionary<string, Player>();

        /// <summary>The player who signed in last; the other calls act for them.</summary>
        public Player CurrentPlayer { get; private set; }

        int lastId;

        /// <summary>A new identifier, unique in the title.</summary>
        string NewId()
        {
            return (++lastId).ToString("X16");
        }

        static PlayFabException Fail(PlayFabErrorCode code, string message)
        {
            return new PlayFabException(code, message);
        }

        /// <summary>The signed-in player, or NotAuthenticated.</summary>
        Player Me()
        {
            if (CurrentPlayer == null) { throw Fail(PlayFabErrorCode.NotAuthenticated, "Must be logged in to call this method"); }
            return CurrentPlayer;
        }

        /// <summary>The player with that PlayFab ID, or AccountNotFound.</summary>
        Player PlayerById(string playFabId)
        {
            Player player;
            if (playFabId == null || !Players.TryGetValue(playFabId, out player)) { throw Fail(PlayFabErrorCode.AccountNotFound, "No account with PlayFab ID " + playFabId); }
            return player;
        }

        /// <summary>The player named by the request, or the signed-in player when it names none.</summary>
        Player PlayerOrMe(string playFabId)
        {
            return String.IsNullOrEmpty(playFabId) ? Me() : PlayerById(playFabId);
        }
    }
}
