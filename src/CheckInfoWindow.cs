/*
 * A popup on the tips layer that shows one sprite and closes itself when "YesBtn" is pressed. The
 * constructor fills in the BaseWindow settings: window type, layer, non-resident, and prefab path.
 * OnEnable plays the shared opening animation on the child "BG". Init sets the "Sprite" child's
 * image, looked up under this window's transform.
 */
using Helper;
using UnityEngine;
using UnityEngine.UI;

public class CheckInfoWindow : BaseWindow
{
    public CheckInfoWindow()
    {
        selfType = WindowType.CheckInfoWindow;
        scenesType = ScenesType.Tips;
        resident = false;
        resName = "CheckInfoWindow/CheckInfoWindow";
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
        ModuleManager.Instance.animationManager.OpenWindowAnimation(TransformHelper.FindChildByName(transform, "BG"), null, true);

    }

    protected override void OnRemoveListener()
    {
        base.OnRemoveListener();

    }

    protected override void RegisterUIEvent()
    {
        base.RegisterUIEvent();
        // Buttons are matched by GameObject name, so renaming "YesBtn" in the prefab leaves it
        // with no handler.
        for (int i = 0; i < buttonList.Length; i++)
        {
            var item = buttonList[i];
            switch (item.name)
            {
                //同意
                case "YesBtn":
                    {
                        item.onClick.AddListener(
                            () =>
                            {
                                CloseMyself(AnimationDirection.ScaleToSmall, 0.2f);
                            }
                        );
                    }
                    break;

            }
        }
    }

    public void Init(Sprite sprite)
    {
        // The child is found by name on every call, so a prefab without an Image on a child called
        // "Sprite" makes this throw.
        TransformHelper.FindChildByName(transform, "Sprite").GetComponent<Image>().sprite = sprite;
    }

}
