/*
 * The in-level HUD. Awake shows the tips ad icon while tips for the level are still locked.
 * OnEnable schedules the title text and shows the level target, or hides the goal panel when there
 * is none. ResetBtn reloads the level and PuaseBtn opens the pause window. TipsBtn shows the
 * level's tips free once the scene manager's isHasShowTips is set; otherwise it requires a
 * rewarded video, and a successful view sets that flag. For HuaRoad, showing tips means reloading
 * the level rather than opening the tips window.
 */
using System.Collections.Generic;
using Helper;
using UnityEngine;
using UnityEngine.UI;

public class GameWindow : BaseWindow
{

    /// <summary>
    /// A snapshot taken in Awake; the TipsBtn handler reads sceneMgr.isHasShowTips directly, and
    /// this field is not written again here.
    /// </summary>
    public bool isHasShowTips;
    public GameWindow()
    {
        selfType = WindowType.GameWindow;
        scenesType = ScenesType.None;
        resident = false;
        resName = "GameWindow/GameWindow";
    }

    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
    }

    protected override void Awake()
    {
        base.Awake();
        isHasShowTips = ModuleManager.Instance.sceneMgr.isHasShowTips;
        // The icon is visible while tips are still locked.
        TransformHelper.FindChildByName(transform, "TipsAdIcon").gameObject.SetActive(!isHasShowTips);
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
        // The title is set from a scheduled task, and the level item is read when the task runs;
        // 100 is passed to AddSchedule as it stands.
        ModuleManager.Instance.timeManager.AddSchedule(new TimeManager.TaskEvent(() =>
        {
            var levelItem = ModuleManager.Instance.selectLevelMgr.GetLevelItem();
            // Game types not listed here leave the title text unchanged; for BrainMaster on level
            // 3 it reads "第3关".
            switch (StaticConstVariable.gameType)
            {
                case GameType.Spring:
                case GameType.Normal:
                case GameType.SafeBox:
                case GameType.DrawLine:
                case GameType.HuaRoad:
                case GameType.FishPuzzle:
                case GameType.GridColor:
                    // For example, level 5 shows "第5关  " followed by the level manager's
                    // LevelName.
                    TransformHelper.FindChildByName(transform, "TittleText").GetComponent<Text>().text = $"第{levelItem.currentLevel}关  " + StaticConstVariable.baseLevelMgr.LevelName;
                    break;
                case GameType.BrainMaster:
                    TransformHelper.FindChildByName(transform, "TittleText").GetComponent<Text>().text = $"第{levelItem.currentLevel}关";
                    break;
                case GameType.PourWater:
                    TransformHelper.FindChildByName(transform, "TittleText").GetComponent<Text>().text = $"第{levelItem.currentLevel}关  " + levelItem.tag;
                    break;
            }

        }), 100);
        // A null or empty target hides the whole "Goal" panel instead of showing an empty label.
        if (string.IsNullOrEmpty(StaticConstVariable.baseLevelMgr.Target))
        {
            TransformHelper.FindChildByName(transform, "Goal").gameObject.SetActive(false);
        }
        else
        {
            TransformHelper.FindChildByName(transform, "GoalText").GetComponent<Text>().text = "目标：" + StaticConstVariable.baseLevelMgr.Target;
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
            var item = buttonList[i];
            switch (item.name)
            {
                case "ResetBtn":
                    {
                        item.onClick.AddListener(
                            () =>
                            {
                                ModuleManager.Instance.sceneMgr.LoadLevel(true);
                            }
                        );
                    }
                    break;
                //提示按钮
                case "TipsBtn":
                    {
                        item.onClick.AddListener(
                            () =>
                            {
                                // Without an active level manager, the tips button does nothing.
                                if (StaticConstVariable.baseLevelMgr != null)
                                {
                                    if (ModuleManager.Instance.sceneMgr.isHasShowTips)
                                    {
                                        //需要相关
                                        if (StaticConstVariable.gameType == GameType.HuaRoad)
                                        {
                                            // For HuaRoad, unlocked tips reload the level instead
                                            // of opening GameTipsWindow.
                                            ModuleManager.Instance.sceneMgr.LoadLevel(true);
                                            return;
                                        }
                                        var tipsData = StaticConstVariable.baseLevelMgr.TipsData;
                                        var gameTipsW = (GameTipsWindow)ModuleManager.Instance.windowManager.OpenWindow(WindowType.GameTipsWindow);
                                        gameTipsW.Init(tipsData);
                                    }
                                    else
                                    {
                                        // Locked path: the tips are reached only through a
                                        // rewarded video.
                                        AdvManager.Instance.ShowVideo(//播放成功
                                            () =>
                                        {
                                            //需要相关
                                            if (StaticConstVariable.gameType == GameType.HuaRoad)
                                            {
                                                // The flag is set before the reload, so later clicks
                                                // take the free path.
                                                ModuleManager.Instance.sceneMgr.isHasShowTips = true;
                                                TransformHelper.FindChildByName(transform, "TipsAdIcon").gameObject.SetActive(false);
                                                ModuleManager.Instance.sceneMgr.LoadLevel(true);
                                                return;
                                            }
                                            var tipsData = StaticConstVariable.baseLevelMgr.TipsData;
                                            var gameTipsW = (GameTipsWindow)ModuleManager.Instance.windowManager.OpenWindow(WindowType.GameTipsWindow);
                                            gameTipsW.Init(tipsData);

                                            // Unlocking also hides the ad icon, so the HUD matches
                                            // the new flag without reopening.
                                            ModuleManager.Instance.sceneMgr.isHasShowTips = true;
                                            TransformHelper.FindChildByName(transform, "TipsAdIcon").gameObject.SetActive(false);
                                        },

                                                 //播放失败
                                                 () =>
                                        {
                                            //失败激励视频+1
                                            StaticConstVariable.interstitialReward.wathchRewardVideo++;
                                            ModuleManager.Instance.intersitialRewardMgr.Write();

                                            string scene = "解锁";
                                            Dictionary<string, string> eventValues = new Dictionary<string, string>();
                                            eventValues.Add("Times", StaticConstVariable.interstitialReward.wathchRewardVideo.ToString());

                                            LevelItem currentLevelItem = ModuleManager.Instance.selectLevelMgr.GetLevelItem();
                                            // Unlike the defeat screen, the level is not
                                            // incremented: level 4 is reported as "提示-" + tag +
                                            // "-L4".
                                            scene = "提示-" + currentLevelItem.tag + "-L" + currentLevelItem.currentLevel;


                                            eventValues.Add("scene", scene);
                                            eventValues.Add("Mode", currentLevelItem.tag);

                                            ModuleManager.Instance.uploadEventManager.UploadEvent("Show_Rewarded_Video_Scene", eventValues);
                                        }


                                        );
                                    }
                                }

                            }
                        );
                    }
                    break;
                // The case label must match the prefab button's name exactly, spelling included.
                case "PuaseBtn":
                    {
                        item.onClick.AddListener(
                            () =>
                             {
                                 ModuleManager.Instance.windowManager.OpenWindow(WindowType.PauseWindow);
                             }
                        );
                    }
                    break;


            }
        }
    }
}
