// Stand-in for the Play Games plugin: sign-in always succeeds on request and is kept until
// SignOut; saved games are files under Application.persistentDataPath. No Google service is called.
using System;
using System.IO;
using System.Linq;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        static readonly PlayGamesPlatform _instance = new PlayGamesPlatform();
        bool _signedIn;

        public static PlayGamesPlatform Instance { get { return _instance; } }
        public SavedGameClient SavedGame { get; private set; }

        PlayGamesPlatform() { SavedGame = new SavedGameClient(this); }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = _instance;
            return _instance;
        }

        public void Authenticate(Action<bool> callback)
        {
            _signedIn = true;
            Debug.Log("Play Games: signed in");
            callback(true);
        }

        public bool IsAuthenticated() { return _signedIn; }

        public void SignOut()
        {
            _signedIn = false;
            Debug.Log("Play Games: signed out");
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    public enum DataSource
    {
        ReadCacheOrNetwork = 1,
        ReadNetworkOnly = 2
    }
}

namespace GooglePlayGames.BasicApi.Events
{
    public interface IEvent { }
}

namespace GooglePlayGames.BasicApi.SavedGame
{
    public enum SavedGameRequestStatus
    {
        Success = 1,
        AuthenticationError = -3
    }

    public enum SelectUIStatus
    {
        SavedGameSelected = 1,
        UserClosedUI = 2,
        AuthenticationError = -3
    }

    public class SavedGameMetadata
    {
        public string Filename;
    }

    /// <summary>One file a saved game; each call answers at once on the callback.</summary>
    public class SavedGameClient
    {
        readonly PlayGamesPlatform _platform;

        internal SavedGameClient(PlayGamesPlatform platform) { _platform = platform; }

        static string PathOf(SavedGameMetadata game) { return Path.Combine(Application.persistentDataPath, game.Filename + ".save"); }

        /// <summary>
        /// The DataSource argument is ignored and nothing is read or written on opening. In the
        /// plugin, DataSource chooses whether a cached copy may serve the open or the network must
        /// be asked.
        /// </summary>
        public void Open(string filename, DataSource source, Action<SavedGameRequestStatus, SavedGameMetadata> callback)
        {
            callback(_platform.IsAuthenticated() ? SavedGameRequestStatus.Success : SavedGameRequestStatus.AuthenticationError, new SavedGameMetadata { Filename = filename });
        }

        public void ReadBinaryData(SavedGameMetadata game, Action<SavedGameRequestStatus, byte[]> callback)
        {
            if (!_platform.IsAuthenticated()) callback(SavedGameRequestStatus.AuthenticationError, null);
            else callback(SavedGameRequestStatus.Success, File.Exists(PathOf(game)) ? File.ReadAllBytes(PathOf(game)) : new byte[0]);
        }

        public void CommitUpdate(SavedGameMetadata game, byte[] data, Action<SavedGameRequestStatus, SavedGameMetadata> callback)
        {
            if (!_platform.IsAuthenticated())
            {
                callback(SavedGameRequestStatus.AuthenticationError, game);
                return;
            }
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllBytes(PathOf(game), data);
            callback(SavedGameRequestStatus.Success, game);
        }

        /// <summary>
        /// The picker lists the saved games; the player's pick is the first one, and with none the
        /// picker is closed.
        /// </summary>
        public void ShowSelectSavedGameUI(string title, Action<SelectUIStatus, SavedGameMetadata> callback)
        {
            if (!_platform.IsAuthenticated())
            {
                callback(SelectUIStatus.AuthenticationError, null);
                return;
            }
            var names = Directory.Exists(Application.persistentDataPath)
                ? Directory.GetFiles(Application.persistentDataPath, "*.save").Select(Path.GetFileNameWithoutExtension).OrderBy(n => n).ToArray()
                : new string[0];
            Debug.Log(title + ": " + string.Join(", ", names));
            if (names.Length == 0) callback(SelectUIStatus.UserClosedUI, null);
            else callback(SelectUIStatus.SavedGameSelected, new SavedGameMetadata { Filename = names[0] });
        }
    }
}

namespace Com.Google.Android.Gms.Common.Api
{
    public class PendingResult<R> { }

    public class GoogleApiClient { }

    public class Status { }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    public class Stats_LoadPlayerStatsResultObject { }
}
