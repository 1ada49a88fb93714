using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;
using static LevelScene;

/// <summary>
/// The menu jobs played from the start: the boot scene, the player loop and the player's taps and drags through
/// Start.Do, read on the printed screen.
/// </summary>
public class MenuTests : GameTest
{
    /// <summary>Boots as the start does, agrees to the privacy notice and lets the splash bar run to the home menu.</summary>
    static void Home()
    {
        Boot();
        Tap("AgreeBtn");
        Run(2.5f);
    }

    static void Swipe(string name, float x)
    {
        Assert.Null(Start.Do("drag", name + " " + x + " 0"));
    }

    static string Screen()
    {
        return Start.Screen();
    }

    static string Scene()
    {
        return SceneManager.GetActiveScene().name;
    }

    [Fact]
    public void FirstRunAsksForPrivacyConsentAndLaterRunsGoFromTheSplashBarToHome()
    {
        Boot();
        Run(3f);
        Assert.Contains("PrivacyWindow(Clone)", Screen());
        Assert.Contains("SplashWindowUi", Screen());
        Tap("RefuseBtn");
        Assert.True(Application.isQuitRequested);

        Restart();
        Boot();
        Tap("OldsTipsBtn");
        Assert.True(Shown(WindowType.OldsTipsWindow));
        Tap("QuitBtn");
        Tap("AgreeBtn");
        Assert.DoesNotContain("PrivacyWindow", Screen());
        Run(2.5f);
        Assert.Equal("Home", Scene());
        Assert.Contains("HomeWindow(Clone)", Screen());
        Assert.DoesNotContain("SplashWindowUi", Screen());

        Restart();
        Boot(1.5f);
        Assert.DoesNotContain("PrivacyWindow", Screen());
        Assert.Contains("SplashWindowUi", Screen());
        Run(0.6f);
        Assert.Contains("HomeWindow(Clone)", Screen());
        Assert.Equal(3, StaticConstVariable.gameData.openGameTimes);
    }

    [Fact]
    public void AgreeingBeforeThePrivacyNoticeHasFinishedOpeningLeavesTheGameRunning()
    {
        Boot();
        Run(0.3f);
        Tap("AgreeBtn");
        Run(2.5f);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("Home", Scene());
    }

    [Fact]
    public void HomeButtonsOpenTheAgeNoticeAndTheEnergyWindowAndSwitchMusicAndSound()
    {
        Home();
        Tap("OldsTipsBtn");
        Assert.Contains("OldsTipsWindow(Clone)", Screen());
        Tap("QuitBtn");
        Assert.DoesNotContain("OldsTipsWindow", Screen());
        Tap("PowerBtn");
        Assert.Contains("PurcahsePowerWindow(Clone)", Screen());
        Assert.Contains("powerText \"30/30\"", Screen());
        Tap("QuitBtn");
        Assert.False(Shown(WindowType.PurcahsePowerWindow));

        Assert.Contains(Object.FindObjectsOfType<AudioSource>(), a => a.isPlaying);
        Tap("BGMusicBtn");
        Tap("SoundBtn");
        Assert.Contains("BGMusicBtn [button] [off]", Screen());
        Assert.Contains("SoundBtn [button] [off]", Screen());
        Assert.DoesNotContain(Object.FindObjectsOfType<AudioSource>(), a => a.isPlaying);
        Restart();
        ModuleManager.Instance.Init();
        Assert.False(StaticConstVariable.settings.isBG);
        Assert.False(StaticConstVariable.settings.isSound);
    }

    [Fact]
    public void StoryPickerLeadsToSpringLevelsThatPageAndStartOnceUnlockedByVideo()
    {
        Home();
        Tap("BreakThroughPlotBtn");
        Tap("BackBtn");
        Run(0.1f);
        Assert.False(Shown(WindowType.BreakThroughPlotWindow));
        Tap("BreakThroughPlotBtn");
        Tap("SpringBtn");
        string screen = Screen();
        Assert.Contains("Level1 [button]\n", screen);
        Assert.Contains("Level2 [button]\n          LockIcon\n          AdIcon\n", screen);
        Assert.Contains("Level3 [button, disabled]\n          LockIcon\n", screen);
        Assert.Contains("PageText \"第1页\"", screen);
        Assert.DoesNotContain("LeftBtn", screen);
        Tap("RightBtn");
        Assert.Contains("PageText \"第2页\"", Screen());
        Swipe("PageText", -3);
        Assert.Contains("PageText \"第3页\"", Screen());
        Swipe("PageText", 3);
        Swipe("PageText", 3);
        Swipe("PageText", 1);
        Assert.Contains("PageText \"第1页\"", Screen());
        Assert.Equal(0, Object.FindObjectsOfType<Transform>().First(t => t.name == "BodyContainer").localPosition.x, 1);
        Tap("Level3");
        Assert.Equal("Home", Scene());
        Tap("BackBtn");
        Run(0.1f);
        Assert.False(Shown(WindowType.SelectLevelWindow));
        Assert.True(Shown(WindowType.HomeWindow));
        Tap("SpringBtn");

        Tap("Level2");
        Assert.Equal("Level2", Scene());
        Assert.Equal(2, StaticConstVariable.gameData.springUnlockLevel);
        Assert.Equal(29, StaticConstVariable.gameData.power);
        Assert.Equal("[Level2]\nUIRoot\n  None\n  Tips\n", Screen().Replace(RealName(), ""));
    }

    [Fact]
    public void DailyLevelsShowTheirStatesAndOneUnlockedByVideoStartsWithNoMenuLeftOver()
    {
        Home();
        Tap("BreakThroughPlotBtn");
        Tap("DailyBtn");
        string screen = Screen();
        Assert.Contains("TextTittle \"二狗的日常\"", screen);
        Assert.Equal(11, screen.Split("Level(Clone)").Length - 1);
        Assert.Contains("Level(Clone) [button]\n            TittleText \"1\"\n          Level(Clone) [button]\n            Lock\n            Ad\n"
            + "          Level(Clone) [button, disabled]\n            Lock\n", screen);
        Tap("Level(Clone)#3");
        Assert.Equal("Home", Scene());
        Tap("BackBtn");
        Run(0.1f);
        Assert.False(Shown(WindowType.SelectLevelNormalWindow));
        Assert.True(Shown(WindowType.HomeWindow));

        Tap("BreakThroughPlotBtn");
        Tap("DailyBtn");
        Tap("Level(Clone)#2");
        Assert.Equal("Level1005", Scene());
        Assert.Equal(2, StaticConstVariable.gameData.normalUnlockLevel);
        Assert.Equal("[Level1005]\nUIRoot\n  None\n  Tips\n", Screen().Replace(RealName(), ""));
    }

    [Fact]
    public void BrainMasterLevelsAskForEnergyWhenNoneIsLeft()
    {
        Home();
        Tap("BrainMasterBtn");
        string screen = Screen();
        Assert.DoesNotContain("HomeWindow", screen);
        Assert.Contains("TextTittle \"脑洞大师\"", screen);
        Assert.Equal(13, screen.Split("Level(Clone)").Length - 1);
        StaticConstVariable.gameData.power = 0;
        Tap("Level(Clone)#1");
        Assert.True(Shown(WindowType.PurcahsePowerWindow));
        Assert.True(Shown(WindowType.SelectLevelBrainMasterWindow));
        Assert.Equal("Home", Scene());
        Tap("QuitBtn");
        Tap("BackBtn");
        Run(0.1f);
        Assert.Contains("HomeWindow(Clone)", Screen());
        Assert.DoesNotContain("SelectLevelNormalWindow", Screen());
    }

    [Fact]
    public void ModeHubOpensEachModesLevelGridAndAGridStartsItsLevel()
    {
        Home();
        Tap("ThemeBtn");
        Assert.DoesNotContain("HomeWindow", Screen());
        foreach ((string mode, string title, int levels) in new[] { ("Line", "画线", 1), ("HuaRoad", "沙滩遭遇战", 1),
            ("FishPuzzle", "捕鱼大赛", 1), ("BrainMaster", "脑洞大师", 13), ("GridColor", "格子解密", 3), ("PourWater", "倒水挑战", 1),
            ("Box", "保险箱", 2) })
        {
            Tap(mode);
            Assert.Contains("Tittle \"" + title + "\"", Screen());
            Assert.Equal(levels, Screen().Split("Level(Clone)").Length - 1);
            Tap("QuitBtn");
            Assert.False(Shown(WindowType.ThemeSelectLevelWindow));
        }
        Tap("BackBtn");
        Run(0.1f);
        Assert.Contains("HomeWindow(Clone)", Screen());
        Assert.DoesNotContain("ThemeIndexWindow", Screen());

        Tap("ThemeBtn");
        Tap("Box");
        EventSystem.Tap(Object.FindObjectsOfType<SelectLevelNormalItem>()[0].gameObject);
        Run(Frame);
        Assert.Equal("Level5001", Scene());
        Assert.True(Shown(WindowType.LoadingWindow));
        Assert.Equal(29, StaticConstVariable.gameData.power);
        Run(0.1f);
        Assert.Equal("[Level5001]\nUIRoot\n  None\n  Tips\n", Screen().Replace(RealName(), ""));
    }

    [Fact]
    public void TipsToastsShowOneAfterAnotherAndFadeAway()
    {
        Home();
        Tap("CertificationBtn");
        Tap("EnterBtn");
        Run(0.5f);
        Assert.Contains("ContentText \"真实姓名不能为空\"", Screen());
        Assert.Null(Start.Do("type", "NameInput 张三"));
        Tap("EnterBtn");
        Run(0.2f);
        Assert.Contains("ContentText \"真实姓名不能为空\"", Screen());
        Assert.Contains("ContentText \"身份证号码不能为空\"", Screen());
        Run(3f);
        Assert.DoesNotContain("ContentText", Screen());
    }

    /// <summary>
    /// From the home menu into a spring level (level 2 is unlocked by a video). Each level scene, when loaded, holds
    /// a camera and a LevelMgr with its hint and its victory and defeat messages, then what build adds, as the scene
    /// and its inspector would.
    /// </summary>
    static void Play(string level = "Level1", System.Action build = null)
    {
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (scene.name != "Home")
            {
                LevelScene.Level(scene.name).TipsData = new TipsData { content = "看看桌子下面" };
                build?.Invoke();
            }
        };
        Home();
        Tap("BreakThroughPlotBtn");
        Tap("SpringBtn");
        Tap(level);
    }

    [Fact]
    public void HudRestartsTheLevelForFreeAndThePauseMenuFreezesTimeAndLeadsOn()
    {
        Play();
        Assert.Equal("Level1", Scene());
        Assert.Equal(29, StaticConstVariable.gameData.power);
        string screen = Screen();
        Assert.Contains("GameWindow(Clone)\n      TittleText \"第1关  Level1\"\n      ResetBtn [button]\n      TipsBtn [button]\n"
            + "        TipsAdIcon\n      PuaseBtn [button]\n", screen);
        Assert.DoesNotContain("Goal", screen);
        LevelMgr level = (LevelMgr)StaticConstVariable.baseLevelMgr;
        Tap("ResetBtn");
        Assert.NotEqual(level, (LevelMgr)StaticConstVariable.baseLevelMgr);
        Assert.Equal(29, StaticConstVariable.gameData.power);
        Assert.True(Shown(WindowType.GameWindow));

        Tap("PuaseBtn");
        Run(0.7f);
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("PauseWindow(Clone)\n      BG\n        HomeBtn [button]\n        SelectLevelBtn [button]\n"
            + "        NextBtn [button]\n          NextAdIcon\n        QuitBtn [button]\n", Screen());
        Tap("QuitBtn");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown(WindowType.PauseWindow));
        // Closed while its open animation ends.
        Tap("PuaseBtn");
        Run(0.22f);
        Tap("QuitBtn");
        Run(0.7f);
        Assert.Equal(1, Time.timeScale);
        Tap("PuaseBtn");
        Tap("NextBtn");
        Assert.Equal("Level2", Scene());
        Assert.Equal(2, StaticConstVariable.gameData.springUnlockLevel);
        Assert.Equal(28, StaticConstVariable.gameData.power);

        Tap("PuaseBtn");
        Tap("SelectLevelBtn");
        Assert.Equal("Home", Scene());
        Assert.Contains("SelectLevelWindow(Clone)", Screen());
        Assert.DoesNotContain("PauseWindow", Screen());
        Tap("Level2");
        Tap("PuaseBtn");
        Tap("HomeBtn");
        Assert.Equal("Home", Scene());
        Assert.Contains("HomeWindow(Clone)", Screen());
        Assert.DoesNotContain("GameWindow", Screen());
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void VictoryUnlocksTheNextLevelAndLeadsToItOrRestartsOrGoesHome()
    {
        Play();
        StaticConstVariable.baseLevelMgr.GameResultAction(GameResult.Victory0);
        Assert.Contains("VictoryWindow(Clone)\n      Splash\n", Screen());
        Run(1.7f);
        string screen = Screen();
        Assert.Contains("InfoText \"victory 0\"", screen);
        Assert.Contains("NextBtn [button]\n  Tips", screen);
        Assert.Equal(2, StaticConstVariable.gameData.springUnlockLevel);
        Assert.True(ModuleManager.Instance.selectLevelMgr.isFinishByLevelName("Level1"));
        Assert.Single(Umeng.Analytics.Events, e => e.EventId == "Game_Result" && e.Attributes["Result"] == "胜利");

        StaticConstVariable.gameData.power = 0;
        foreach (string button in new[] { "RestartBtn", "NextBtn" })
        {
            Tap(button);
            Assert.True(Shown(WindowType.PurcahsePowerWindow));
            Assert.True(Shown(WindowType.VictoryWindow));
            Tap("QuitBtn");
        }
        Assert.Equal("Level1", Scene());
        StaticConstVariable.gameData.power = 2;
        Tap("RestartBtn");
        Assert.Equal(1, StaticConstVariable.gameData.power);
        Assert.False(Shown(WindowType.VictoryWindow));
        Assert.True(Shown(WindowType.GameWindow));

        StaticConstVariable.baseLevelMgr.GameResultAction(GameResult.Victory0);
        Run(1.7f);
        Tap("NextBtn");
        Assert.Equal("Level2", Scene());
        Assert.Equal(0, StaticConstVariable.gameData.power);
        Assert.Contains("TittleText \"第2关  Level2\"", Screen());

        StaticConstVariable.baseLevelMgr.GameResultAction(GameResult.Victory0);
        Run(1.7f);
        Tap("QuitBtn");
        Assert.Equal("Home", Scene());
        Assert.Contains("HomeWindow(Clone)", Screen());
        Assert.DoesNotContain("GameWindow", Screen());
        Assert.DoesNotContain("VictoryWindow", Screen());
    }

    [Fact]
    public void DefeatRestartsForFreeOrUnlocksTheNextLevelByVideoOrGoesBackToThePicker()
    {
        Play();
        StaticConstVariable.baseLevelMgr.GameResultAction(GameResult.GameDefeat0);
        Run(0.7f);
        Assert.Contains("InfoText \"defeat 0\"", Screen());
        Assert.Contains("NextBtn [button]\n          NextAdIcon\n", Screen());
        Assert.Single(Umeng.Analytics.Events, e => e.EventId == "Game_Result");
        Tap("RestartBtn");
        Assert.Equal(29, StaticConstVariable.gameData.power);
        Assert.False(Shown(WindowType.DefeatWindow));
        Assert.True(Shown(WindowType.GameWindow));
        Assert.Equal(1, StaticConstVariable.gameData.springUnlockLevel);

        StaticConstVariable.baseLevelMgr.GameResultAction(GameResult.GameDefeat0);
        Tap("NextBtn");
        Assert.Equal("Level2", Scene());
        Assert.Equal(2, StaticConstVariable.gameData.springUnlockLevel);
        Assert.Equal(28, StaticConstVariable.gameData.power);
        Assert.False(Shown(WindowType.DefeatWindow));

        StaticConstVariable.baseLevelMgr.GameResultAction(GameResult.GameDefeat0);
        Tap("QuitBtn");
        Assert.Equal("Home", Scene());
        Assert.Contains("SelectLevelWindow(Clone)", Screen());
        Assert.DoesNotContain("GameWindow", Screen());
    }

    [Fact]
    public void HintOpensAfterAVideoAndStaysUnlockedUntilThePickerOpens()
    {
        Play();
        Tap("TipsBtn");
        Assert.Contains("GameTipsWindow(Clone)\n      BG\n        ContentText \"看看桌子下面\"\n", Screen());
        Assert.DoesNotContain("TipsAdIcon", Screen());
        Run(0.5f);
        Assert.Equal(0, Time.timeScale);
        Tap("QuitBtn");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown(WindowType.GameTipsWindow));

        Tap("ResetBtn");
        Assert.DoesNotContain("TipsAdIcon", Screen());
        Tap("TipsBtn");
        Assert.True(Shown(WindowType.GameTipsWindow));
        Run(0.22f);
        Tap("QuitBtn");
        Run(0.5f);
        Assert.Equal(1, Time.timeScale);
        Tap("PuaseBtn");
        Tap("SelectLevelBtn");
        Tap("Level1");
        Assert.Contains("TipsBtn [button]\n        TipsAdIcon\n", Screen());
    }

    [Fact]
    public void ScreenArrowsPanTheCameraBetweenTheLevelsTwoScreens()
    {
        Play("Level2", () =>
        {
            LevelScene.Add<Level2.Mgr>(new GameObject("Mgr"));
            LevelScene.Animations();
        });
        Assert.Contains("LeftRightWindow(Clone)\n      RightBrn [button]\n  Tips", Screen());
        Tap("RightBrn");
        Run(1f);
        Assert.Equal(5, Camera.main.transform.position.x, 3);
        Assert.Contains("LeftRightWindow(Clone)\n      LeftBtn [button]\n  Tips", Screen());
        Tap("LeftBtn");
        Run(1f);
        Assert.Equal(-5, Camera.main.transform.position.x, 3);
        Assert.Contains("LeftRightWindow(Clone)\n      RightBrn [button]\n  Tips", Screen());
    }

    /// <summary>The real-name notice that stays over every screen while the player is not certified; the menu screens are compared without it.</summary>
    static string RealName()
    {
        return "    RealNameCertificatoinIndexWindow(Clone)\n      BG\n        CertificationBtn [button]\n";
    }
}
