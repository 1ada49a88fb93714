/*
 * The level-failed screen. On enable it records a finished level with the ad manager and opens
 * with an animation that requests a full-screen video when it ends. It also decides from the scene
 * manager whether "Next" needs a rewarded video, and plays the fail sound. RegisterUIEvent wires
 * three buttons. Quit returns home, Restart reloads the level, and Next checks power and then
 * either advances directly or goes through a rewarded video. RegisterUIEvent also hides Next on
 * the last level and uploads a "Game_Result" event. nextBtnAd is written in OnEnable and read only
 * when Next is clicked.
 */
using System.Collections.Generic;
using Helper;
using UnityEngine;
using UnityEngine.UI;

public class DefeatWindow : BaseWindow
{
    /// <summary>
    /// Refreshed from the scene manager on every enable; the NextBtn handler reads it at click
    /// time, so the value from the latest opening applies.
    /// </summary>
    private bool nextBtnAd;
    public DefeatWindow()
    {
        selfType = WindowType.DefeatWindow;
        scenesType = ScenesType.None;
        resident = false;
        resName = "DefeatWindow/DefeatWindow";
    }

    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
    }

    protected override void Awake()
    {
        base.Awake();

    }

    protected override void OnAddListener()
    {
        base.OnAddListener();

    }

    protected override void OnDisable()
    {
        base.OnDisable();

    }

    protected override void OnEnable()
    {
        base.OnEnable();
        AdvManager.Instance.AddFinishLevelTimes();
        // The full-screen video is requested from the animation's completion callback, so it comes
        // only after the window has finished opening.
        ModuleManager.Instance.animationManager.OpenWindowAnimation(TransformHelper.FindChildByName(transform, "BG"),
            () => { AdvManager.Instance.ShowGameOverFullVideo(); }, true);

        nextBtnAd = ModuleManager.Instance.sceneMgr.isWatchTvToUnlockNextLevel;
        // The ad icon on the Next button mirrors nextBtnAd, so the player sees whether advancing
        // will cost a video.
        TransformHelper.FindChildByName(transform, "NextAdIcon").gameObject.SetActive(nextBtnAd);
        ModuleManager.Instance.audioManger.Play_fail();
    }

    protected override void OnRemoveListener()
    {
        base.OnRemoveListener();

    }

    protected override void RegisterUIEvent()
    {
        base.RegisterUIEvent();
        for (int i = 0; i < buttonList.Length; i++)
        {
            var item = buttonList[i];
            switch (item.name)
            {
                //退出
                case "QuitBtn":
                    {
                        item.onClick.AddListener(
                            () =>
                            {
                                // The game window is closed along with this one before going home,
                                // so no in-level HUD is left over.
                                CloseMyself(AnimationDirection.ScaleToSmall, 0.2f);
                                ModuleManager.Instance.windowManager.CloseWindow(WindowType.GameWindow, AnimationDirection.None, 0.2f);
                                ModuleManager.Instance.sceneMgr.GoToHome(true);
                            }
                        );
                    }
                    break;
                //重置
                case "RestartBtn":
                    {
                        item.onClick.AddListener(
                            () =>
                            {
                                CloseMyself(AnimationDirection.None, 0.2f);
                                ModuleManager.Instance.windowManager.CloseWindow(WindowType.GameWindow, AnimationDirection.None, 0.2f);
                                // Restart closes both windows first, then reloads the current
                                // level with LoadLevel(true).
                                ModuleManager.Instance.sceneMgr.LoadLevel(true);

                            }
                        );
                    }
                    break;
                //下一关
                case "NextBtn":
                    {
                        item.onClick.AddListener(
                            () =>
                            {
                                // Power is checked before the video branch, so a player short of
                                // power is sent to the purchase window without being shown a
                                // video.
                                if (!PowerCtrl.Instance.IsPowerEnough)
                                {
                                    ModuleManager.Instance.windowManager.OpenWindow(WindowType.PurcahsePowerWindow);
                                    return;
                                }
                                if (nextBtnAd)
                                {
                                    AdvManager.Instance.ShowVideo(
                                        //播放成功
                                        () =>
                                        {
                                            // On a successful video, timer events are removed and
                                            // the equipment and game windows are closed before
                                            // NextLevel runs.
                                            ModuleManager.Instance.timeManager.RemoveEvent();
                                            ModuleManager.Instance.windowManager.CloseWindow(WindowType.EquitmentWindow, AnimationDirection.None, 0.2f);
                                            ModuleManager.Instance.windowManager.CloseWindow(WindowType.GameWindow, AnimationDirection.None, 0.2f);
                                            CloseMyself(AnimationDirection.None, 0.2f);
                                            ModuleManager.Instance.sceneMgr.NextLevel();
                                        },
                                        //失败
                                        () =>
                                        {
                                            // On a failed video, the daily rewarded-video count is
                                            // raised and saved with Write before the analytics
                                            // event is built, so the uploaded "Times" includes
                                            // this failure.
                                            StaticConstVariable.interstitialReward.wathchRewardVideo++;
                                            ModuleManager.Instance.intersitialRewardMgr.Write();

                                            string scene = "解锁";
                                            Dictionary<string, string> eventValues = new Dictionary<string, string>();
                                            eventValues.Add("Times", StaticConstVariable.interstitialReward.wathchRewardVideo.ToString());



                                            LevelItem currentLevelItem = ModuleManager.Instance.selectLevelMgr.GetLevelItem();
                                            // Overwrites the placeholder from above; the level
                                            // number is currentLevel + 1, so a failure on level 4
                                            // is reported as "-L5", the level being unlocked.
                                            scene = "解锁-" + currentLevelItem.tag + "-L" + (currentLevelItem.currentLevel + 1);


                                            eventValues.Add("scene", scene);
                                            eventValues.Add("Mode", currentLevelItem.tag);

                                            ModuleManager.Instance.uploadEventManager.UploadEvent("Show_Rewarded_Video_Scene", eventValues);
                                        }
                                        );
                                    return;
                                }
                                if (!PowerCtrl.Instance.IsPowerEnough)
                                {
                                    ModuleManager.Instance.windowManager.OpenWindow(WindowType.PurcahsePowerWindow);
                                    return;
                                }
                                // Reached only when no video is required and power is enough.
                                ModuleManager.Instance.sceneMgr.NextLevel();
                            }
                        );
                    }
                    break;


            }
        }
        // Runs once the buttons are wired, as part of RegisterUIEvent rather than OnEnable.
        var levelItem = ModuleManager.Instance.selectLevelMgr.GetLevelItem();
        if (levelItem.isLastLevel)
        {
            TransformHelper.FindChildByName(transform, "NextBtn").gameObject.SetActive(false);
        }
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("Mode", levelItem.tag);
        dic.Add("Level", levelItem.currentLevel.ToString());
        dic.Add("Title", StaticConstVariable.baseLevelMgr.LevelName);
        dic.Add("Result", "失败");
        // Reports Mode, Level (the current level, not +1), the level name and the fixed result
        // "失败".
        ModuleManager.Instance.uploadEventManager.UploadEvent("Game_Result", dic);
    }


    public void Init(Sprite sprite, string infoText)
    {
        // Both children are looked up by name; Init fills in the text and image shown on the
        // defeat screen.
        TransformHelper.FindChildByName(transform, "InfoText").GetComponent<Text>().text = infoText;
        TransformHelper.FindChildByName(transform, "InfoSprite").GetComponent<Image>().sprite = sprite;
    }
}
