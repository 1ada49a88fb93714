/*
 * Builds a paged, swipeable grid of normal-mode level buttons and starts the chosen level.
 * RegisterUIEvent wires the arrow and back buttons, reads the level count and calls Init. Init
 * clones one page object per 20 levels and one button per level, and sets each button's state from
 * saved unlock and current-level progress. Update turns mouse drags into horizontal movement of
 * BodyContainer and, on release, either turns the page or snaps back. LeftBtn, RightBtn and
 * SelectPage move the container to -1080 × currentPage and refresh the arrows and label through
 * ButtonActive, while the shared isSlider flag lets a drag suppress level clicks.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Helper;
using LitJson;
using DG.Tweening;

public class SelectLevelNormalWindow : BaseWindow
{
    /// <summary>
    /// Templates for one page and for one level button, found in the window's own hierarchy and
    /// cloned by Init.
    /// </summary>
    GameObject ItemPre;
    GameObject LevelPre;
    Transform BodyContainer;
    /// <summary>
    /// Number of level buttons to build; RegisterUIEvent replaces this default with the level
    /// manager's count before Init runs.
    /// </summary>
    int childCount = 10;

    /// <summary>
    /// Pointer x from the previous drag frame, so each frame moves the container only by the new
    /// change.
    /// </summary>
    float intX;
    float endX;
    /// <summary>
    /// Minimum horizontal travel from the press position, in local units, for a release to count as
    /// a page turn.
    /// </summary>
    float sliderDistance = 270f;
    /// <summary>
    /// Container local x captured at press; the release compares against it to decide the swipe
    /// direction.
    /// </summary>
    float BodyContainerInitPosX;
    /// <summary>
    /// Set once the press has been held longer than 0.1 s and cleared shortly after release; level
    /// click handlers return early while it is set.
    /// </summary>
    bool isSlider;
    float time;
    /// <summary>
    /// Zero-based index of the shown page; the container rests at x = -1080 × currentPage.
    /// </summary>
    int currentPage;

    /// <summary>
    /// Number of pages Init created; ButtonActive and ClampX use it as the page count.
    /// </summary>
    int indexPage;

    public SelectLevelNormalWindow()
    {
        selfType = WindowType.SelectLevelNormalWindow;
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
            // Only the change since the previous frame is applied, after which intX is updated;
            // ClampX then keeps the container between the first and last page.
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
            // The flag is cleared after a scheduled delay of 100 rather than at once, so a level
            // button click raised by this same release still sees it set and is ignored.
            ModuleManager.Instance.timeManager.AddSchedule(new TimeManager.TaskEvent(() =>
            {
                isSlider = false;
            }), 100);
            // A release more than sliderDistance left of the press position turns forward, more
            // than that to the right turns back, and anything shorter snaps to the current page.
            // Example: pressed at x = -1080 and released at -1400 is 320 > 270, so RightBtn shows
            // the next page; released at -1250 is only 170, so SelectPage returns to -1080.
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
        // Resets the scene manager's isHasShowTips flag each time the window is shown.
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
        ItemPre = TransformHelper.FindChildByName(this.transform, "Item").gameObject;
        LevelPre = TransformHelper.FindChildByName(this.transform, "Level").gameObject;

        // The count must be known before Init, which sizes the pages from it.
        childCount = ModuleManager.Instance.selectLevelMgr.GetLevelCount();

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
        



        Init();
    }
    void Init()
    {
        // Reset so page positions start from zero; Init increments it once per created page.
        indexPage = 0;
        var levelItem = ModuleManager.Instance.selectLevelMgr.GetLevelItem();
        TransformHelper.FindChildByName(this.transform, "TextTittle").GetComponent<Text>().text = levelItem.tag;

        GameObject itemGameObject = null;
        for (int i = 0; i < childCount; i++)
        {
            // A new page starts at every 20th level, and since i starts at 0 the first pass always
            // creates one, so itemGameObject is set before any level is parented to it. Example:
            // 45 levels give pages at i = 0, 20 and 40, at local x 0, 1080 and 2160, and indexPage
            // ends at 3.
            if (i % 20 == 0)
            {
                itemGameObject = GameObject.Instantiate(ItemPre);
                itemGameObject.gameObject.SetActive(true);
                itemGameObject.transform.SetParent(TransformHelper.FindChildByName(this.transform, "BodyContainer"), false);
                itemGameObject.transform.localPosition = new Vector3(1080 * indexPage, 4.5f, 0);
                indexPage++;

            }


            GameObject go = GameObject.Instantiate(LevelPre);
            go.gameObject.SetActive(true);
            go.transform.SetParent(itemGameObject.transform, false);

            TransformHelper.FindChildByName(go.transform, "TittleText").GetComponent<Text>().text = (i + 1).ToString();
            var item = go.GetComponent<SelectLevelNormalItem>();
            // Copied inside the loop so each click handler keeps its own 1-based level number.
            var levelIndex = i + 1;

            // Levels up to normalUnlockLevel are playable (Finished or Unlock), the next one is
            // WatchTv, and later ones are Lock; the current level is then overridden to Select.
            // Example: unlock level 5 and current level 3 make levels 1 to 5 playable with 3 shown
            // as Select, 6 WatchTv, and 7 onward Lock.
            if (levelIndex <= StaticConstVariable.gameData.normalUnlockLevel)
            {
                var levelName = ModuleManager.Instance.selectLevelMgr.GetLevelName(levelIndex.ToString());
                if (ModuleManager.Instance.selectLevelMgr.isFinishByLevelName(levelName))
                {
                    item.UPdateLevelType(LevelType.Finished);
                }
                else
                    item.UPdateLevelType(LevelType.Unlock);

                //当前关关卡选中
                if (StaticConstVariable.gameData.normalSceneLevel == levelIndex)
                {
                    item.UPdateLevelType(LevelType.Select);
                }

            }
            else if (levelIndex == StaticConstVariable.gameData.normalUnlockLevel + 1)
            {
                item.UPdateLevelType(LevelType.WatchTv);
            }
            else if (levelIndex > StaticConstVariable.gameData.normalUnlockLevel + 1)
            {
                item.UPdateLevelType(LevelType.Lock);
            }

            go.GetComponent<Button>().onClick.AddListener(() =>
            {
                Print.Log($"isSlider  {isSlider}");
                // Ignores the click when it ends a drag.
                if (isSlider)
                {
                    return;
                }
                switch (item.levelType)
                {
                    case LevelType.Unlock:
                    case LevelType.Finished:
                    case LevelType.Select:

                        // Without enough power the purchase window opens and the level is not
                        // entered.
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
                        // The first callback passed to ShowVideo enters the level like the branch
                        // above, but passes true to SetCurrentLevel and skips AddEnterLevelTimes.
                        // The second callback increments and saves the rewarded-video count and
                        // uploads a Show_Rewarded_Video_Scene event with that count, a scene
                        // string ending in "-L" plus the level number, and the mode tag.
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
                    case LevelType.Lock:
                    default:
                        break;
                }
            }
            );
        }

    }
    void ButtonActive()
    {
        // Page 0 hides the left arrow and shows the right one only when there is more than one
        // page; the last page hides the right arrow; any other page shows both. The label uses the
        // 1-based page number.
        if (currentPage == 0)
        {
            TransformHelper.FindChildByName(this.transform, "RightBtn").gameObject.SetActive(indexPage > 1);
            TransformHelper.FindChildByName(this.transform, "LeftBtn").gameObject.SetActive(false);
        }
        else if (currentPage == indexPage - 1)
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
    void LeftBtn()
    {
        currentPage--;
        // Kept at page 0, so a right swipe on the first page only snaps back.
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
        // Kept at the last page, indexPage − 1.
        if (currentPage >= indexPage - 1)
        {
            currentPage = indexPage - 1;
        }
        ButtonActive();
        TransformHelper.FindChildByName(this.transform, "BodyContainer").DOLocalMoveX(-1080 * currentPage, 0.3f);
    }
    void ClampX()
    {
        // Limits the container to the range from -1080 × (indexPage − 1) up to 0; with 3 pages
        // that is -2160 to 0.
        BodyContainer.transform.localPosition = new Vector3(Mathf.Clamp(BodyContainer.transform.localPosition.x, -1080 * (indexPage - 1), 0), BodyContainer.transform.localPosition.y, BodyContainer.transform.localPosition.z);
    }
    void SelectPage(int page)
    {
        // Called after a short release to snap the container back to the page it was on.
        currentPage = page;
        ButtonActive();
        TransformHelper.FindChildByName(this.transform, "BodyContainer").DOLocalMoveX(-1080 * currentPage, 0.3f);
    }
}
