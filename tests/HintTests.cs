/*
 * Checks the in-level hint panel and the hint timer, mainly on level 1-2, whose hint has three
 * steps. Shown reads whether each step is active in the hierarchy, so a step under an inactive
 * parent counts as hidden. A null Find means the button is hidden, because GameObject.Find skips
 * inactive objects.
 */
using System.Linq;
using System.Text.RegularExpressions;
using RayTrace.GUI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HintTests : GameTest
{
    const string Panel = "Canvas/GameMenu/HintPanel/";
    const string Timer = "Canvas/GameMenu/HintTimer/";

    static bool[] Shown { get { return Level.Instance.Hint.Steps.Select(s => s.activeInHierarchy).ToArray(); } }

    [Fact]
    public void HintShowsTheStepsOneByOneAndItsFirstUseIsReportedOnce()
    {
        Start();
        LoadLevel(1, 2);
        var used = 0;
        GameCore.Instance.OnNewHintUsed.AddListener(() => used++);
        // The first click shows only step one and hides Hint. Each HintNext click reveals one more
        // step, until the last hides HintNext.
        Run("click " + Panel + "Hint");
        Assert.Equal(new[] { true, false, false }, Shown);
        Assert.Null(Find(Panel + "Hint"));
        Run("click " + Panel + "HintNext");
        Assert.Equal(new[] { true, true, false }, Shown);
        Run("click " + Panel + "HintNext");
        Assert.Equal(new[] { true, true, true }, Shown);
        Assert.Null(Find(Panel + "HintNext"));
        // Clicking Hint again restarts at step one, yet the used event and the analytics line each
        // come only once.
        Run("click " + Panel + "Hint");
        Assert.Equal(new[] { true, false, false }, Shown);
        Assert.Equal(1, used);
        Assert.Single(Regex.Matches(Log.ToString(), "Analytics HintUsed Level=Level 1-2"));
    }

    [Fact]
    public void AfterAHintTheAdButtonShowsAndWatchingTheAdFreesTheHint()
    {
        Start();
        LoadLevel(1, 2);
        // Cycling the menu state refreshes the timer; after a hint, the ad button shows instead of
        // the timer.
        Run("click " + Panel + "Hint", "send Canvas SetMenuState 1", "send Canvas SetMenuState 0");
        Assert.True(Find(Timer + "ShowAd"));
        Assert.Null(Find(Timer + "Timer"));
        Run("click " + Timer + "ShowAd");
        Assert.Contains("Java com.renrovan.gxzz.vivo.MainActivity.watchad()", Log.ToString());
        Assert.True(Find(Timer + "ShowAd"));
        // Only the reward callback, not the click, swaps ShowAd for the timer and makes HintNext
        // clickable.
        Run("send GameCore OnRewardVideoFinished");
        Assert.Null(Find(Timer + "ShowAd"));
        Assert.True(Find(Timer + "Timer"));
        Assert.True(Find<Button>(Panel + "HintNext").interactable);
    }

    [Fact]
    public void ThePanelResetsOnPassHidesWithoutStepsAndLeavesTutorialButtons()
    {
        Start();
        Assert.True(Find(Panel + "Hint") && Find(Panel + "HintNext"));
        LoadLevel(1, 2);
        Run("click " + Panel + "Hint", "click Canvas/GameMenu/PassLevel", "send Canvas SetMenuState 0");
        Assert.True(Find(Panel + "Hint"));
        Assert.Null(Find(Panel + "HintNext"));
        LoadLevel(1, 3);
        Assert.Null(Find("Canvas/GameMenu/HintPanel"));
    }

    [Fact]
    public void WithNoAdsTheCountdownRunsFromTheLastUseUntilItIsReset()
    {
        Start();
        LoadLevel(1, 2);
        // With no-ads bought, the timer counts down from the first Hint click, and HintNext leaves
        // the stamp unchanged.
        GameCore.Instance.PlayerState.Set(d => d.BoughtNoAds = true);
        Run("click " + Panel + "Hint");
        var stamp = GameCore.Instance.PlayerState.Get(d => d.HintTimeStamp);
        Run("click " + Panel + "HintNext");
        Assert.Equal(stamp, GameCore.Instance.PlayerState.Get(d => d.HintTimeStamp));
        var timer = Find<HintTimer>("Canvas/GameMenu/HintTimer");
        Assert.True(timer.HintEnabled());

        LoadLevel(1, 3);
        // On the next level the text reads 04 or 05 minutes in mm:ss form and the fill is nearly
        // full, so the button is locked.
        Assert.Matches("^0[45]:[0-5][0-9]$", timer._timerText.text);
        Assert.InRange(timer.CountdownTimer.fillAmount, 0.99f, 1f);
        Assert.False(timer.HintBtn0.interactable);
        Assert.True(Find(Timer + "Lock"));
        Assert.False(timer.HintEnabled());

        // After ResetEndTime and a wait of just over a second, the button unlocks and the hint is
        // enabled.
        timer.ResetEndTime();
        Run("wait 1.1");
        Assert.True(timer.HintBtn0.interactable);
        Assert.Null(Find(Timer + "Lock"));
        Assert.True(timer.HintEnabled());
    }
}
