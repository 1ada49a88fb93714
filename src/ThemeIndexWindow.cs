/*
 * A resident theme hub that chooses which mini-game type the level selector shows. The constructor
 * fixes the window type, prefab path and resident flag. RegisterUIEvent walks buttonList and
 * attaches a listener according to each button's name. Every theme button writes its GameType into
 * StaticConstVariable.gameType and then opens ThemeSelectLevelWindow, so the shared value is
 * already set when that window builds its level list. BackBtn returns to home instead. OnEnable
 * clears the scene manager's tip flag, and OnDisable sets Time.timeScale back to 1, as the
 * break-through window does.
 */
using UnityEngine;
using UnityEngine.UI;

public class ThemeIndexWindow : BaseWindow
{
    public ThemeIndexWindow()
    {
        this.selfType = WindowType.ThemeIndexWindow;
        this.scenesType = ScenesType.None;
        this.resident = true;
        this.resName = "ThemeIndexWindow/ThemeIndexWindow";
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
        // Time scale is reset on every hide, so a pause or slow-down made while the hub was up
        // does not leak into the next screen.
        Time.timeScale = 1;
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // The tip flag is cleared on every enable, not only on the first open, because the
        // resident window is shown again rather than rebuilt.
        ModuleManager.Instance.sceneMgr.isHasShowTips = false;

    }

    protected override void OnRemoveListener()
    {
        base.OnRemoveListener();
    }

    protected override void RegisterUIEvent()
    {
        base.RegisterUIEvent();

        // Listeners stack with AddListener, so running RegisterUIEvent a second time on the same
        // instance would make each click fire its action twice.
        for (int i = 0; i < buttonList.Length; ++i)
        {
            var button = buttonList[i];
            // Some button names differ from their game types: "Line" sets DrawLine and "Box" sets
            // SafeBox. A name that matches no case, including a renamed prefab object, gets no
            // listener.
            switch (button.name)
            {
                case "Line":
                    button.onClick.AddListener(() =>
                    {
                        StaticConstVariable.gameType = GameType.DrawLine;
                        ModuleManager.Instance.windowManager.OpenWindow(WindowType.ThemeSelectLevelWindow);
                    }); break;
                case "HuaRoad":
                    button.onClick.AddListener(() =>
                    {
                        StaticConstVariable.gameType = GameType.HuaRoad;
                        ModuleManager.Instance.windowManager.OpenWindow(WindowType.ThemeSelectLevelWindow);
                    });
                    break;
                case "FishPuzzle":
                    button.onClick.AddListener(() =>
                    {
                        StaticConstVariable.gameType = GameType.FishPuzzle;
                        ModuleManager.Instance.windowManager.OpenWindow(WindowType.ThemeSelectLevelWindow);
                    });
                    break;
                case "BackBtn":
                    button.onClick.AddListener(() =>
                    {
                        // The steps run in this order: the scene goes home, the hub closes sliding
                        // left to right, and then HomeWindow opens.
                        ModuleManager.Instance.sceneMgr.GoToHome(false);
                        CloseMyself(AnimationDirection.LeftToRight);
                        ModuleManager.Instance.windowManager.OpenWindow(WindowType.HomeWindow);
                    });
                    break;
                case "BrainMaster":
                    button.onClick.AddListener(() =>
                    {
                        StaticConstVariable.gameType = GameType.BrainMaster;
                        ModuleManager.Instance.windowManager.OpenWindow(WindowType.ThemeSelectLevelWindow);
                    });
                    break;
                case "GridColor":
                    button.onClick.AddListener(() =>
                    {
                        StaticConstVariable.gameType = GameType.GridColor;
                        ModuleManager.Instance.windowManager.OpenWindow(WindowType.ThemeSelectLevelWindow);
                    });
                    break;
                case "Box":
                    button.onClick.AddListener(() =>
                    {
                        StaticConstVariable.gameType = GameType.SafeBox;
                        ModuleManager.Instance.windowManager.OpenWindow(WindowType.ThemeSelectLevelWindow);
                    });
                    break;
                case "PourWater":
                    button.onClick.AddListener(() =>
                    {
                        StaticConstVariable.gameType = GameType.PourWater;
                        ModuleManager.Instance.windowManager.OpenWindow(WindowType.ThemeSelectLevelWindow);
                    });
                    break;
                default:
                    break;
            }
        }
    }

}
