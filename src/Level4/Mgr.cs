/*
 * Level singleton. On Awake it registers itself as StaticConstVariable.leftRightScreen and opens
 * the LeftRightWindow. LeftScreen and RightScreen pan the main camera to x = -5.4 or 5.4 over one
 * second, keeping y and z and ignoring the index. OnDestroy calls RemoveEvent on the time manager
 * and closes the LeftRightWindow and EquitmentWindow.
 */
using DG.Tweening;
using UnityEngine;

namespace Level4
{
    public class Mgr : SingletonMono<Mgr>,ILeftRightScreen
    {

        public override void Awake()
        {
            base.Awake();
            Init();
        }

        public void Init()
        {
            StaticConstVariable.leftRightScreen = this;
            LeftRightWindow window = ModuleManager.Instance.windowManager.OpenWindow(WindowType.LeftRightWindow,AnimationDirection.None,0.2f) as LeftRightWindow;
        }
        public void LeftScreen(int current)
        {
            // Only x is tweened; y and z are copied from the camera's current position.
            Camera.main.transform.DOMove(new Vector3(-5.4f, Camera.main.transform.position.y,
                Camera.main.transform.position.z),1f);
        }

        public void RightScreen(int current)
        {
            Camera.main.transform.DOMove(new Vector3(5.4f, Camera.main.transform.position.y,
                Camera.main.transform.position.z),1f);
        }

        private void OnDestroy()
        {
            ModuleManager.Instance.timeManager.RemoveEvent();
            ModuleManager.Instance.windowManager.CloseWindow(WindowType.LeftRightWindow,AnimationDirection.None,0.2f);
            ModuleManager.Instance.windowManager.CloseWindow(WindowType.EquitmentWindow,AnimationDirection.None,0.2f);
        }
    }
}
