/*
 * Public parameterless handlers that can be bound to UI events. They forward player actions to the
 * game's services: clearing or cloud-syncing saved state, showing the save screen, signing out and
 * passing the current level. The rating choices each also record an analytics event.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SocialPlatforms;

public class RateUs : MonoBehaviour
{
    public void ClearLocalState()
    {
        RayTrace.GUI.PlayerState.ClearState();
    }

    public void LoadStateFromCloud()
    {
        GameCore.Instance.SocialManager.LoadFromCloud();
    }

    public void TrySaveToCloud()
    {
        GameCore.Instance.SocialManager.TrySaveToCloud();
    }

    public void RateLater()
    {
        Analytics.CustomEvent(RayTrace.AnalyticsHelper.RateLater);
    }

    public void RedirectRate()
    {
        Analytics.CustomEvent(RayTrace.AnalyticsHelper.RateOk);
        GameCore.Instance.SocialManager.RedirectRate();
    }

    public void DontAskToRate()
    {
        GameCore.PlayerPrefsHelper.DontAskToRate = true;
        Analytics.CustomEvent(RayTrace.AnalyticsHelper.RateDontAsk);
    }

    public void ShowSaveUI()
    {
        GameCore.Instance.SocialManager.ShowSaveUi();
    }

    /// <summary>
    /// The cast throws unless Play Games is the active social platform.
    /// </summary>
    public void Logout()
    {
        ((PlayGamesPlatform)Social.Active).SignOut();
    }

    public void PassLevel()
    {
        GameCore.Instance.PlayerState.PassCurrentLevel();
    }
}
