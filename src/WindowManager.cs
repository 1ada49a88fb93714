using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Opens and closes the windows. Each WindowType has one window object, made on first need from the
/// class of the same name; its view is built on the first open under the UI root, which survives
/// scene loads. A scene load leaves the windows alone: the scripts close what they opened.
/// </summary>
public class WindowManager : MonoSingleton<WindowManager>
{
    Dictionary<WindowType, BaseWindow> windows = new Dictionary<WindowType, BaseWindow>();
    /// <summary>
    /// Layers under the UI root, one per ScenesType; Tips comes last so it draws on top.
    /// </summary>
    Transform noneLayer;
    Transform tipsLayer;

    /// <summary>
    /// The window object for type, made if needed but not loaded; null when type has no class.
    /// </summary>
    public BaseWindow GetWindow(WindowType type)
    {
        BaseWindow window;
        if (!windows.TryGetValue(type, out window))
        {
            Type windowClass = typeof(BaseWindow).Assembly.GetType(type.ToString());
            if (windowClass == null || !windowClass.IsSubclassOf(typeof(BaseWindow)))
            {
                return null;
            }
            window = (BaseWindow)Activator.CreateInstance(windowClass);
            windows.Add(type, window);
        }
        return window;
    }

    /// <summary>
    /// Shows the window, building its view on first use, and returns it; an open window is just returned.
    /// </summary>
    public BaseWindow OpenWindow(WindowType type, AnimationDirection dir = AnimationDirection.None, float time = 0.2f)
    {
        BaseWindow window = GetWindow(type);
        if (window == null)
        {
            Debug.LogError("No window class for " + type);
            return null;
        }
        if (window.IsVisible())
        {
            return window;
        }
        if (window.View == null && !window.Load(GetLayer(window.Layer)))
        {
            return null;
        }

        // A view may come back from a close animation moved or scaled away.
        Transform view = window.View;
        view.localScale = Vector3.one;
        view.localPosition = Vector3.zero;
        if (dir == AnimationDirection.RightToLeft)
        {
            view.localPosition = new Vector3(2000, 0, 0);
        }
        else if (dir == AnimationDirection.LeftToRight)
        {
            view.localPosition = new Vector3(-2000, 0, 0);
        }
        window.Show();
        if (dir == AnimationDirection.RightToLeft || dir == AnimationDirection.LeftToRight)
        {
            AnimationMgr.Instance.GotoCenter(view, time);
        }
        return window;
    }

    /// <summary>
    /// Closes an open window: OnDisable, the close animation, then hide; a window that is not
    /// resident is then destroyed and made again on the next open. Does nothing if it is not open.
    /// </summary>
    public void CloseWindow(WindowType type, AnimationDirection dir = AnimationDirection.None, float time = 0.2f)
    {
        BaseWindow window;
        if (!windows.TryGetValue(type, out window) || !window.IsVisible())
        {
            return;
        }
        if (!window.IsResident)
        {
            windows.Remove(type);
        }
        window.Hide();

        Transform view = window.View;
        switch (dir)
        {
            case AnimationDirection.ScaleToSmall:
                AnimationMgr.Instance.CloseWindowAnimation(view, () => FinishClose(window));
                break;
            case AnimationDirection.LeftToRight:
                AnimationMgr.Instance.LeftToRight(view);
                StartCoroutine(FinishCloseLater(window, 0.3f));
                break;
            case AnimationDirection.RightToLeft:
                AnimationMgr.Instance.RightToLeft(view);
                StartCoroutine(FinishCloseLater(window, 0.3f));
                break;
            default:
                FinishClose(window);
                break;
        }
    }

    void Update()
    {
        // A copy, since a window's Update may open or close windows.
        foreach (BaseWindow window in new List<BaseWindow>(windows.Values))
        {
            if (window.IsVisible())
            {
                window.Update(Time.deltaTime);
            }
        }
    }

    /// <summary>
    /// Waits out AnimationMgr's 0.3 s slide, which has no callback.
    /// </summary>
    IEnumerator FinishCloseLater(BaseWindow window, float delay)
    {
        yield return new WaitForSeconds(delay);
        FinishClose(window);
    }

    void FinishClose(BaseWindow window)
    {
        // Opened again while the close animation ran.
        if (window.IsVisible())
        {
            return;
        }
        window.View.gameObject.SetActive(false);
        if (!window.IsResident)
        {
            window.Unload();
        }
    }

    Transform GetLayer(ScenesType scenesType)
    {
        if (noneLayer == null)
        {
            GameObject root = new GameObject("UIRoot", typeof(RectTransform));
            DontDestroyOnLoad(root);
            noneLayer = new GameObject(ScenesType.None.ToString(), typeof(RectTransform)).transform;
            noneLayer.SetParent(root.transform, false);
            tipsLayer = new GameObject(ScenesType.Tips.ToString(), typeof(RectTransform)).transform;
            tipsLayer.SetParent(root.transform, false);
        }
        return scenesType == ScenesType.Tips ? tipsLayer : noneLayer;
    }
}
