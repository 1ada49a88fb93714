using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class FrameworkTests : GameTest
{
    [Fact]
    public void GameDataAndSettingsSaveAndReadBack()
    {
        ModuleManager.Instance.Init();
        Assert.Equal(30, StaticConstVariable.gameData.power);
        Assert.Equal(1, StaticConstVariable.gameData.springUnlockLevel);
        bool music = StaticConstVariable.settings.isBG;
        StaticConstVariable.gameData.power = 7;
        ModuleManager.Instance.gameDataMgr.Write();
        StaticConstVariable.settings.isBG = !music;
        ModuleManager.Instance.settingsManager.Write();

        Restart();
        StaticConstVariable.gameData = null;
        ModuleManager.Instance.Init();
        Assert.Equal(7, StaticConstVariable.gameData.power);
        Assert.Equal(!music, StaticConstVariable.settings.isBG);

        File.WriteAllText(Path.Combine(Application.persistentDataPath, "gameData.json"), "{not json");
        Restart();
        ModuleManager.Instance.Init();
        Assert.Equal(30, StaticConstVariable.gameData.power);
    }

    [Fact]
    public void SelectLevelProgressRules()
    {
        ModuleManager.Instance.Init();
        SelectLevelMgr levels = ModuleManager.Instance.selectLevelMgr;
        StaticConstVariable.gameType = GameType.SafeBox;
        Assert.Equal(2, levels.GetLevelCount());

        levels.SetCurrentLevel(1);
        Assert.Equal("Level5001", levels.GetLevelItem().levelName);
        Assert.False(levels.GetLevelItem().isLastLevel);
        levels.UnLockNextLevel();
        Assert.Equal(2, StaticConstVariable.gameData.safeBoxUnlockLevel);
        levels.UnLockNextLevel();
        Assert.Equal(2, StaticConstVariable.gameData.safeBoxUnlockLevel);

        levels.NextLevel();
        Assert.Equal("Level5002", levels.GetLevelItem().levelName);
        Assert.True(levels.GetLevelItem().isLastLevel);

        levels.SetCurrentLevel(1, true);
        Assert.Equal(1, StaticConstVariable.gameData.safeBoxUnlockLevel);
        Assert.Equal("", levels.GetLevelName("3"));

        levels.SaveFinishLevel("Level5001");
        Restart();
        ModuleManager.Instance.Init();
        Assert.True(ModuleManager.Instance.selectLevelMgr.isFinishByLevelName("Level5001"));
        Assert.False(ModuleManager.Instance.selectLevelMgr.isFinishByLevelName("Level5002"));
    }

    [Fact]
    public void TDProgressIsFullOnlyAtItsTotal()
    {
        TDProgress bar = new GameObject("bar").AddComponent<TDProgress>();
        bar.bar = new GameObject("fill").transform;
        bar.addProgress(1);
        Assert.False(bar.isFull());
        bar.addProgress(8);
        Assert.True(bar.isFull());
        Assert.Equal(8.5f, bar.bar.localScale.x);
    }

    [Fact]
    public void TimeManagerRunsDelayedTasksInTheLoopAndRemovesThem()
    {
        TimeManager time = ModuleManager.Instance.timeManager;
        List<string> log = new List<string>();
        time.AddSchedule(() => log.Add("a"), 100);
        int removed = time.AddSchedule(new TimeManager.TaskEvent(() => log.Add("b")), 200);
        time.AddSchedule(new TimeManager.TaskEvent(() =>
        {
            log.Add("c");
            time.AddSchedule(() => log.Add("d"), 100);
        }, 300));

        Run(0.05f);
        Assert.Empty(log);
        time.Remove(removed);
        Run(0.3f);
        Assert.Equal(new[] { "a", "c" }, log);
        Run(0.2f);
        Assert.Equal(new[] { "a", "c", "d" }, log);

        time.AddSchedule(() => log.Add("e"), 100);
        time.RemoveEvent();
        Run(0.5f);
        Assert.Equal(3, log.Count);
    }

    [Fact]
    public void UpToDownDropsANodeFromAboveOntoItsParentsCentre()
    {
        Transform parent = new GameObject("Parent").transform;
        parent.position = new Vector3(0, 500, 0);
        Transform node = new GameObject("Node").transform;
        node.SetParent(parent, false);
        ModuleManager.Instance.animationManager.UpToDown(node);
        Assert.Equal(1000, node.localPosition.y);
        Run(0.5f);
        Assert.Equal(0, node.localPosition.y, 3);
    }

    [Fact]
    public void WindowsOpenOnceResidentOnesKeepTheirViewOthersAreRebuilt()
    {
        BootScene.Services();
        WindowManager windows = ModuleManager.Instance.windowManager;
        Assert.All(System.Enum.GetValues<WindowType>(), t => Assert.NotNull(windows.GetWindow(t)));
        BaseWindow settings = windows.OpenWindow(WindowType.SettingsWindow);
        Transform view = LevelScene.Find("SettingsWindow(Clone)").transform;
        Assert.Same(settings, windows.OpenWindow(WindowType.SettingsWindow));
        Run(0.7f);
        StaticConstVariable.settings.isSound = false;
        LevelScene.TapUI("QuitBtn");
        Assert.False(settings.IsVisible());
        Assert.False(view.gameObject.activeSelf);
        windows.CloseWindow(WindowType.SettingsWindow);
        Assert.False(settings.IsVisible());
        Assert.Same(settings, windows.OpenWindow(WindowType.SettingsWindow));
        Assert.Same(view, LevelScene.Find("SettingsWindow(Clone)").transform);
        Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.name == "SettingsWindow(Clone)");

        BaseWindow notice = windows.OpenWindow(WindowType.OldsTipsWindow);
        GameObject noticeView = LevelScene.Find("OldsTipsWindow(Clone)");
        windows.CloseWindow(WindowType.OldsTipsWindow);
        Run(0.1f);
        Assert.False(noticeView);
        Assert.NotSame(notice, windows.OpenWindow(WindowType.OldsTipsWindow));
        Assert.True(LevelScene.Find("OldsTipsWindow(Clone)"));

        Restart();
        ModuleManager.Instance.Init();
        Assert.False(StaticConstVariable.settings.isSound);
    }
}
