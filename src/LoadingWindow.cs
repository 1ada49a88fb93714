/*
 * Declares the loading window, a resident window of the Tips scene type loaded from
 * LoadingWindow/LoadingWindow. Every lifecycle override only defers to BaseWindow, and no buttons
 * are wired.
 */
using Helper;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
public class LoadingWindow : BaseWindow
{
    public LoadingWindow()
    {
        // Only the constructor sets anything. All displayed content comes from the prefab.
        selfType = WindowType.LoadingWindow;
        scenesType = ScenesType.Tips;
        resident = true;
        resName = "LoadingWindow/LoadingWindow";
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

    }

    protected override void OnRemoveListener()
    {
        base.OnRemoveListener();
    }
    protected override void RegisterUIEvent()
    {
        base.RegisterUIEvent();

    }


}
