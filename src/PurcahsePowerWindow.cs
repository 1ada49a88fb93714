/*
 * Implements the popup shown when stamina runs out. Enabling it plays the open animation on its BG
 * child. The refuse and quit buttons close it, and the ad button offers a rewarded video.
 * AdvManager receives two callbacks. The first fills power through PowerCtrl and closes the popup.
 * The second increments and saves the rewarded-video counter and uploads an event with a fixed
 * scene label and the current level item's tag as the mode.
 */
using Helper;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
/// <summary>
/// 体力不足时弹出的窗口
/// </summary>
public class PurcahsePowerWindow : BaseWindow
{
    public PurcahsePowerWindow()
    {
        selfType = WindowType.PurcahsePowerWindow;
        scenesType = ScenesType.Tips;
        resident = false;
        resName = "PurcahsePowerWindow/PurcahsePowerWindow";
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

    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // Passes no completion callback, unlike PauseWindow. This popup does not change the time
        // scale.
        MonoSingleton<ModuleManager>.Instance.animationManager.OpenWindowAnimation(TransformHelper.FindChildByName(transform, "BG"), null, true);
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
                // Refuse and Quit behave the same: both close the popup with a shrink animation.
                case "RefuseBtn":
                    {
                        btn.onClick.AddListener(() =>
                        {
                            CloseMyself(AnimationDirection.ScaleToSmall, 0.2f);
                        });

                        break;
                    }

                case "QuitBtn":
                    {
                        btn.onClick.AddListener(() =>
                        {
                            CloseMyself(AnimationDirection.ScaleToSmall, 0.2f);
                        });

                        break;
                    }
                case "AdBtn":
                    {
                        btn.onClick.AddListener(() =>
                        {
                            // Unlike Next in PauseWindow, nothing here closes the popup when the
                            // video is requested. Only the first callback closes it.
                            MonoSingleton<AdvManager>.Instance.ShowVideo(() =>
                              {
                                  SingletonMono<PowerCtrl>.Instance.FullPower();
                                  CloseMyself(AnimationDirection.ScaleToSmall, 0.2f);
                              }, () =>
                              {
                                  StaticConstVariable.interstitialReward.wathchRewardVideo++;
                                  MonoSingleton<ModuleManager>.Instance.intersitialRewardMgr.Write();
                                  string UploadStr = "体力不足";

                                  System.Collections.Generic.Dictionary<string, string> dict = new System.Collections.Generic.Dictionary<string, string>();
                                  dict.Add("Times", StaticConstVariable.interstitialReward.wathchRewardVideo.ToString());
                                  // The level item is read only for its tag, which becomes the
                                  // Mode value.
                                  LevelItem item = MonoSingleton<ModuleManager>.Instance.selectLevelMgr.GetLevelItem();
                                  dict.Add("scene", UploadStr);
                                  dict.Add("Mode", item.tag);
                                  MonoSingleton<ModuleManager>.Instance.uploadEventManager.UploadEvent("Show_Rewarded_Video_Scene", dict);
                              });
                        });

                        break;
                    }
            }
        }
    }


}
