/*
 * Shows left and right arrows for paging between screens and forwards each page step to
 * StaticConstVariable.leftRightScreen. The page index current runs from 1 to total. OnEnable
 * resets it through Init, which also hides both arrows. Clicks count only while the level
 * manager's GameState is Wait. ButtonActive decides which arrows appear, but only once canShowBtn
 * has been set true.
 */
using Helper;
using UnityEngine.Events;
using UnityEngine.UI;
public class LeftRightWindow : BaseWindow
{
    /// <summary>
    /// While this is false, ButtonActive returns early and the arrows stay hidden.
    /// </summary>
    public bool canShowBtn = false;
    /// <summary>
    /// This starting value is overwritten by Init on every enable, where it defaults to 2.
    /// </summary>
    private int total = 3;
    public int current = 1;
    public LeftRightWindow()
    {
        selfType = WindowType.LeftRightWindow;
        scenesType = ScenesType.None;
        resident = false;
        resName = "LeftRightWindow/LeftRightWindow";
    }

    /// <param name="deltaTime">更新的时间间隔</param>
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
        // Resets to page 1 of 2 and hides both arrows each time the window is shown.
        this.Init();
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
            var btn = buttonList[i];
            switch (btn.name)
            {
                // The case string must match the button's name in the prefab exactly as spelled.
                case "RightBrn":
                    {
                        btn.onClick.AddListener(() =>
                        {
                            // Clicks are ignored unless the game state is Wait. The index is
                            // stepped before ButtonActive runs, so the arrows match the new page
                            // before the screen is moved.
                            if (StaticConstVariable.baseLevelMgr.GameState != GameState.Wait)
                            {
                                return;
                            }
                            current = current + 1;
                            ButtonActive();
                            StaticConstVariable.leftRightScreen.RightScreen(current);
                        });
                        break;
                    }
                case "LeftBtn":
                    {
                        btn.onClick.AddListener(() =>
                        {
                            if (StaticConstVariable.baseLevelMgr.GameState != GameState.Wait)
                            {
                                return;
                            }
                            current = current - 1;
                            ButtonActive();
                            StaticConstVariable.leftRightScreen.LeftScreen(current);
                        });
                        break;
                    }


            }
        }
    }

    /// <summary>
    /// Sets the page count and index and hides both arrows. ButtonActive has to be called
    /// afterwards for any arrow to show.
    /// </summary>
    public void Init(int total = 2, int current = 1)
    {
        this.current = current;
        this.total = total;
        TransformHelper.FindChildByName(transform, "RightBrn").gameObject.SetActive(false);
        TransformHelper.FindChildByName(transform, "LeftBtn").gameObject.SetActive(false);
    }
    /// <summary>
    /// Example with total 3: page 1 shows only the right arrow, page 3 shows only the left arrow,
    /// and page 2 shows both.
    /// </summary>
    public void ButtonActive()
    {
        if (!canShowBtn)
        {
            return;
        }
        if (current == 1)
        {
            TransformHelper.FindChildByName(transform, "RightBrn").gameObject.SetActive(true);
            TransformHelper.FindChildByName(transform, "LeftBtn").gameObject.SetActive(false);
            return;
        }
        if (current == total)
        {
            TransformHelper.FindChildByName(transform, "LeftBtn").gameObject.SetActive(true);
            TransformHelper.FindChildByName(transform, "RightBrn").gameObject.SetActive(false);
            return;
        }
        TransformHelper.FindChildByName(transform, "LeftBtn").gameObject.SetActive(true);
        TransformHelper.FindChildByName(transform, "RightBrn").gameObject.SetActive(true);

    }
    /// <summary>
    /// Applies the same arrow rule as ButtonActive() for the given page. It does not change
    /// current, so a later click steps from the stored index.
    /// </summary>
    public void ButtonActive(int _current)
    {
        if (!canShowBtn)
        {
            return;
        }
        if (_current == 1)
        {
            TransformHelper.FindChildByName(transform, "RightBrn").gameObject.SetActive(true);
            TransformHelper.FindChildByName(transform, "LeftBtn").gameObject.SetActive(false);
            return;
        }
        if (_current == total)
        {
            TransformHelper.FindChildByName(transform, "LeftBtn").gameObject.SetActive(true);
            TransformHelper.FindChildByName(transform, "RightBrn").gameObject.SetActive(false);
            return;
        }
        TransformHelper.FindChildByName(transform, "LeftBtn").gameObject.SetActive(true);
        TransformHelper.FindChildByName(transform, "RightBrn").gameObject.SetActive(true);

    }
}
