/*
 * Level 2 scene manager that opens the left/right window on Start and registers itself as the
 * shared ILeftRightScreen. Screen switches then slide the main camera to x = -5 or x = 5 over one
 * second, keeping its y and z. On destruction it clears pending timeManager events and closes both
 * level windows.
 */
using DG.Tweening;
using UnityEngine;
namespace Level2{
    public class Mgr : SingletonMono<Mgr> , ILeftRightScreen
    {
        public TwoDProgress TwoDProgress;
        public override void Awake()
        {
            base.Awake();
        }
        void Start()
        {
            LeftRightWindow window = (LeftRightWindow)ModuleManager.Instance.windowManager.OpenWindow(WindowType.LeftRightWindow, AnimationDirection.None, 0.2f);
            StaticConstVariable.leftRightScreen = this;
           
        }

        public void LeftScreen(int current)
        {
            // The page index is not used here, so left always means x = -5.
            Camera.main.transform.DOMove(new Vector3(-5f, Camera.main.transform.position.y, Camera.main.transform.position.z), 1f);
        }

        public void RightScreen(int current)
        {
            Camera.main.transform.DOMove(new Vector3(5f, Camera.main.transform.position.y, Camera.main.transform.position.z), 1f);
        }

        private void OnDestroy()
        {
            ModuleManager.Instance.timeManager.RemoveEvent();
            ModuleManager.Instance.windowManager.CloseWindow(WindowType.LeftRightWindow, AnimationDirection.None, 0.2f);
            ModuleManager.Instance.windowManager.CloseWindow(WindowType.EquitmentWindow, AnimationDirection.None, 0.2f);
        }
    }
}
