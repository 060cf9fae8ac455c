/*
 * Walks the level flow through the menus: the intro, choosing a box and a slot, the locked-box
 * popup, the menu states, and passing levels. CurrentLevel reads the path id of the loaded level.
 * Progress is checked both in the menus and after Restart, which resets Player and rebuilds the
 * scene, so only what the game keeps survives.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : GameTest
{
    static string CurrentLevel { get { return GameCore.Instance.LevelLoader.CurrentLevel.PathId; } }

    [Fact]
    public void StartShowsTheIntroThenTheFirstLevelAndAfterARestartTheLast()
    {
        Host.BuildScene();
        // Right after the build the game menu is absent. Twenty frames bring in level 1-1, which
        // has no hint timer and one mirror.
        Assert.Null(Find("Canvas/GameMenu"));
        Run("frames 20");
        Assert.Equal("Levels/1-1", CurrentLevel);
        Assert.Null(Find("Canvas/GameMenu/HintTimer"));
        Assert.Equal("1", Count("Mirror"));
        Assert.Contains("ray on", Run("dump"));
        LoadLevel(1, 2);
        // After a restart, the last level opened (1-2) is loaded, not the first.
        Restart();
        Assert.Equal("Levels/1-2", CurrentLevel);
        Assert.True(Find("Canvas/GameMenu/HintTimer"));
    }

    [Fact]
    public void TheMenuShowsBoxesAndSlotsAndASlotLoadsItsLevelOnTheNextFrame()
    {
        Start();
        Run("click Canvas/GameMenu/Levels");
        // Box1 shows passed levels out of its total, Box2 is locked, and there is no third box.
        Assert.Equal("0/3", Find<Text>("Canvas/LevelsMenu/Boxes/Box1").text);
        Assert.Null(Find("Canvas/LevelsMenu/Boxes/Box1/Lock"));
        Assert.True(Find("Canvas/LevelsMenu/Boxes/Box2/Lock"));
        Assert.Null(Find("Canvas/LevelsMenu/Boxes/Box3"));
        Run("click Canvas/LevelsMenu/Boxes/Box1");
        Assert.True(Find("Canvas/LevelsMenu/Levels/Slot1/Current"));
        Assert.Null(Find("Canvas/LevelsMenu/Levels/Slot2/Current"));
        Assert.Null(Find("Canvas/LevelsMenu/Levels/Slot4"));

        // Invoking onClick directly shows that the level loads only on the next frame, so the
        // levels menu stays up until Player.Frame runs.
        Find<Button>("Canvas/LevelsMenu/Levels/Slot2").onClick.Invoke();
        Assert.True(Find("Canvas/LevelsMenu"));
        Player.Frame();
        Assert.Null(Find("Canvas/LevelsMenu"));
        Assert.True(Find("Canvas/GameMenu/HintTimer"));
        Assert.Contains("  . . # . .", Run("dump"));
    }

    [Fact]
    public void ALockedBoxOpensTheCheatPopupWhoseLevelsHoldTheMenu()
    {
        Start();
        // The popup's Show button opens box 2, which has two slots, and a GuiManager Init must
        // leave the levels menu open.
        Run("click Canvas/GameMenu/Levels", "click Canvas/LevelsMenu/Boxes/Box2", "click Canvas/CheatNextBoxPopup/Show");
        Assert.True(Find("Canvas/LevelsMenu/Levels/Slot2"));
        Assert.Null(Find("Canvas/LevelsMenu/Levels/Slot3"));
        GameCore.Instance.GuiManager.Init();
        Assert.True(Find("Canvas/LevelsMenu"));
        Run("click Canvas/LevelsMenu/Levels/Slot1");
        Assert.Equal("Levels/2-1", CurrentLevel);
        Assert.True(Find("Canvas/GameMenu"));
    }

    [Fact]
    public void SetMenuStateSwitchesBetweenLevelEndAndGame()
    {
        Start();
        Run("send Canvas SetMenuState 2");
        Assert.True(Find("Canvas/LevelEndMenu"));
        Assert.Null(Find("Canvas/GameMenu"));
        Assert.Null(Find("Canvas/Mirrors"));
        Run("send Canvas SetMenuState 0");
        Assert.Null(Find("Canvas/LevelEndMenu"));
        Assert.True(Find("Canvas/GameMenu"));
    }

    [Fact]
    public void PassingLevelsMarksThemAndTheSecondOpensBoxTwo()
    {
        Start();
        // Passing level 1-1 marks its slot, and passing it again shows no BoxUnlocked. Passing 1-2
        // does show it, and after a restart box 1 reads 2/3 and box 2 is unlocked.
        Run("click Canvas/GameMenu/PassLevel");
        Assert.True(Find("Canvas/LevelEndMenu"));
        Run("click Canvas/LevelEndMenu/Levels", "click Canvas/LevelsMenu/Boxes/Box1");
        Assert.True(Find("Canvas/LevelsMenu/Levels/Slot1/Passed"));
        Assert.Null(Find("Canvas/LevelsMenu/Levels/Slot2/Passed"));
        Run("click Canvas/LevelsMenu/Levels/Slot1", "click Canvas/GameMenu/PassLevel");
        Assert.Null(Find("Canvas/BoxUnlocked"));

        LoadLevel(1, 2);
        Run("click Canvas/GameMenu/PassLevel");
        Assert.True(Find("Canvas/BoxUnlocked"));
        Restart();
        Run("click Canvas/GameMenu/Levels");
        Assert.Equal("2/3", Find<Text>("Canvas/LevelsMenu/Boxes/Box1").text);
        Assert.Null(Find("Canvas/LevelsMenu/Boxes/Box2/Lock"));
    }
}
