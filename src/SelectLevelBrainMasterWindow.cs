/*
 * A paged level-select window that lays the game's levels out as buttons, 20 to a page, with pages
 * side by side 1080 units apart inside BodyContainer. RegisterUIEvent wires the arrow and back
 * buttons, then Init builds the pages and sets each level's state from the saved unlock and
 * current level. Update turns a mouse drag into live scrolling, then on release either flips one
 * page or snaps back. LeftBtn, RightBtn and SelectPage all share currentPage and indexPage,
 * refresh the arrows through ButtonActive and tween the container to the chosen page.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;
using LitJson;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Helper;

///<summary>
///闯关界面procedure
///</summary>
public class SelectLevelBrainMasterWindow : BaseWindow
{

    private GameObject ItemPre;
    private GameObject LevelPre;
    private Transform BodyContainer;

    /// <summary>
    /// Mouse x from the previous frame; each drag frame moves the container by the difference from
    /// endX and then takes the new value.
    /// </summary>
    private float intX;
    private float endX;

    /// <summary>
    /// Container local x captured at press, compared on release to measure how far the drag went.
    /// </summary>
    private float BodyContainerInitPosX;
    /// <summary>
    /// True once a drag has lasted over 0.1 of held time; level clicks are ignored while it is set,
    /// so releasing a drag does not also open a level.
    /// </summary>
    private bool isSlider;

    private float time;
    /// <summary>
    /// Zero-based index of the page in view, kept between 0 and indexPage - 1 by the page methods.
    /// </summary>
    private int currentPage = 0;

    /// <summary>
    /// Number of pages Init created; it drives the arrow visibility, clamping and page bounds.
    /// </summary>
    int indexPage = 0;
    /// <summary>
    /// Level count, replaced from selectLevelMgr in RegisterUIEvent before Init reads it.
    /// </summary>
    int childCount = 10;

    private float sliderDistance = 270f;     //需要滑动超过1/4

    public SelectLevelBrainMasterWindow()
    {
        selfType = WindowType.SelectLevelBrainMasterWindow;
        scenesType = ScenesType.None;
        resident = false;
        resName = "SelectLevelWindow/SelectLevelNormalWindow";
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
            // Follows the finger one frame delta at a time, so the container tracks the drag
            // rather than jumping to an absolute offset.
            BodyContainer.position += new Vector3(endX - intX, 0, 0);
            intX = Input.mousePosition.x;
            time += Time.deltaTime;
            if (time > 0.1f)
            {
                isSlider = true;
            }
            // Keeps the drag between the first and last page after every move.
            ClampX();
        }
        else if (Input.GetMouseButtonUp(0))
        {
            // The held time resets, but isSlider is only cleared after the scheduled delay of 100,
            // which outlasts the click that the release itself produces.
            time = 0;
            MonoSingleton<ModuleManager>.Instance.timeManager.AddSchedule(new TimeManager.TaskEvent(
    () =>
    {
        isSlider = false;
    }), 100);

            // The distance is measured from the press position, not from the page origin. Example:
            // press at x = 0, release at x = -300, which is left and more than 270, so the next
            // page is shown.
            if ((BodyContainer.localPosition.x < BodyContainerInitPosX) && (Mathf.Abs(BodyContainer.localPosition.x - BodyContainerInitPosX) > sliderDistance))
            {
                RightBtn();
            }
            else if ((BodyContainer.localPosition.x > BodyContainerInitPosX) && (Mathf.Abs(BodyContainer.localPosition.x - BodyContainerInitPosX) > sliderDistance))
            {
                LeftBtn();
            }
            else
            {
                // A short drag snaps back to the same page.
                SelectPage(currentPage);
            }

        }
    }

    protected override void Awake()
    {
        base.Awake();

        // Cached here because Update reads it on every press and drag.
        BodyContainer = transform.FindChildByName("BodyContainer");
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
        MonoSingleton<ModuleManager>.Instance.sceneMgr.isHasShowTips = false;
        ButtonActive();
    }

    protected override void OnRemoveListener()
    {
        base.OnRemoveListener();
    }

    protected override void RegisterUIEvent()
    {
        base.RegisterUIEvent();

        // The found objects serve as templates; Init clones and activates them.
        ItemPre = transform.FindChildByName("Item").gameObject;
        LevelPre = transform.FindChildByName("Level").gameObject;
        // Must run before Init, which uses childCount to size the grid.
        childCount = MonoSingleton<ModuleManager>.Instance.selectLevelMgr.GetLevelCount();
        // Buttons are matched by name; any other name gets no listener.
        for (int i = 0; i < buttonList.Length; i++)
        {
            var button = buttonList[i];
            switch (button.name)
            {
                case "LeftBtn":
                    button.onClick.AddListener(delegate
                    {
                        LeftBtn();
                    });
                    break;
                case "RightBtn":
                    button.onClick.AddListener(delegate
                    {
                        RightBtn();
                    });
                    break;
                case "BackBtn":
                    button.onClick.AddListener(delegate
                    {
                        // Going back returns the scene home, slides this window out left to right
                        // and reopens the home window.
                        MonoSingleton<ModuleManager>.Instance.sceneMgr.GoToHome(false);
                        CloseMyself(AnimationDirection.LeftToRight, 0.2f);
                        MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.HomeWindow, AnimationDirection.None, 0.2f);
                    });
                    break;
            }
        }
        Init();
    }

    private void Init()
    {
        indexPage = 0;
        Print.Log("InitInit");
        LevelItem item = MonoSingleton<ModuleManager>.Instance.selectLevelMgr.GetLevelItem();
        // The same item is captured by the level click handlers for the analytics event.
        transform.FindChildByName("TextTittle").GetComponent<Text>().text = item.tag;


        GameObject body = null;
        for (int i = 0; i < childCount; i++)
        {
            // A new page is started at levels 0, 20, 40 and so on, so body is always set before
            // the first level is parented. Example: 45 levels give pages at x = 0, 1080 and 2160,
            // and indexPage ends at 3.
            if (i % 20 == 0)
            {
                body = GameObject.Instantiate(ItemPre);
                body.gameObject.SetActive(true);
                body.transform.SetParent(transform.FindChildByName("BodyContainer"), false);
                body.transform.localPosition = new Vector3(1080f * indexPage, 4.5f, 0);
                indexPage++;
            }

            var levelObj = GameObject.Instantiate<GameObject>(LevelPre);
            levelObj.gameObject.SetActive(true);
            levelObj.transform.SetParent(body.transform, false);


            // One-based level number; being declared inside the loop, each click closure keeps its
            // own copy.
            int levelIndex = (i + 1);
            levelObj.transform.FindChildByName("TittleText").GetComponent<Text>().text = (levelIndex).ToString();

            SelectLevelNormalItem SelectLevelNormalItem = levelObj.GetComponent<SelectLevelNormalItem>();

            // Example with unlock level 5: levels 1 to 5 are Finished or Unlock, level 6 is
            // WatchTv and levels 7 and up are Lock.
            if (levelIndex <= StaticConstVariable.gameData.brainMasterUnlockLevel)
            {
                string levelName = MonoSingleton<ModuleManager>.Instance.selectLevelMgr.GetLevelName((levelIndex).ToString());
                Print.Log("levelName  " + levelName);
                if (MonoSingleton<ModuleManager>.Instance.selectLevelMgr.isFinishByLevelName(levelName))
                {
                    Print.Log("完成");
                    SelectLevelNormalItem.UPdateLevelType(LevelType.Finished);
                }
                else
                {
                    Print.Log("没有完成");
                    SelectLevelNormalItem.UPdateLevelType(LevelType.Unlock);
                }

                // Applied after Finished or Unlock, so the current level's Select state overrides
                // them.
                if (StaticConstVariable.gameData.brainMasterLevel == levelIndex)
                {
                    SelectLevelNormalItem.UPdateLevelType(LevelType.Select);
                }
            }
            else if (levelIndex == (StaticConstVariable.gameData.brainMasterUnlockLevel + 1))
            {
                SelectLevelNormalItem.UPdateLevelType(LevelType.WatchTv);
            }
            else if (levelIndex > (StaticConstVariable.gameData.brainMasterUnlockLevel + 1))
            {
                SelectLevelNormalItem.UPdateLevelType(LevelType.Lock);
            }

            levelObj.GetComponent<Button>().onClick.AddListener(delegate
            {
                Print.Log("isSlider  " + isSlider);
                if (isSlider)
                {
                    return;
                }
                // The state is read at click time, so any later change to the item is respected.
                var type = SelectLevelNormalItem.levelType;
                switch (type)
                {
                    case LevelType.Unlock:
                    case LevelType.Finished:
                    case LevelType.Select:
                        // Power is checked before anything is saved; if it is short, the purchase
                        // window opens and the level is not entered.
                        if (!SingletonMono<PowerCtrl>.Instance.IsPowerEnough)
                        {
                            MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.PurcahsePowerWindow, AnimationDirection.None, 0.2f);
                            return;
                        }
                        // The level is set and saved before the scene load begins.
                        MonoSingleton<ModuleManager>.Instance.selectLevelMgr.SetCurrentLevel(levelIndex, false);
                        MonoSingleton<ModuleManager>.Instance.gameDataMgr.Write(true);
                        MonoSingleton<AdvManager>.Instance.AddEnterLevelTimes();
                        //进入关卡
                        MonoSingleton<ModuleManager>.Instance.sceneMgr.LoadLevel(false);
                        CloseMyself(AnimationDirection.None, 0.2f);
                        // Other windows that may be open are closed along with this one when the
                        // level starts.
                        MonoSingleton<ModuleManager>.Instance.windowManager.CloseWindow(WindowType.BreakThroughPlotWindow, AnimationDirection.None, 0.2f);
                        MonoSingleton<ModuleManager>.Instance.windowManager.CloseWindow(WindowType.HomeWindow, AnimationDirection.None, 0.2f);
                        break;
                    case LevelType.WatchTv:
                        if (!SingletonMono<PowerCtrl>.Instance.IsPowerEnough)
                        {
                            MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.PurcahsePowerWindow, AnimationDirection.None, 0.2f);
                            return;
                        }
                        // The first callback sets the level with the flag true, saves and loads
                        // it; the second counts the video view and reports it.
                        MonoSingleton<AdvManager>.Instance.ShowVideo(delegate
                        {
                            MonoSingleton<ModuleManager>.Instance.selectLevelMgr.SetCurrentLevel(levelIndex, true);
                            MonoSingleton<ModuleManager>.Instance.gameDataMgr.Write(true);
                            //进入关卡
                            MonoSingleton<ModuleManager>.Instance.sceneMgr.LoadLevel(false);
                            CloseMyself(AnimationDirection.None, 0.2f);
                        }, delegate
                        {
                            // The counter is persisted before the upload event is sent.
                            StaticConstVariable.interstitialReward.wathchRewardVideo++;
                            MonoSingleton<ModuleManager>.Instance.intersitialRewardMgr.Write();

                            //统计
                            string uploadTips = "解锁";
                            Dictionary<string, string> eventValues = new Dictionary<string, string>();
                            eventValues.Add("Times", StaticConstVariable.interstitialReward.wathchRewardVideo.ToString());
                            // The scene value combines the mode tag with the level, for example a
                            // tag and level 6 give the suffix -L6.
                            uploadTips = "解锁" + "-" + item.tag + "-L" + levelIndex;
                            eventValues.Add("scene", uploadTips);
                            eventValues.Add("Mode", item.tag);
                            MonoSingleton<ModuleManager>.Instance.uploadEventManager.UploadEvent("Show_Rewarded_Video_Scene", eventValues);
                        });
                        break;
                    case LevelType.Lock:
                    // Locked and Line levels do nothing on click.
                    case LevelType.Line:
                        break;
                }
            });
        }
    }

    private void ButtonActive()
    {
        // Page 0 is checked first; with only one page there is no right button.
        if (currentPage == 0)
        {
            transform.FindChildByName("RightBtn").gameObject.SetActive(indexPage > 1);
            transform.FindChildByName("LeftBtn").gameObject.SetActive(false);
        }
        else if (currentPage == (indexPage - 1))
        {
            transform.FindChildByName("LeftBtn").gameObject.SetActive(true);
            transform.FindChildByName("RightBtn").gameObject.SetActive(false);
        }
        else
        {
            transform.FindChildByName("LeftBtn").gameObject.SetActive(true);
            transform.FindChildByName("RightBtn").gameObject.SetActive(true);
        }
        // The label shows the one-based page number.
        transform.FindChildByName("PageText").GetComponent<Text>().text = string.Format("第{0}页", currentPage + 1);
    }

    private void LeftBtn()
    {

        currentPage -= 1;
        // Clamped so the first page is the lowest reachable.
        if (currentPage <= 0)
        {
            currentPage = 0;
        }
        ButtonActive();
        // The target x is page times -1080, for example page 2 goes to -2160, tweened over 0.3
        // seconds.
        transform.FindChildByName("BodyContainer").DOLocalMoveX(-1080 * currentPage, 0.3f);
    }

    private void RightBtn()
    {
        currentPage += 1;
        // Clamped so the last page, indexPage - 1, is the highest reachable.
        if (currentPage >= (indexPage - 1))
        {
            currentPage = (indexPage - 1);
        }
        ButtonActive();
        transform.FindChildByName("BodyContainer").DOLocalMoveX(-1080 * currentPage, 0.3f);
    }

    private void ClampX()
    {
        // Only x is clamped; y and z are kept. Example: with 3 pages x stays within -2160 and 0.
        BodyContainer.transform.localPosition = new Vector3(Mathf.Clamp(BodyContainer.transform.localPosition.x, (-1080 * (indexPage - 1)), 0), BodyContainer.transform.localPosition.y, BodyContainer.transform.localPosition.z);
    }

    /// <summary>
    /// Used by Update to settle back on the current page after a short drag.
    /// </summary>
    private void SelectPage(int page)
    {
        currentPage = page;
        ButtonActive();
        transform.FindChildByName("BodyContainer").DOLocalMoveX(-1080 * currentPage, 0.3f);
    }
}
