/*
 * Level singleton for dumpling making. Start opens the left/right window and registers as the
 * screen handler. LeftScreen and RightScreen tween the camera over 1 second to xPos[current-1]
 * without storing the screen. Update fills the progress bar at 0.01 per second while the game is
 * not over, on top of what plating adds. Once the bar is full, Update picks a result from the
 * dumpling count in CallBackClass.
 */
using DG.Tweening;
using Helper;
using UnityEngine;
using UnityEngine.SceneManagement;
namespace Level19
{
    public class Mgr : SingletonMono<Mgr>, ILeftRightScreen
    {
        public TwoDProgress TwoDProgress;
        public override void Awake()
        {
            base.Awake();
        }

        private void Start()
        {
            var leftRightWindow = (LeftRightWindow)MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.LeftRightWindow, AnimationDirection.None, 0.2f);
            StaticConstVariable.leftRightScreen = this;
        }

        /// <summary>
        /// Camera x for each screen; screen 1 uses xPos[0].
        /// </summary>
        public System.Collections.Generic.List<float> xPos;

        public void LeftScreen(int current)
        {
            Camera.main.transform.DOMove(new(xPos[current - 1], Camera.main.transform.position.y, Camera.main.transform.position.z), 1);
        }

        

        public void RightScreen(int current)
        {
            Camera.main.transform.DOMove(new(xPos[current - 1], Camera.main.transform.position.y, Camera.main.transform.position.z), 1);
        }

        private void OnDestroy()
        {
            MonoSingleton<ModuleManager>.Instance.timeManager.RemoveEvent();
            MonoSingleton<ModuleManager>.Instance.windowManager.CloseWindow(WindowType.LeftRightWindow, AnimationDirection.None, 0.2f);
            MonoSingleton<ModuleManager>.Instance.windowManager.CloseWindow(WindowType.EquitmentWindow, AnimationDirection.None, 0.2f);
        }


        private void Update()
        {
            if(StaticConstVariable.baseLevelMgr.GameState == GameState.GameOver)
            {
                return;
            }
            // The bar alone takes 100 seconds to fill at 0.01 per second. Each plated dumpling
            // adds 0.02, worth about 2 seconds.
            SingletonMono<Mgr>.Instance.TwoDProgress.UpdateProgressByPercent(0.01f * Time.deltaTime);
            // Grading: exactly 5 dumplings reports Victory1, 6 or more reports Victory2, and 0 to
            // 4 report Victory0. For example, 3 plated dumplings yield Victory0.
            if (TwoDProgress.isFull)
            {
                if (SingletonMono<CallBackClass>.Instance.makeDumplingsCount == 5)
                {
                    StaticConstVariable.baseLevelMgr.GameResultAction(GameResult.Victory1);
                } 
                else if(SingletonMono<CallBackClass>.Instance.makeDumplingsCount >= 6)
                {
                    StaticConstVariable.baseLevelMgr.GameResultAction(GameResult.Victory2);
                } else
                {
                    StaticConstVariable.baseLevelMgr.GameResultAction(GameResult.Victory0);
                }
            }
        }
    }
}
