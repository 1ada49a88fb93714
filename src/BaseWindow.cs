using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base of every window. A plain object that WindowManager creates once per WindowType; its view is
/// the prefab resName, loaded on the first open. Subclasses set the four settings in their
/// constructor and override the hooks.
/// </summary>
public class BaseWindow
{
    protected WindowType selfType;
    /// <summary>
    /// Layer the view goes under: Tips draws above None.
    /// </summary>
    protected ScenesType scenesType;
    /// <summary>
    /// A resident window is only hidden on close; any other is destroyed and built again next time.
    /// </summary>
    protected bool resident;
    protected string resName;
    protected Transform transform;
    protected Button[] buttonList;

    bool visible;

    internal ScenesType Layer => scenesType;
    internal bool IsResident => resident;
    internal Transform View => transform;

    /// <summary>
    /// Runs once, after transform and buttonList are set.
    /// </summary>
    protected virtual void Awake()
    {
    }

    /// <summary>
    /// Runs once per window object, after Awake: wire the buttons here.
    /// </summary>
    protected virtual void RegisterUIEvent()
    {
    }

    protected virtual void OnAddListener()
    {
    }

    protected virtual void OnRemoveListener()
    {
    }

    /// <summary>
    /// Runs each time the window is shown.
    /// </summary>
    protected virtual void OnEnable()
    {
    }

    /// <summary>
    /// Runs each time the window is closed, before the close animation.
    /// </summary>
    protected virtual void OnDisable()
    {
    }

    /// <summary>
    /// Runs every frame while the window is open.
    /// </summary>
    public virtual void Update(float deltaTime)
    {
    }

    public bool IsVisible()
    {
        return visible;
    }

    protected void CloseMyself(AnimationDirection dir, float time = 0.2f)
    {
        MonoSingleton<ModuleManager>.Instance.windowManager.CloseWindow(selfType, dir, time);
    }

    /// <summary>
    /// Instantiates the view under parent and runs the one-time hooks; false when the prefab is missing.
    /// </summary>
    internal bool Load(Transform parent)
    {
        GameObject prefab = MonoSingleton<ResManager>.Instance.LoadWindow(resName);
        if (prefab == null)
        {
            Debug.LogError("Window view not found: " + resName);
            return false;
        }
        transform = Object.Instantiate(prefab, parent).transform;
        buttonList = transform.GetComponentsInChildren<Button>(true);
        Awake();
        RegisterUIEvent();
        OnAddListener();
        return true;
    }

    internal void Show()
    {
        visible = true;
        transform.gameObject.SetActive(true);
        transform.SetAsLastSibling();
        OnEnable();
    }

    internal void Hide()
    {
        visible = false;
        OnDisable();
    }

    internal void Unload()
    {
        OnRemoveListener();
        Object.Destroy(transform.gameObject);
    }
}
