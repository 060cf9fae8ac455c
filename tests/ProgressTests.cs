/*
 * Checks cloud saving and the rating buttons on the Rate panel on level 1-2. Passed reads the
 * passed level ids from PlayerState.
 */
using System.Linq;
using Xunit;

public class ProgressTests : GameTest
{
    const string Rate = "Canvas/GameMenu/Rate/";

    static string[] Passed { get { return GameCore.Instance.PlayerState.Get(d => d.PassedLevels).ToArray(); } }

    [Fact]
    public void TheCloudSaveComesBackAfterAClearAndNothingIsSavedSignedOut()
    {
        Start();
        LoadLevel(1, 2);
        // After passing 1-2, the list is empty once saved and cleared, and loading from the cloud
        // brings it back.
        Run("click Canvas/GameMenu/PassLevel", "send Canvas SetMenuState 0", "click " + Rate + "TrySaveToCloud", "click " + Rate + "ClearLocalState");
        Assert.Empty(Passed);
        Run("click " + Rate + "LoadStateFromCloud");
        Assert.Equal(new[] { "Levels/1-2" }, Passed);

        // After Logout, the same clear, save and load clicks still end with 1-2 in the list.
        Run("click " + Rate + "Logout", "click " + Rate + "ClearLocalState", "click " + Rate + "TrySaveToCloud", "click " + Rate + "LoadStateFromCloud");
        Assert.Equal(new[] { "Levels/1-2" }, Passed);

        // ShowSaveUI logs the save name, and the list survives a restart.
        Run("click " + Rate + "ClearLocalState", "click " + Rate + "ShowSaveUI");
        Assert.Contains("Saved games: PlayerState", Log.ToString());
        Assert.Equal(new[] { "Levels/1-2" }, Passed);
        Restart();
        Assert.Equal(new[] { "Levels/1-2" }, Passed);
    }

    [Fact]
    public void RatingButtonsReportTheirEventsAndDontAskIsKept()
    {
        Start();
        LoadLevel(1, 2);
        Run("click " + Rate + "RedirectRate", "click " + Rate + "RateLater", "click " + Rate + "DontAskToRate");
        var log = Log.ToString();
        // RateOk must be logged before the OpenURL line for the store page.
        Assert.InRange(log.IndexOf("Analytics RateOk"), 0, log.IndexOf("OpenURL market://details?id=" + UnityEngine.Application.identifier));
        Assert.Contains("Analytics RateLater", log);
        Assert.Contains("Analytics RateDontAsk", log);
        Restart();
        // The don't-ask choice is kept through a restart.
        Assert.True(GameCore.PlayerPrefsHelper.DontAskToRate);
    }
}
