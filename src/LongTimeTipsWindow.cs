/*
 * Defines the resident tips window shown when a non-minor player's accumulated online time passes
 * the limit. It pops its BG child in on enable and quits the application when EnterBtn is clicked.
 * Callers open it through the window manager and then call Init to fill in the message.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class LongTimeTipsWindow : BaseWindow
{
    public LongTimeTipsWindow()
    {
        selfType = WindowType.LongTimeTipsWindow;//窗口类型
        scenesType = ScenesType.Tips; //窗口跟随的场景
        resident = true;//窗口是否常驻，不会跟着场景转换，需要我们手动销毁
        resName = "PuzzlePreventionSystem/LongTimeTipsWindow";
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
        ModuleManager.Instance.animationManager.OpenWindowAnimation(Helper.TransformHelper.FindChildByName(transform, "BG"));
    }
    protected override void OnRemoveListener()
    {
        base.OnRemoveListener();
    }
    protected override void RegisterUIEvent()
    {
        base.RegisterUIEvent();
        // Buttons are matched by GameObject name, and any button other than EnterBtn gets no
        // listener.
        for (int i = 0; i < buttonList.Length; i++)
        {
            switch (buttonList[i].name)
            {
                case "EnterBtn":
                    buttonList[i].onClick.AddListener
                        (
                            () =>
                            {
                                Application.Quit();
                            }
                        );
                    break;
                default:
                    break;
            }
        }
    }

    public void Init()
    {
        // The next allowed login shown is the current local time plus 10 minutes, split into year,
        // month, day, hour, minute and second for the message template.
        System.DateTime NextLoginTime = System.DateTime.Now.AddMinutes(10);
        Helper.TransformHelper.FindChildByName(transform, "Content").GetComponent<Text>().text = string.Format("您已在线超过7小时，根据健康系统规定，您下次可登录的时间为{0}年{1}月{2}日{3}时{4}分{5}秒，请您合理安排好游戏时间。", NextLoginTime.Year, NextLoginTime.Month, NextLoginTime.Day, NextLoginTime.Hour, NextLoginTime.Minute, NextLoginTime.Second);
    }
}
