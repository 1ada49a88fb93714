/*
 * Level singleton. On Awake it registers itself as StaticConstVariable.leftRightScreen, opens the
 * LeftRightWindow and plays both boss idle states on the GameAnimationMgr animator. LeftScreen and
 * RightScreen pan the camera to x = -5 or 5 over one second and walk the character the same way;
 * the index argument is ignored. OnDestroy calls RemoveEvent on the time manager and closes the
 * windows this level opens.
 */
using DG.Tweening;
using UnityEngine;

namespace Level3
{
    public class Mgr : SingletonMono<Mgr>,ILeftRightScreen
    {
        public Me me;
        public Money money;
        public override void Awake()
        {
            base.Awake();
            Init();
        }

        public void Init()
        {
            StaticConstVariable.leftRightScreen = this;
            LeftRightWindow window = ModuleManager.Instance.windowManager.OpenWindow(WindowType.LeftRightWindow,AnimationDirection.None,0.2f) as LeftRightWindow;
            
            SingletonMono<GameAnimationMgr>.Instance.GetComponent<Animator>().Play("Boss1_Idle");
            SingletonMono<GameAnimationMgr>.Instance.GetComponent<Animator>().Play("Boss2_Idle");
        }
        public void LeftScreen(int current)
        {
            // Only x changes. Y and z are read from the camera, so the pan stays on its plane.
            Camera.main.transform.DOMove(new Vector3(-5, Camera.main.transform.position.y,
                Camera.main.transform.position.z),1f);
            me.GotoLeft();
        }

        public void RightScreen(int current)
        {
            Camera.main.transform.DOMove(new Vector3(5, Camera.main.transform.position.y,
                Camera.main.transform.position.z),1f);
            me.GotoRight();
        }


        private void OnDestroy()
        {
            // Runs when the level object is destroyed, so the timer events and the two windows do
            // not outlive the level.
            ModuleManager.Instance.timeManager.RemoveEvent();
            ModuleManager.Instance.windowManager.CloseWindow(WindowType.LeftRightWindow,AnimationDirection.None,0.2f);
            ModuleManager.Instance.windowManager.CloseWindow(WindowType.EquitmentWindow,AnimationDirection.None,0.2f);
        }
    }
}
