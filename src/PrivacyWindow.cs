/*
 * Shows the privacy consent popup and holds the rest of startup on the player's answer. On enable
 * it plays the open animation on the "BG" child and then freezes game time. Agreeing restores
 * time, stores the ReadPrivacy flag in PlayerPrefs, closes the window and schedules the
 * upload-event and advertising managers to initialize at staggered delays. Refusing closes the
 * window and quits. Two link buttons open the privacy and user-agreement addresses from settings.
 */
using UnityEngine;
using Helper;

public class PrivacyWindow : BaseWindow
{
    /// <summary>
    /// PlayerPrefs key that the agree button sets to the string "true".
    /// </summary>
    public const string ReadPrivacy = "ReadPrivacy";
    public PrivacyWindow()
    {
        selfType = WindowType.PrivacyWindow;
        scenesType = ScenesType.Tips;
        resident = false;
        resName = "PrivacyWindow/PrivacyWindow";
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
        ModuleManager.Instance.animationManager.OpenWindowAnimation(TransformHelper.FindChildByName(this.transform, "BG"), () => {
            // Pauses only after the open animation finishes, so a scaled-time animation still gets
            // to play; not once the player has already agreed and the window is closed.
            if (IsVisible())
            {
                Time.timeScale = 0f;
            }
        });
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
                case "RefuseBtn":
                    buttonList[i].onClick.AddListener(() =>
                    {
                        ModuleManager.Instance.windowManager.CloseWindow(WindowType.PrivacyWindow, AnimationDirection.None, 0.2f);
                        // Quit is ignored in the Unity editor, where only the close request above
                        // takes effect.
                        Application.Quit();
                    });
                    break;
                case "AgreeBtn":
                    buttonList[i].onClick.AddListener(() =>
                    {
                        // Undoes the zero time scale applied after the open animation; without it
                        // the game would stay frozen after the popup closes.
                        Time.timeScale = 1f;
                        PlayerPrefs.SetString(ReadPrivacy, "true");
                        CloseMyself(AnimationDirection.ScaleToSmall, 0.2f);

                        // The upload-event manager is scheduled with a delay of 500 and the
                        // advertising manager with 1000, and both are queued only after the
                        // agreement has been saved.
                        ModuleManager.Instance.timeManager.AddSchedule(new TimeManager.TaskEvent(() =>
                        {
                            ModuleManager.Instance.uploadEventManager.Init();
                        }), 500);

                        ModuleManager.Instance.timeManager.AddSchedule(new TimeManager.TaskEvent(() =>
                        {
                            ModuleManager.Instance.advManager.Init();
                        }), 1000);
                        

                    });
                    break;
                case "PrivacyBtn":
                    buttonList[i].onClick.AddListener(() =>
                    {
                        Application.OpenURL(StaticConstVariable.settings.privacy);
                    });
                    break;
                case "UserBtn":
                    buttonList[i].onClick.AddListener(() =>
                    {
                        Application.OpenURL(StaticConstVariable.settings.user);
                    });
                    break;


                default:
                    break;
            }
        }

        
    }
}
