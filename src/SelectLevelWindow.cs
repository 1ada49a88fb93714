/*
 * Drives a swipeable level-selection window with a fixed 30 levels across five pages, whose
 * buttons already exist as children named Level1 to Level30. RegisterUIEvent wires the arrow and
 * back buttons and subscribes one gameData listener per level that sets its state from
 * springUnlockLevel. It dispatches that event once so the states are set immediately, then
 * attaches click handlers that start a level. Update handles dragging and swipe release. LeftBtn,
 * RightBtn and SelectPage move BodyContainer to -1080 × currentPage, with page 4 as the last page.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Helper;
using DG.Tweening;

public class SelectLevelWindow : BaseWindow
{
    Transform BodyContainer;
    float intX;
    float endX;
    float sliderDistance = 270f;
    float BodyContainerInitPosX;
    /// <summary>
    /// Set after a hold longer than 0.1 s and cleared after a delay on release; level clicks return
    /// early while it is set.
    /// </summary>
    bool isSlider;
    float time;
    /// <summary>
    /// Zero-based page, kept between 0 and 4.
    /// </summary>
    int currentPage;
    public SelectLevelWindow()
    {
        selfType = WindowType.SelectLevelWindow;
        scenesType = ScenesType.None;
        resident = true;
        resName = "SelectLevelWindow/SelectLevelWindow";
    }
    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
        if (Input.GetMouseButtonDown(0))
        {
            intX = Input.mousePosition.x;
            BodyContainerInitPosX = BodyContainer.localPosition.x;
        }
        else if (Input.GetMouseButton(0))
        {

            endX = Input.mousePosition.x;
            // Moves by the change since the previous frame; ClampX then keeps the container
            // between -4320 and 0.
            BodyContainer.position += new Vector3(endX - intX, 0, 0);
            intX = Input.mousePosition.x;

            time += Time.deltaTime;

            if (time > 0.1f)
            {
                isSlider = true;
            }
            ClampX();
        }
        else if (Input.GetMouseButtonUp(0))
        {
            time = 0;
            // Cleared after a delay of 100 rather than at once, so a level click raised by the
            // same release is still ignored.
            ModuleManager.Instance.timeManager.AddSchedule(new TimeManager.TaskEvent(() =>
            {
                isSlider = false;
            }), 100);
            // Travel beyond sliderDistance to the left of the press turns forward, to the right
            // turns back, and anything shorter snaps back. Example: from page 0 at x = 0,
            // releasing at -300 opens page 1, while releasing at -200 returns to 0.
            if (BodyContainer.localPosition.x < BodyContainerInitPosX && Mathf.Abs(BodyContainer.localPosition.x - BodyContainerInitPosX) > sliderDistance)
            {
                RightBtn();
                return;
            }
            else if (BodyContainer.localPosition.x > BodyContainerInitPosX && Mathf.Abs(BodyContainer.localPosition.x - BodyContainerInitPosX) > sliderDistance)
            {

                LeftBtn();
                return;
            }
            SelectPage(currentPage);
        }
    }
    protected override void Awake()
    {
        base.Awake();
        BodyContainer = TransformHelper.FindChildByName(this.transform, "BodyContainer");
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
        // Resets the scene manager's isHasShowTips flag whenever the window is shown, then
        // refreshes the arrows and label.
        ModuleManager.Instance.sceneMgr.isHasShowTips = false;
        ButtonActive();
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
            var button = buttonList[i];
            switch (button.name)
            {
                case "LeftBtn":
                    button.onClick.AddListener(() =>
                    {
                        LeftBtn();
                    });
                    break;
                case "RightBtn":
                    button.onClick.AddListener(() =>
                    {
                        RightBtn();
                    });
                    break;
                case "BackBtn":
                    button.onClick.AddListener(() =>
                    {
                        ModuleManager.Instance.sceneMgr.GoToHome(false);
                        CloseMyself(AnimationDirection.LeftToRight, 0.2f);
                        ModuleManager.Instance.windowManager.OpenWindow(WindowType.HomeWindow, AnimationDirection.None, 0.2f);
                    });
                    break;
                default:
                    break;
            }
        }

        var levelItem = ModuleManager.Instance.selectLevelMgr.GetLevelItem();

        for (int i = 1; i <= 30; i++)
        {
            // A C# for-loop variable is shared across iterations, so without this copy every
            // closure would read 31 once the loop ends.
            var levelIndex = i;
            // Each listener re-evaluates its level whenever EventId.gameData is dispatched. Levels
            // up to springUnlockLevel are Unlock, the next is WatchTv, and later ones are Lock;
            // for example, unlock level 7 gives 1 to 7 Unlock, 8 WatchTv and 9 to 30 Lock.
            ModuleManager.Instance.gameDataEvent.AddEventListener(EventId.gameData, (value) =>
            {
                if (levelIndex <= StaticConstVariable.gameData.springUnlockLevel)
                {
                    TransformHelper.FindChildByName(this.transform, "Level" + levelIndex).GetComponent<SelectLevelSpringItem>().UPdateLevelType(LevelType.Unlock);
                }
                else if (levelIndex == StaticConstVariable.gameData.springUnlockLevel + 1)
                {
                    TransformHelper.FindChildByName(this.transform, "Level" + levelIndex).GetComponent<SelectLevelSpringItem>().UPdateLevelType(LevelType.WatchTv);
                }
                else if (levelIndex > StaticConstVariable.gameData.springUnlockLevel + 1)
                {
                    TransformHelper.FindChildByName(this.transform, "Level" + levelIndex).GetComponent<SelectLevelSpringItem>().UPdateLevelType(LevelType.Lock);
                }
            });

        }
        // Dispatching right after subscribing runs these listeners, and any other gameData
        // listeners, once, setting the initial state of all 30 buttons.
        ModuleManager.Instance.gameDataEvent.Dispatch(EventId.gameData);

        for (int i = 1; i <= 30; i++)
        {
            var levelIndex = i;
            // Buttons are looked up by name, so each child Level1 to Level30 needs a
            // SelectLevelSpringItem and a Button.
            var item = TransformHelper.FindChildByName(this.transform, "Level" + levelIndex).GetComponent<SelectLevelSpringItem>();
            item.GetComponent<Button>().onClick.AddListener(() =>
            {
                Print.Log($"isSlider  {isSlider}");
                if (isSlider)
                {
                    return;
                }
                // The state is read at click time, so it reflects the latest gameData refresh;
                // Lock and every other state do nothing.
                switch (item.levelType)
                {
                    case LevelType.Unlock:
                        // Without enough power the purchase window opens instead of the level.
                        if (!SingletonMono<PowerCtrl>.Instance.IsPowerEnough)
                        {
                            ModuleManager.Instance.windowManager.OpenWindow(WindowType.PurcahsePowerWindow, AnimationDirection.None, 0.2f);
                            break;
                        }
                        ModuleManager.Instance.selectLevelMgr.SetCurrentLevel(levelIndex, false);
                        ModuleManager.Instance.gameDataMgr.Write(true);
                        MonoSingleton<AdvManager>.Instance.AddEnterLevelTimes();
                        ModuleManager.Instance.sceneMgr.LoadLevel(false);
                        CloseMyself(AnimationDirection.None, 0.2f);
                        ModuleManager.Instance.windowManager.CloseWindow(WindowType.BreakThroughPlotWindow, AnimationDirection.None, 0.2f);
                        ModuleManager.Instance.windowManager.CloseWindow(WindowType.HomeWindow, AnimationDirection.None, 0.2f);
                        break;
                    case LevelType.WatchTv:
                        if (!SingletonMono<PowerCtrl>.Instance.IsPowerEnough)
                        {
                            ModuleManager.Instance.windowManager.OpenWindow(WindowType.PurcahsePowerWindow, AnimationDirection.None, 0.2f);
                            break;
                        }
                        // The first callback passed to ShowVideo enters the level with true for
                        // SetCurrentLevel and without AddEnterLevelTimes. The second increments
                        // and saves the rewarded-video count and uploads a
                        // Show_Rewarded_Video_Scene event with that count, a scene string ending
                        // in "-L" plus the level number, and the mode tag.
                        MonoSingleton<AdvManager>.Instance.ShowVideo(() => {
                            ModuleManager.Instance.selectLevelMgr.SetCurrentLevel(levelIndex, true);
                            ModuleManager.Instance.gameDataMgr.Write(true);
                            ModuleManager.Instance.sceneMgr.LoadLevel(false);
                            CloseMyself(AnimationDirection.None, 0.2f);
                            ModuleManager.Instance.windowManager.CloseWindow(WindowType.BreakThroughPlotWindow, AnimationDirection.None, 0.2f);
                            ModuleManager.Instance.windowManager.CloseWindow(WindowType.HomeWindow, AnimationDirection.None, 0.2f);
                        }
                        , () => {
                            StaticConstVariable.interstitialReward.wathchRewardVideo++;
                            ModuleManager.Instance.intersitialRewardMgr.Write();
                            {
                                var scene = "解锁";

                                var eventValues = new System.Collections.Generic.Dictionary<string, string>();
                                eventValues.Add("Times", StaticConstVariable.interstitialReward.wathchRewardVideo.ToString());

                                scene = $"解锁-{levelItem.tag}-L{levelIndex}";
                                eventValues.Add("scene", "" + scene);
                                eventValues.Add("Mode", levelItem.tag);
                                ModuleManager.Instance.uploadEventManager.UploadEvent("Show_Rewarded_Video_Scene", eventValues);
                            }
                        }
                        );
                        
                        break;
                    default:
                        break;
                }
            }
            );
        }



    }
    void LeftBtn()
    {
        currentPage--;
        if (currentPage <= 0)
        {
            currentPage = 0;
        }
        ButtonActive();
        TransformHelper.FindChildByName(this.transform, "BodyContainer").DOLocalMoveX(-1080 * currentPage, 0.3f);
    }
    void RightBtn()
    {

        currentPage++;
        // Page 4 is the fixed last page, matching the -1080 × 4 limit in ClampX.
        if (currentPage >= 4)
        {
            currentPage = 4;
        }
        ButtonActive();
        TransformHelper.FindChildByName(this.transform, "BodyContainer").DOLocalMoveX(-1080 * currentPage, 0.3f);
    }
    void ClampX()
    {
        BodyContainer.transform.localPosition = new Vector3(Mathf.Clamp(BodyContainer.transform.localPosition.x, -1080 * 4, 0), BodyContainer.transform.localPosition.y, BodyContainer.transform.localPosition.z);
    }
    void SelectPage(int page)
    {
        currentPage = page;
        ButtonActive();
        TransformHelper.FindChildByName(this.transform, "BodyContainer").DOLocalMoveX(-1080 * currentPage, 0.3f);
    }
    void ButtonActive()
    {
        // With five fixed pages, page 0 always shows the right arrow, page 4 hides it, and middle
        // pages show both arrows.
        if (currentPage == 0)
        {
            TransformHelper.FindChildByName(this.transform, "RightBtn").gameObject.SetActive(true);
            TransformHelper.FindChildByName(this.transform, "LeftBtn").gameObject.SetActive(false);
        }
        else if (currentPage == 4)
        {
            TransformHelper.FindChildByName(this.transform, "LeftBtn").gameObject.SetActive(true);
            TransformHelper.FindChildByName(this.transform, "RightBtn").gameObject.SetActive(false);
        }
        else
        {
            TransformHelper.FindChildByName(this.transform, "LeftBtn").gameObject.SetActive(true);
            TransformHelper.FindChildByName(this.transform, "RightBtn").gameObject.SetActive(true);

        }
        TransformHelper.FindChildByName(this.transform, "PageText").GetComponent<Text>().text = $"第{(currentPage + 1)}页";
    }
}
