/*
 * The level-complete window. On enable it records a finished level with AdvManager.
 * RegisterUIEvent binds the quit, restart and next buttons, hides Next on the last level, and
 * uploads a Game_Result event. Init takes a picture and a text: it plays a sound, hides BG, and
 * flashes the Splash image to white and back to clear. After the flash it fills in the result,
 * shows BG with an open animation whose callback plays a game-over video, and sets the next-level
 * ad icon. Restart and Next both check energy before closing anything.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Helper;

public class VictoryWindow : BaseWindow
{
    public VictoryWindow()
    {
        this.selfType = WindowType.VictoryWindow;
        this.scenesType = ScenesType.None;
        this.resident = false;
        this.resName = "VictoryWindow/VictoryWindow";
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
        //增加完成关卡次数
        MonoSingleton<AdvManager>.Instance.AddFinishLevelTimes();
    }

    protected override void OnRemoveListener()
    {
        base.OnRemoveListener();
    }

    protected override void RegisterUIEvent()
    {
        base.RegisterUIEvent();

        for (int i = 0; i < buttonList.Length; ++i)
        {
            Button button = buttonList[i];
            switch (button.name)
            {
                case "QuitBtn":
                    button.onClick.AddListener(() =>
                    {
                        CloseMyself(AnimationDirection.ScaleToSmall);
                        // Quit closes both this window and GameWindow before the scene goes home.
                        ModuleManager.Instance.windowManager.CloseWindow(WindowType.GameWindow, AnimationDirection.None);
                        ModuleManager.Instance.sceneMgr.GoToHome();
                    });
                    break;
                case "RestartBtn":
                    button.onClick.AddListener(() =>
                    {
                        // A restart from here costs energy: checked before anything closes, as Next does.
                        if (!PowerCtrl.Instance.IsPowerEnough)
                        {
                            ModuleManager.Instance.windowManager.OpenWindow(WindowType.PurcahsePowerWindow);
                            return;
                        }
                        // Restart reloads through LoadLevel with its default argument, after both
                        // windows have closed.
                        CloseMyself(AnimationDirection.ScaleToSmall);
                        ModuleManager.Instance.windowManager.CloseWindow(WindowType.GameWindow, AnimationDirection.None);
                        ModuleManager.Instance.sceneMgr.LoadLevel();
                    });
                    break;
                case "NextBtn":
                    button.onClick.AddListener(() =>
                    {
                        if (!PowerCtrl.Instance.IsPowerEnough)
                        {
                            ModuleManager.Instance.windowManager.OpenWindow(WindowType.PurcahsePowerWindow);
                            return;
                        }
                        ModuleManager.Instance.timeManager.RemoveEvent();

                        // EquitmentWindow and GameWindow close with no animation, then this window
                        // shrinks, and only after that does NextLevel run.
                        ModuleManager.Instance.windowManager.CloseWindow(WindowType.EquitmentWindow, AnimationDirection.None);
                        ModuleManager.Instance.windowManager.CloseWindow(WindowType.GameWindow, AnimationDirection.None);
                        this.CloseMyself(AnimationDirection.ScaleToSmall);
                        ModuleManager.Instance.sceneMgr.NextLevel();
                    });
                    break;
                default:
                    break;
            }
        }
        //判断你是否在最后一关了
        var levelItem = ModuleManager.Instance.selectLevelMgr.GetLevelItem();
        // On the last level there is no next one, so NextBtn is hidden; Quit and Restart stay
        // available.
        if (levelItem.isLastLevel)
        {
            transform.FindChildByName("NextBtn").gameObject.SetActive(false);
        }

        // Mode is the theme tag, Level is the current level number, Title is the level name from
        // baseLevelMgr, and Result is a fixed win label. The event is sent each time
        // RegisterUIEvent runs.
        Dictionary<string, string> dictionaryResult = new Dictionary<string, string>();
        dictionaryResult.Add("Mode", levelItem.tag);
        dictionaryResult.Add("Level", levelItem.currentLevel.ToString());
        dictionaryResult.Add("Title", StaticConstVariable.baseLevelMgr.LevelName);
        dictionaryResult.Add("Result", "胜利");
        ModuleManager.Instance.uploadEventManager.UploadEvent("Game_Result", dictionaryResult);
    }

    public void Init(Sprite sprite, string infoText)
    {
        ModuleManager.Instance.audioManger.Play_jietu();
        // BG stays hidden until the flash ends, so the result panel appears only after the splash.
        transform.FindChildByName("BG").gameObject.SetActive(false);

        var splashTran = transform.FindChildByName("Splash");
        // Two 0.5-second tweens are chained, first to opaque white and then to transparent white,
        // so the panel fills about 1 second after Init.
        DOTweenModuleUI.DOColor(splashTran.GetComponent<Image>(), Color.white, 0.5f).onComplete = () =>
        {
            DOTweenModuleUI.DOColor(splashTran.GetComponent<Image>(), new Color(1, 1, 1, 0), 0.5f).onComplete = () =>
            {
                transform.FindChildByName("Splash").gameObject.SetActive(false);
                transform.FindChildByName("InfoText").GetComponent<Text>().text = infoText;
                transform.FindChildByName("InfoSprite").GetComponent<Image>().sprite = sprite;
                // In the scene named Level9, the RawImage is shown in place of the sprite picture.
                if (SceneManager.GetActiveScene().name == "Level9")
                {
                    transform.FindChildByName("RawImage").gameObject.SetActive(true);
                    transform.FindChildByName("InfoSprite").gameObject.SetActive(false);
                }
                transform.FindChildByName("BG").gameObject.SetActive(true);
                ModuleManager.Instance.animationManager.OpenWindowAnimation(this.transform.FindChildByName("BG"), () =>
                {
                    //游戏结束触发视频广告
                    MonoSingleton<AdvManager>.Instance.ShowGameOverFullVideo();
                });
                // The ad icon is visible only while the scene manager's isWatchTvToUnlockNextLevel
                // flag is true.
                this.transform.FindChildByName("NextAdIcon").gameObject.SetActive(ModuleManager.Instance.sceneMgr.isWatchTvToUnlockNextLevel);
                ModuleManager.Instance.audioManger.Play_victory();

            };
        };


    }
}
