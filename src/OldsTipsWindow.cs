/// <summary>
/// Age-rating notice, opened from the splash and from the home menu; QuitBtn closes it.
/// </summary>
public class OldsTipsWindow : BaseWindow
{
    public OldsTipsWindow()
    {
        selfType = WindowType.OldsTipsWindow;
        scenesType = ScenesType.Tips;
        resident = false;
        resName = "OldsTipsWindow/OldsTipsWindow";
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        ModuleManager.Instance.animationManager.OpenWindowAnimation(Helper.TransformHelper.FindChildByName(transform, "BG"));
    }

    protected override void RegisterUIEvent()
    {
        base.RegisterUIEvent();
        for (int i = 0; i < buttonList.Length; i++)
        {
            switch (buttonList[i].name)
            {
                case "QuitBtn":
                    buttonList[i].onClick.AddListener(() =>
                    {
                        // No close animation: the splash can open this under the paused privacy
                        // dialog, and the scale-down tween runs on scaled time.
                        CloseMyself(AnimationDirection.None);
                    });
                    break;
                default:
                    break;
            }
        }
    }
}
