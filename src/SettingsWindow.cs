/*
 * Shows the resident settings popup. Enabling it plays the open animation on the "BG" child. The
 * quit button closes the window and then saves settings through the settings manager, and the
 * privacy button opens the privacy address from settings.
 */
using UnityEngine;
using Helper;

public class SettingsWindow : BaseWindow
{
    public SettingsWindow()
    {
        selfType = WindowType.SettingsWindow;
        scenesType = ScenesType.Tips;
        resident = true;
        resName = "SettingsWindow/SettingsWindow";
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
        // No completion callback is passed, so nothing runs after the animation; the privacy
        // popup, by contrast, pauses time at that point.
        ModuleManager.Instance.animationManager.OpenWindowAnimation(TransformHelper.FindChildByName(this.transform, "BG"), null);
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
            switch (buttonList[i].name)
            {
                case "QuitBtn":
                    buttonList[i].onClick.AddListener(() =>
                    {
                        // Settings are written on each press of this button, after the close
                        // request.
                        ModuleManager.Instance.windowManager.CloseWindow(this.selfType,AnimationDirection.None,0.2f);
                        ModuleManager.Instance.settingsManager.Write();
                    });
                    break;
                case "PrivacyBtn":
                    buttonList[i].onClick.AddListener(() =>
                    {
                        Application.OpenURL(StaticConstVariable.settings.privacy);
                    });
                    break;
                
                default:
                    break;
            }
        }
    }
}
