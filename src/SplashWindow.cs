/*
 * A non-resident splash window that animates a progress bar and then returns to the home scene.
 * RegisterUIEvent calls Init, which resets the ProgressFront image to empty and tweens its fill to
 * full over 2 seconds with DOTween. The tween's completion callback calls GoToHome(false).
 */
using System.Security;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using Helper;

public class SplashWindow : BaseWindow
{
    public SplashWindow()
    {
        this.selfType = WindowType.SplashWindow;
        this.scenesType = ScenesType.None;
        this.resident = false;
        this.resName = "SplashWindow/SplashWindow";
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
    }

    protected override void OnRemoveListener()
    {
        base.OnRemoveListener();
    }

    protected override void RegisterUIEvent()
    {
        base.RegisterUIEvent();
        Init();
    }

    void Init()
    {
        // This needs a child named ProgressFront that carries a UI Image; fillAmount is reset
        // first so the tween always starts from an empty bar.
        var progressFront = transform.FindChildByName("ProgressFront").GetComponent<UnityEngine.UI.Image>();
        progressFront.fillAmount = 0;
        DOTweenModuleUI.DOFillAmount(progressFront, 1, 2).onComplete = () =>
        {
            ModuleManager.Instance.sceneMgr.GoToHome(false);
        };
    }
}
