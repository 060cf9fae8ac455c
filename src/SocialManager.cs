using System;
using System.Text;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;

/// <summary>
/// Play Games sign-in, the cloud copy of the player state in one saved game, and the store page.
/// </summary>
public class SocialManager
{
    private const string SaveName = "PlayerState";

    public SocialManager()
    {
        PlayGamesPlatform.Activate();
        SignIn(() => { });
    }

    private static SavedGameClient SavedGame { get { return PlayGamesPlatform.Instance.SavedGame; } }

    private static void SignIn(Action then)
    {
        PlayGamesPlatform.Instance.Authenticate(success =>
        {
            if (success) then();
        });
    }

    /// <summary>
    /// Saves only while signed in.
    /// </summary>
    public void TrySaveToCloud()
    {
        if (!PlayGamesPlatform.Instance.IsAuthenticated()) return;
        var data = Encoding.UTF8.GetBytes(GameCore.Instance.PlayerState.Json);
        SavedGame.Open(SaveName, DataSource.ReadCacheOrNetwork, (status, game) =>
            SavedGame.CommitUpdate(game, data, (s, g) => Debug.Log("Saved to cloud: " + s)));
    }

    public void LoadFromCloud()
    {
        SignIn(() => SavedGame.Open(SaveName, DataSource.ReadNetworkOnly, Read));
    }

    public void ShowSaveUi()
    {
        SignIn(() => SavedGame.ShowSelectSavedGameUI("Saved games", (status, game) =>
        {
            if (status == SelectUIStatus.SavedGameSelected) Read(SavedGameRequestStatus.Success, game);
        }));
    }

    /// <summary>
    /// The saved game becomes the player state, saved locally; an empty one changes nothing.
    /// </summary>
    private static void Read(SavedGameRequestStatus status, SavedGameMetadata game)
    {
        if (status != SavedGameRequestStatus.Success) return;
        SavedGame.ReadBinaryData(game, (s, data) =>
        {
            if (s == SavedGameRequestStatus.Success && data.Length > 0)
                GameCore.Instance.PlayerState.Json = Encoding.UTF8.GetString(data);
        });
    }

    public void RedirectRate()
    {
        Application.OpenURL("market://details?id=" + Application.identifier);
    }
}
