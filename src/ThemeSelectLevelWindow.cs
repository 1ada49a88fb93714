/*
 * Builds the level grid for the current theme and turns clicks on it into level launches.
 * RegisterUIEvent binds QuitBtn and then calls Init. Init reads the level item from
 * selectLevelMgr, clones the Level template once per level under Content, and gives each clone a
 * LevelType based on unlock progress. A click first checks energy through PowerCtrl. Unlocked,
 * finished and selected levels then load directly, while the first locked level loads only through
 * a rewarded-video call. A level launch closes this window and ThemeIndexWindow without animation.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Helper;

public class ThemeSelectLevelWindow : BaseWindow
{
    public ThemeSelectLevelWindow()
    {
        this.selfType = WindowType.ThemeSelectLevelWindow;
        this.scenesType = ScenesType.None;
        this.resident = false;
        this.resName = "ThemeIndexWindow/ThemeSelectLevelWindow";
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
        // The open animation plays on the BG child, not on the window root.
        ModuleManager.Instance.animationManager.OpenWindowAnimation(TransformHelper.FindChildByName(this.transform, "BG"));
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
                    });
                    break;
                default:
                    break;
            }
        }
        // Init runs after the button loop and inside RegisterUIEvent, so the grid is built once
        // for each registration.
        Init();
    }

    void Init()
    {
        var levelItem = ModuleManager.Instance.selectLevelMgr.GetLevelItem();
        // The title shows the level item's tag, and the same tag is later reported as the
        // analytics Mode.
        transform.FindChildByName("Tittle").GetComponent<Text>().text = levelItem.tag;
        GameObject content = this.transform.FindChildByName("Content").gameObject;
        // The Level template stays where it is; each clone is activated explicitly, so it shows
        // whatever the template's own active state is.
        GameObject item = this.transform.FindChildByName("Level").gameObject;
        int levelCount = ModuleManager.Instance.selectLevelMgr.GetLevelCount();
        for (int i = 0; i < levelCount; i++)
        {
            GameObject levelObj = GameObject.Instantiate(item);
            levelObj.gameObject.SetActive(true);
            // Passing false for worldPositionStays lets the clone take Content's layout instead of
            // keeping its world position.
            levelObj.transform.SetParent(content.transform, false);
            // levelIndex is 1-based: loop index 0 becomes level 1, and a level count of 0 creates
            // no items.
            int levelIndex = i + 1;//总数
            levelObj.transform.FindChildByName("TittleText").GetComponent<Text>().text = "" + (levelIndex).ToString();
            SelectLevelNormalItem SelectLevelNormalItem = levelObj.GetComponent<SelectLevelNormalItem>();

            // Worked example: with unlockLevel 5 and currentLevel 3, levels 1 to 5 become Unlock
            // or Finished, level 3 is then changed to Select, level 6 becomes WatchTv, and levels
            // 7 and above become Lock.
            if (levelIndex <= levelItem.unlockLevel)
            {
                string levelName = ModuleManager.Instance.selectLevelMgr.GetLevelName(levelIndex.ToString());
                if (ModuleManager.Instance.selectLevelMgr.isFinishByLevelName(levelName))
                {
                    SelectLevelNormalItem.UPdateLevelType(LevelType.Finished);
                }
                else
                {
                    SelectLevelNormalItem.UPdateLevelType(LevelType.Unlock);
                }
                // Select is applied last, so it replaces Finished or Unlock and the current level
                // shows as selected even after it has been completed.
                if (levelItem.currentLevel == levelIndex)
                {
                    SelectLevelNormalItem.UPdateLevelType(LevelType.Select);
                }
            }
            else if (levelIndex == levelItem.unlockLevel + 1)
            {
                // Only the single level right after unlockLevel can be unlocked through the video
                // path.
                SelectLevelNormalItem.UPdateLevelType(LevelType.WatchTv);
            }
            else if (levelIndex > levelItem.unlockLevel + 1)
            {
                SelectLevelNormalItem.UPdateLevelType(LevelType.Lock);
            }
            // The closure captures levelIndex, which is a new local on each pass, so every button
            // targets its own level. The state is read from the item when clicked, not from the
            // value assigned above.
            levelObj.GetComponent<Button>().onClick.AddListener(() =>
            {
                LevelType levelType = SelectLevelNormalItem.levelType;
                switch (levelType)
                {
                    case LevelType.Unlock:
                    case LevelType.Finished:
                    // These three states share one path: an energy check, then entering the level.
                    case LevelType.Select:
                        // Energy is checked before any state changes, so a failed check only opens
                        // the purchase window and leaves progress untouched.
                        if (!PowerCtrl.Instance.IsPowerEnough)
                        {
                            ModuleManager.Instance.windowManager.OpenWindow(WindowType.PurcahsePowerWindow);
                            return;
                        }
                        // The current level is set and saved before the scene load, so the level
                        // that loads and the saved progress agree.
                        ModuleManager.Instance.selectLevelMgr.SetCurrentLevel(levelIndex);
                        ModuleManager.Instance.gameDataMgr.Write();
                        //增加进入关卡次数
                        MonoSingleton<AdvManager>.Instance.AddEnterLevelTimes();
                        ModuleManager.Instance.sceneMgr.LoadLevel(false);

                        this.CloseMyself(AnimationDirection.None);
                        // Both this window and the theme hub close with no animation while the
                        // level scene loads.
                        ModuleManager.Instance.windowManager.CloseWindow(WindowType.ThemeIndexWindow, AnimationDirection.None);
                        break;
                    case LevelType.WatchTv:
                        if (!PowerCtrl.Instance.IsPowerEnough)
                        {
                            ModuleManager.Instance.windowManager.OpenWindow(WindowType.PurcahsePowerWindow);
                            return;

                        }
                        // ShowVideo takes two callbacks. The first sets the level with the extra
                        // true argument, saves, loads it and closes both windows. The second
                        // counts a rewarded-video view, saves that counter and uploads an
                        // analytics event.
                        MonoSingleton<AdvManager>.Instance.ShowVideo(() =>
                        {
                            ModuleManager.Instance.selectLevelMgr.SetCurrentLevel(levelIndex, true);
                            ModuleManager.Instance.gameDataMgr.Write();

                            ModuleManager.Instance.sceneMgr.LoadLevel(false);

                            this.CloseMyself(AnimationDirection.None);
                            ModuleManager.Instance.windowManager.CloseWindow(WindowType.ThemeIndexWindow, AnimationDirection.None);
                        }, () =>
                        {
                            //增加插屏广告奖励条件
                            StaticConstVariable.interstitialReward.wathchRewardVideo++;
                            //更新文件
                            ModuleManager.Instance.intersitialRewardMgr.Write();

                            //上传用户看视频解锁指定主题的关卡
                            var scene = "解锁";

                            Dictionary<string, string> dictionary = new Dictionary<string, string>();
                            dictionary.Add("Times", StaticConstVariable.interstitialReward.wathchRewardVideo.ToString());
                            // The scene label joins the fixed prefix, the theme tag and "L" plus
                            // the level number, so level 6 ends in "-L6". This replaces the value
                            // assigned just above.
                            scene = "解锁-" + levelItem.tag + "-L" + levelIndex;

                            dictionary.Add("scene", scene);
                            dictionary.Add("Mode", levelItem.tag);
                            // Times carries the running counter after this view's increment.
                            ModuleManager.Instance.uploadEventManager.UploadEvent("Show_Rewarded_Video_Scene", dictionary);

                        });
                        break;
                    // The Lock and Line states do nothing on click.
                    case LevelType.Lock:
                    case LevelType.Line:

                        break;
                    default:
                        break;
                }
            });

        }

    }
}
