/*
 * Implements a generic yes/no confirmation popup. A caller passes a PurchaseSomethingBody through
 * Init. The Yes and No buttons close the window and then invoke that body's yesAction or noAction.
 * The BG child plays the open animation on each enable.
 */
using Helper;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
/// <summary>
/// 需要道具，体力等弹出的窗口
/// </summary>
public class PurchaseSomethingWindow : BaseWindow
{
    #region variable
    /// <summary>
    /// This is set only by Init. The handlers dereference it without a null check, so Init must run
    /// before either button is clicked.
    /// </summary>
    private PurchaseSomethingBody purchaseSomethingBody;
    #endregion

    #region life

    public PurchaseSomethingWindow()
    {
        selfType = WindowType.PurchaseSomethingWindow;
        scenesType = ScenesType.Tips;
        resident = false;
        resName = "PurchaseSomethingWindow/PurchaseSomethingWindow";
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
        MonoSingleton<ModuleManager>.Instance.animationManager.OpenWindowAnimation(TransformHelper.FindChildByName(transform, "BG"), null, true);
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

                case "YesBtn":
                    {
                        btn.onClick.AddListener(() =>
                        {
                            CloseMyself(AnimationDirection.ScaleToSmall, 0.2f);
                            // The close is requested before the action runs. Either action may be
                            // null, in which case it is skipped.
                            this.purchaseSomethingBody.yesAction?.Invoke();
                        });

                        break;
                    }

                case "NoBtn":
                    {
                        btn.onClick.AddListener(() =>
                        {
                            CloseMyself(AnimationDirection.ScaleToSmall, 0.2f);
                            this.purchaseSomethingBody.noAction?.Invoke();
                        });

                        break;
                    }

            }
        }
    }

    #endregion

    #region function
    /// <summary>
    /// Each call replaces the body, so the most recent body is used by both buttons.
    /// </summary>
    public void Init(PurchaseSomethingBody purchaseSomethingBody)
    {
        this.purchaseSomethingBody = purchaseSomethingBody;
    }
    #endregion
}

/// <summary>
/// 是否购买某些东西
/// </summary>
public class PurchaseSomethingBody
{
    /// <summary>
    /// Either action may be left null.
    /// </summary>
    public UnityAction yesAction;
    public UnityAction noAction;
}
