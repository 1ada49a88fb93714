/*
 * A resident menu window that offers two level modes and a way back home. The constructor sets the
 * window type, prefab path and resident flag that the window manager uses. RegisterUIEvent binds
 * the buttons in buttonList by their object name. Each mode button stores its mode in the shared
 * StaticConstVariable.gameType, asks AdvManager to load a video, and opens the matching
 * level-selection window sliding right to left. Enabling the window clears the scene manager's tip
 * flag, and disabling it sets Time.timeScale back to 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class BreakThroughPlotWindow : BaseWindow
{
    public BreakThroughPlotWindow()
    {
        this.selfType = WindowType.BreakThroughPlotWindow;
        this.scenesType = ScenesType.None;
        this.resident = true;
        this.resName = "ThemeIndexWindow/BreakThroughPlotWindow";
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
        // Time scale is forced back to 1 whenever the window hides, so any pause or slow-down set
        // while it was open does not carry into the next screen.
        Time.timeScale = 1;
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        ModuleManager.Instance.sceneMgr.isHasShowTips = false;

    }

    protected override void OnRemoveListener()
    {
        base.OnRemoveListener();
    }

    protected override void RegisterUIEvent()
    {
        base.RegisterUIEvent();

        // Buttons are matched by GameObject name, so a button whose name fits no case gets no
        // listener, and renaming one in the prefab silently unbinds it.
        for (int i = 0; i < buttonList.Length; ++i)
        {
            var button = buttonList[i];
            switch (button.name)
            {
                case "SpringBtn":
                    button.onClick.AddListener(() =>
                    {
                        // gameType is written before the selection window opens, so the value is
                        // already set when that window initialises.
                        StaticConstVariable.gameType = GameType.Spring;
                        MonoSingleton<AdvManager>.Instance.LoadVideo();
                        ModuleManager.Instance.windowManager.OpenWindow(WindowType.SelectLevelWindow, AnimationDirection.RightToLeft);
                    });
                    break;
                case "DailyBtn":
                    button.onClick.AddListener(() =>
                    {
                        StaticConstVariable.gameType = GameType.Normal;
                        MonoSingleton<AdvManager>.Instance.LoadVideo();
                        ModuleManager.Instance.windowManager.OpenWindow(WindowType.SelectLevelNormalWindow, AnimationDirection.RightToLeft);
                    });
                    break;
                case "BackBtn":
                    button.onClick.AddListener(() =>
                    {
                        // The steps run in this order: the scene goes home, this window closes
                        // sliding left to right, and then HomeWindow opens.
                        ModuleManager.Instance.sceneMgr.GoToHome(false);
                        CloseMyself(AnimationDirection.LeftToRight);
                        ModuleManager.Instance.windowManager.OpenWindow(WindowType.HomeWindow);
                    });
                    break;
                default:
                    break;
            }
        }

    }

}
