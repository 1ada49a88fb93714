/*
 * A tip popup that freezes gameplay while it is read. After the opening animation ends, it sets
 * Time.timeScale to 0, but only if the window is still visible and the level is not over. Both
 * QuitBtn and OnDisable set it back to 1. Init shows either the tip image or, when there is none,
 * the tip text.
 */
using Helper;
using UnityEngine;
using UnityEngine.UI;

public class GameTipsWindow : BaseWindow
{
    public GameTipsWindow()
    {
        selfType = WindowType.GameTipsWindow;
        scenesType = ScenesType.None;
        resident = false;
        resName = "GameTipsWindow/GameTipsWindow";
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
        // Restoring time here means the game resumes however the window is closed, not only
        // through QuitBtn.
        Time.timeScale = 1;
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        ModuleManager.Instance.animationManager.OpenWindowAnimation(TransformHelper.FindChildByName(transform, "BG"),
            () =>
            {
                // No pause after game over, because play is already stopped, nor once the window
                // has been closed again.
                if (IsVisible() && StaticConstVariable.baseLevelMgr.GameState != GameState.GameOver)
                    Time.timeScale = 0;
            }
            , true);
    }

    protected override void OnRemoveListener()
    {
        base.OnRemoveListener();

    }

    public void Init(TipsData tipsData)
    {
        // The image takes precedence; the text child is activated only when tipsImage is null, and
        // whichever child is not chosen keeps its prefab state.
        if (tipsData.tipsImage == null)
        {
            TransformHelper.FindChildByName(transform, "ContentText").gameObject.SetActive(true);
            TransformHelper.FindChildByName(transform, "ContentText").GetComponent<Text>().text = tipsData.content;
        }
        else
        {
            TransformHelper.FindChildByName(transform, "InfoSprite").gameObject.SetActive(true);

            TransformHelper.FindChildByName(transform, "InfoSprite").GetComponent<Image>().sprite = tipsData.tipsImage;
        }
    }

    protected override void RegisterUIEvent()
    {
        base.RegisterUIEvent();
        for (int i = 0; i < buttonList.Length; i++)
        {
            var item = buttonList[i];
            switch (item.name)
            {
                //退出
                case "QuitBtn":
                    {
                        item.onClick.AddListener(
                            () =>
                            {
                                CloseMyself(AnimationDirection.ScaleToSmall, 0.2f);
                                // Time is restored at the click itself, and OnDisable sets it
                                // again once the window is gone.
                                Time.timeScale = 1;
                            }
                        );
                    }
                    break;

            }
        }
    }
}
