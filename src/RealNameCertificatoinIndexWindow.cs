/// <summary>
/// Real-name notice shown at start while the player is not certified; CertificationBtn leads to
/// the entry form, RealNameCertificatonWindow.
/// </summary>
public class RealNameCertificatoinIndexWindow : BaseWindow
{
    public RealNameCertificatoinIndexWindow()
    {
        selfType = WindowType.RealNameCertificatoinIndexWindow;
        scenesType = ScenesType.Tips;
        resident = true;
        resName = "PuzzlePreventionSystem/RealNameCertificatoinIndexWindow";
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // Plays the open animation on the child named BG, which FindChildByName finds at any
        // depth, inactive or not; with no such child, null is passed.
        ModuleManager.Instance.animationManager.OpenWindowAnimation(Helper.TransformHelper.FindChildByName(transform, "BG"));
    }

    protected override void RegisterUIEvent()
    {
        base.RegisterUIEvent();
        // Buttons are wired by their GameObject name, so a button whose name matches no case gets
        // no listener.
        for (int i = 0; i < buttonList.Length; i++)
        {
            switch (buttonList[i].name)
            {
                case "CertificationBtn":
                    buttonList[i].onClick.AddListener(() =>
                    {
                        // Closes with no animation before opening the entry form, so this notice
                        // is gone as the form appears.
                        CloseMyself(AnimationDirection.None);
                        ModuleManager.Instance.windowManager.OpenWindow(WindowType.RealNameCertificatonWindow);
                    });
                    break;
                default:
                    break;
            }
        }
    }
}
