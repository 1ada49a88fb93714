/*
 * Drives level flow. It advances and saves progress, loads the current level's scene behind a
 * loading window, and returns to the Home scene with the right window open. LoadLevel checks
 * PowerCtrl's energy, spends energy only when the start animation is not skipped, and starts
 * banner and full-screen ad loading. isWatchTvToUnlockNextLevel gives a yes or no from the current
 * LevelItem's last-level flag and its current and unlock levels.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneMgr : MonoSingleton<SceneMgr>
{

    public bool isHasShowTips = false;

    public void NextLevel()
    {
        // Cleared on each advance, so the next level starts with isHasShowTips false.
        MonoSingleton<ModuleManager>.Instance.sceneMgr.isHasShowTips = false;

        //解锁要放这里，防止动画bug

        MonoSingleton<ModuleManager>.Instance.selectLevelMgr.NextLevel();
        // Progress is written before loading, so the advanced level is saved even when LoadLevel
        // stops at the purchase window.
        MonoSingleton<ModuleManager>.Instance.gameDataMgr.Write();
        LoadLevel();
    }

    /// <summary>
    /// Passing skipBeginAnim true bypasses both the energy check and the energy cost.
    /// </summary>
    public void LoadLevel(bool skipBeginAnim = false)
    {
        MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.LoadingWindow);

        //音效
        MonoSingleton<ModuleManager>.Instance.audioManger.SetGameBgMusic();

        // With too little energy and no skip, only the purchase window opens: no scene loads and
        // no energy is spent, so the loading window closes again.
        if (!SingletonMono<PowerCtrl>.Instance.IsPowerEnough && !skipBeginAnim)
        {
            MonoSingleton<ModuleManager>.Instance.windowManager.CloseWindow(WindowType.LoadingWindow);
            MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.PurcahsePowerWindow);
        }
        else
        {

            // Stored where the energy check below reads it back.
            GameAnimationMgr.isSkip = skipBeginAnim;

            //异步加载场景
            AsyncOperation async = SceneManager.LoadSceneAsync(MonoSingleton<ModuleManager>.Instance.selectLevelMgr.GetLevelItem().levelName);

            // The loading window stays open until the asynchronous load reports completion.
            async.completed += (AsyncOperation operation) =>
            {
                MonoSingleton<ModuleManager>.Instance.windowManager.CloseWindow(WindowType.LoadingWindow);
            };


            if (!GameAnimationMgr.isSkip)
            {
                // Energy is spent as soon as the load starts, not when it finishes.
                SingletonMono<PowerCtrl>.Instance.DecreasePower();
            }

            MonoSingleton<AdvManager>.Instance.LoadBanner();
            MonoSingleton<AdvManager>.Instance.LoadFullVideo();
            MonoSingleton<AdvManager>.Instance.ShowFullVideo();


        }

    }

    public void GoToHome(bool isGotoSelectLevel = false)
    {
        MonoSingleton<ModuleManager>.Instance.audioManger.SetBgMusic();

        // Unity applies this load at the next frame, after the window calls below have already
        // run.
        SceneManager.LoadScene("Home");
     
        
        if (isGotoSelectLevel)
        {


            // Each game type opens its own selection window. Any type not listed opens no window,
            // though LoadVideo still runs.
            switch (StaticConstVariable.gameType)
            {
                case GameType.Spring:
                    MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.SelectLevelWindow);
                    break;
                case GameType.Normal:
                    MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.SelectLevelNormalWindow);
                    break;
                case GameType.BrainMaster:
                    MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.SelectLevelBrainMasterWindow);
                    break;
                case GameType.SafeBox:
                case GameType.DrawLine:
                case GameType.HuaRoad:
                case GameType.FishPuzzle:
                case GameType.GridColor:
                case GameType.PourWater:
                    MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.ThemeIndexWindow);
                    break;
             
            }

            MonoSingleton<AdvManager>.Instance.LoadVideo();
        }
        else
        {
            MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.HomeWindow);
        }

          
        MonoSingleton<AdvManager>.Instance.HideBanner();
    }



    public bool isWatchTvToUnlockNextLevel
    {
        get
        {
            LevelItem levelItem = MonoSingleton<ModuleManager>.Instance.selectLevelMgr.GetLevelItem();


            // Example: on level 5 with unlockLevel 5, neither check returns early, so the result
            // is true. With currentLevel 4 it is false.
            if (levelItem.isLastLevel)
            {
                return false;
            }

            if (levelItem.currentLevel < levelItem.unlockLevel)
            {
                return false;
            }

            return true;
        }
    }



   
    
}
