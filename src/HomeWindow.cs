/*
 * Builds the resident home screen and routes each of its buttons to another window, while logging
 * most clicks as a Home_Click analytics event. RegisterUIEvent runs through the inherited
 * buttonList and picks a handler by each button's GameObject name. Handlers either open a window
 * over Home or close Home first and then open the next one. It also wires two toggles that write
 * background music and sound flags into the shared settings and save them through settingsManager.
 */
using Helper;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class HomeWindow : BaseWindow
{
    public HomeWindow()
    {
        selfType = WindowType.HomeWindow;
        scenesType = ScenesType.None;
        resident = true;
        resName = "HomeWindow/HomeWindow";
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
    }

    protected override void OnRemoveListener()
    {
        base.OnRemoveListener();
    }

    protected override void RegisterUIEvent()
    {
        base.RegisterUIEvent();
        // Each button is wired by its GameObject name. A name with no matching case gets no
        // listener, so renaming a button in the prefab leaves it without a handler.
        for (int i = 0; i < buttonList.Length; i++)
        {
            var btn = buttonList[i];
            switch (btn.name)
            {

                case ("BreakThroughPlotBtn"):
                    {
                        btn.onClick.AddListener(() =>
                        {
                            // Opens the story window sliding right to left over Home, then logs
                            // Home_Click with a fixed label as the Btn value.
                            MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.BreakThroughPlotWindow, AnimationDirection.RightToLeft, 0.2f);
                            Dictionary<string, string> dict = new Dictionary<string, string>();
                            dict.Add("Btn", "剧情闯关");
                            MonoSingleton<ModuleManager>.Instance.uploadEventManager.UploadEvent("Home_Click", dict);
                        });
                        break;
                    }

                case ("BrainMasterBtn"):
                    {
                        btn.onClick.AddListener(() =>
                        {
                            // The game type is set before the level selection window opens, so
                            // that window can read it. The Btn value logged is the tag of the
                            // level item returned by selectLevelMgr, read after the window is
                            // opened.
                            StaticConstVariable.gameType = GameType.BrainMaster;
                            CloseMyself(AnimationDirection.None, 0.2f);
                            MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.SelectLevelBrainMasterWindow, AnimationDirection.RightToLeft, 0.2f);
                            LevelItem item = MonoSingleton<ModuleManager>.Instance.selectLevelMgr.GetLevelItem();
                            Dictionary<string, string> dict = new Dictionary<string, string>();
                            dict.Add("Btn", item.tag);
                            MonoSingleton<ModuleManager>.Instance.uploadEventManager.UploadEvent("Home_Click", dict);
                        });
                        break;
                    }

                case ("OldsTipsBtn"):
                    {
                        btn.onClick.AddListener(() =>
                        {
                            // Only opens the tips window. No click event is uploaded for this
                            // button.
                            MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.OldsTipsWindow, AnimationDirection.None, 0.2f);
                        });
                        break;
                    }
                case ("ThemeBtn"):
                    {
                        btn.onClick.AddListener(() =>
                        {
                            // Closes Home first, asks AdvManager to load a video, then opens the
                            // theme index and logs the click with a fixed label.
                            CloseMyself(AnimationDirection.None, 0.2f);
                            MonoSingleton<AdvManager>.Instance.LoadVideo();
                            MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.ThemeIndexWindow, AnimationDirection.RightToLeft, 0.2f);
                            Dictionary<string, string> dict = new Dictionary<string, string>();
                            dict.Add("Btn", "往期玩法大合集");
                            MonoSingleton<ModuleManager>.Instance.uploadEventManager.UploadEvent("Home_Click", dict);
                        });
                        break;
                    }
                case ("PowerBtn"):
                    {
                        btn.onClick.AddListener(() =>
                        {
                            // Opens the stamina purchase popup over Home without closing Home.
                            MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.PurcahsePowerWindow, AnimationDirection.None, 0.2f);
                            Dictionary<string, string> dict = new Dictionary<string, string>();
                            dict.Add("Btn", "体力");
                            MonoSingleton<ModuleManager>.Instance.uploadEventManager.UploadEvent("Home_Click", dict);
                        });
                        break;
                    }
            }
        }
        // The two toggles are found by child name, not through buttonList. Each Init receives a
        // change callback and the saved flag as its starting state.
        var bg = TransformHelper.FindChildByName(transform, "BGMusicBtn").GetComponent<UIToggle>();

        bg.Init(new UnityAction<bool>((bool isOn) =>
        {
            // Stores the flag, persists all settings, then calls SetBgMusic so the change is
            // applied at once.
            StaticConstVariable.settings.isBG = isOn;
            MonoSingleton<ModuleManager>.Instance.settingsManager.Write();
            MonoSingleton<ModuleManager>.Instance.audioManger.SetBgMusic();
        }), StaticConstVariable.settings.isBG);
        var sound = TransformHelper.FindChildByName(transform, "SoundBtn").GetComponent<UIToggle>();

        sound.Init(new UnityAction<bool>((bool isOn) =>
        {
            // Sound only stores and persists the flag. Nothing here applies it right away.
            StaticConstVariable.settings.isSound = isOn;
            MonoSingleton<ModuleManager>.Instance.settingsManager.Write();
        }), StaticConstVariable.settings.isSound);

    }
}
