/*
 * Implements the in-level pause popup. Enabling it plays an open animation, freezes time
 * afterwards, and configures the Next button from scene and level state. Disabling it always
 * restores normal time. Its buttons return home, go to level selection, resume, or advance to the
 * next level. Advancing first checks stamina through PowerCtrl and may require a rewarded video,
 * depending on a flag captured in OnEnable.
 */
using Helper;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
/// <summary>
/// 暂停游戏的窗口
/// </summary>
public class PauseWindow : BaseWindow
{
    /// <summary>
    /// Captured from sceneMgr on each enable. It decides whether Next has to go through a rewarded
    /// video.
    /// </summary>
    private bool nextBtnIsAd;
    public PauseWindow()
    {
        selfType = WindowType.PauseWindow;
        scenesType = ScenesType.Tips;
        resident = false;
        resName = "PauseWindow/PauseWindow";
    }

    /// <param name="deltaTime">更新的时间间隔</param>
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
        // Restores normal time whenever the window is disabled, because OnEnable freezes it.
        Time.timeScale = 1f;

    }

    protected override void OnEnable()
    {
        base.OnEnable();
        MonoSingleton<ModuleManager>.Instance.animationManager.OpenWindowAnimation(TransformHelper.FindChildByName(transform, "BG"), () =>
        {
            // Time is frozen only after the open animation finishes, since freezing earlier would
            // stop the animation; not once the window has been closed again.
            if (IsVisible())
            {
                Time.timeScale = 0f;
            }
        }, true);
        // Shows the ad icon on Next only when advancing requires watching a video.
        nextBtnIsAd = MonoSingleton<ModuleManager>.Instance.sceneMgr.isWatchTvToUnlockNextLevel;
        TransformHelper.FindChildByName(transform, "NextAdIcon").gameObject.SetActive(nextBtnIsAd);
        // Next is hidden when the current level item is the last level, since there is no level to
        // advance to.
        if (MonoSingleton<ModuleManager>.Instance.selectLevelMgr.GetLevelItem().isLastLevel)
        {
            TransformHelper.FindChildByName(transform, "NextBtn").gameObject.SetActive(false);
        }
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
            var btn = buttonList[i];
            switch (btn.name)
            {
                case "HomeBtn":
                    {
                        btn.onClick.AddListener(() =>
                        {
                            // Home goes to the home scene and reopens HomeWindow. SelectLevel
                            // instead passes true to GoToHome and opens no window itself.
                            MonoSingleton<ModuleManager>.Instance.sceneMgr.GoToHome(false);
                            CloseMyself(AnimationDirection.ScaleToSmall, 0.2f);
                            MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.HomeWindow, AnimationDirection.None, 0.2f);
                        });
                        break;
                    }
                case "SelectLevelBtn":
                    {
                        btn.onClick.AddListener(() =>
                        {
                            MonoSingleton<ModuleManager>.Instance.sceneMgr.GoToHome(true);
                            CloseMyself(AnimationDirection.ScaleToSmall, 0.2f);

                        });
                        break;
                    }
                case "NextBtn":
                    {
                        btn.onClick.AddListener(() =>
                        {
                            // Without stamina, the purchase popup opens and this window stays
                            // open, so the frozen time scale is left as it is.
                            if (!SingletonMono<PowerCtrl>.Instance.IsPowerEnough)
                            {
                                MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.PurcahsePowerWindow, AnimationDirection.None, 0.2f);
                                return;
                            }

                            if (nextBtnIsAd)
                            {
                                // ShowVideo receives two callbacks. The first clears the timer
                                // event, closes the equipment window and loads the next level. The
                                // second increments and saves the rewarded-video count and uploads
                                // an analytics event.
                                MonoSingleton<AdvManager>.Instance.ShowVideo(() =>
                            {
                                MonoSingleton<ModuleManager>.Instance.timeManager.RemoveEvent();
                                MonoSingleton<ModuleManager>.Instance.windowManager.CloseWindow(WindowType.EquitmentWindow, AnimationDirection.None, 0.2f);
                                MonoSingleton<ModuleManager>.Instance.sceneMgr.NextLevel();
                            }, () =>
                            {
                                StaticConstVariable.interstitialReward.wathchRewardVideo++;
                                MonoSingleton<ModuleManager>.Instance.intersitialRewardMgr.Write();
                                string UploadStr = "解锁";

                                System.Collections.Generic.Dictionary<string, string> dict = new System.Collections.Generic.Dictionary<string, string>();
                                dict.Add("Times", StaticConstVariable.interstitialReward.wathchRewardVideo.ToString());
                                LevelItem item = MonoSingleton<ModuleManager>.Instance.selectLevelMgr.GetLevelItem();
                                // The label is the fixed prefix, a dash, the tag, "-L" and
                                // currentLevel + 1. Example: tag B at currentLevel 4 ends in
                                // -B-L5.
                                UploadStr = "解锁" + "-" + item.tag + "-L" + (item.currentLevel + 1);

                                dict.Add("scene", UploadStr);
                                dict.Add("Mode", item.tag);
                                MonoSingleton<ModuleManager>.Instance.uploadEventManager.UploadEvent("Show_Rewarded_Video_Scene", dict);
                            });
                            }
                            else
                            {
                                MonoSingleton<ModuleManager>.Instance.sceneMgr.NextLevel();
                            }
                            // The window closes right after the level change or the video request,
                            // without waiting for the video callbacks.
                            CloseMyself(AnimationDirection.None, 0.2f);
                        });
                        break;
                    }
                case "QuitBtn":
                    {
                        btn.onClick.AddListener(() =>
                        {
                            // Time is restored here before the close, as well as in OnDisable.
                            Time.timeScale = 1f;
                            CloseMyself(AnimationDirection.ScaleToSmall, 0.2f);
                        });
                        break;
                    }

            }
        }
    }


}
