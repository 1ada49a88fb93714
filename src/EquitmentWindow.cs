/*
 * Builds the equipment bag UI. Each CreateEquiptment overload clones a template child from the
 * window into "Container", activates the clone, initialises its UI component and returns that
 * component. BaseEquipt uses the "Item" template and EquiptNode uses "Item2". The EquiptNode
 * overload also rebuilds the layout at once so the clone has its slot position. When playAnim is
 * true, it flies the clone's first child from the equipment's on-screen position into the slot and
 * then fades the slot image in. CloseBag hides the container while the window itself stays open.
 */
using DG.Tweening;
using Helper;
using UnityEngine;
using UnityEngine.UI;

public class EquitmentWindow : BaseWindow
{
    public EquitmentWindow()
    {
        selfType = WindowType.EquitmentWindow;
        scenesType = ScenesType.None;
        resident = false;
        resName = "EquitmentWindow/EquitmentWindow";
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

    }

    /// <summary>
    /// 生成装备
    /// </summary>
    public UIBaseEquipt CreateEquiptment(BaseEquipt equipt, bool playAnim = true)
    {
        var content = TransformHelper.FindChildByName(transform, "Container");

        // The template is copied with its own state, so the clone is activated explicitly below.
        var item = GameObject.Instantiate(TransformHelper.FindChildByName(transform, "Item").gameObject);
        item.transform.SetParent(content, false);



        item.gameObject.SetActive(true);



        item.GetComponentInChildren<UIBaseEquipt>().Init(equipt);
        // The component is looked up a second time for the return value; it is the same instance
        // that was just initialised.
        return item.GetComponentInChildren<UIBaseEquipt>();
    }

    /// <summary>
    /// 生成装备
    /// </summary>
    public UiEquiptNode CreateEquiptment(EquiptNode equipt, bool playAnim = true)
    {
        var content = TransformHelper.FindChildByName(transform, "Container");

        var item = GameObject.Instantiate(TransformHelper.FindChildByName(transform, "Item2").gameObject);
        item.transform.SetParent(content, false);
        item.gameObject.SetActive(true);

        //强制刷新content的大小
        LayoutRebuilder.ForceRebuildLayoutImmediate(content.GetComponent<RectTransform>());
        //手动刷新后，获取到的UIEquipt
        var uiEquit = item.GetComponentInChildren<UiEquiptNode>();
        uiEquit.Init(equipt);

        if (playAnim)
        {
            Image img = item.GetComponent<Image>();
            // The slot background starts fully transparent and only appears after the flight
            // animation.
            img.color = new Color(0, 0, 0, 0);

            var cloneAnim = item.transform.GetChild(0);
            // The scene object's world position is converted to screen space, so the clone starts
            // over the item on screen. It then tweens its local position to zero, the slot, in 0.5
            // s.
            cloneAnim.position = Camera.main.WorldToScreenPoint(equipt.transform.position);
            // The fade to white starts only when the move completes, so the whole effect takes 0.5
            // s + 0.5 s = 1 s.
            cloneAnim.DOLocalMove(Vector3.zero, 0.5f).onComplete = (() =>
              {
                  //监听Local位移完成后，渐变为白色
                  img.DOColor(Color.white, 0.5f).onComplete = (() =>
                  {
                  });
              });
        }
        return item.GetComponentInChildren<UiEquiptNode>();
    }

    public void CloseBag()
    {
        var content = TransformHelper.FindChildByName(transform, "Container");
        // Only "Container" is hidden, so later CreateEquiptment calls still add items under a
        // hidden parent.
        content.gameObject.SetActive(false);
    }
}
