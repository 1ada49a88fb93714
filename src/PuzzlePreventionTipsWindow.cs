using UnityEngine;

/// <summary>
/// Tells a minor that play is not allowed now. PuzzlePreventionHelp opens it again every check, so
/// it offers no way back into the game: EnterBtn quits.
/// </summary>
public class PuzzlePreventionTipsWindow : BaseWindow
{
    public PuzzlePreventionTipsWindow()
    {
        selfType = WindowType.PuzzlePreventionTipsWindow;
        scenesType = ScenesType.Tips;
        resident = true;
        resName = "PuzzlePreventionSystem/PuzzlePreventionTipsWindow";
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
                case "EnterBtn":
                    buttonList[i].onClick.AddListener(() =>
                    {
                        Application.Quit();
                    });
                    break;
                default:
                    break;
            }
        }
    }
}
