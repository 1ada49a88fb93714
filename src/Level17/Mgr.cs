/*
 * Same two-screen camera controller as in Level16. Awake opens the left/right window, registers
 * this object as the shared screen handler, sets current to 1 and snaps the camera to xlist[0].
 * LeftScreen and RightScreen store the 1-based screen number and tween the camera there over 1
 * second. OnDestroy clears scheduled time events and closes the left/right and equipment windows.
 */
using DG.Tweening;
using Helper;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Level17
{
    public class Mgr : SingletonMono<Mgr>,ILeftRightScreen
    {
        /// <summary>
        /// Camera x for each screen: screen n uses xlist[n-1], so two entries are needed for
        /// Init(2, current).
        /// </summary>
        public List<float> xlist;
        public int current;
        public override void Awake()
        {
            base.Awake();
            var leftRightWindow = (LeftRightWindow)MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.LeftRightWindow, AnimationDirection.None, 0.2f);
            StaticConstVariable.leftRightScreen = this;
            current = 1;
            leftRightWindow.Init(2, current);
            Camera.main.transform.position = new(xlist[current - 1], Camera.main.transform.position.y, Camera.main.transform.position.z);
        }

        public void LeftScreen(int current)
        {
            this.current = current;
            // Stores current before the tween runs, so it reflects the target screen at once.
            // RightScreen has the identical body.
            Camera.main.transform.DOMove(new(xlist[current - 1], Camera.main.transform.position.y, Camera.main.transform.position.z), 1);
        }

        public void RightScreen(int current)
        {
            this.current = current;
            Camera.main.transform.DOMove(new(xlist[current - 1], Camera.main.transform.position.y, Camera.main.transform.position.z), 1);
        }

        private void OnDestroy()
        {
            MonoSingleton<ModuleManager>.Instance.timeManager.RemoveEvent();
            MonoSingleton<ModuleManager>.Instance.windowManager.CloseWindow(WindowType.LeftRightWindow, AnimationDirection.None, 0.2f);
            MonoSingleton<ModuleManager>.Instance.windowManager.CloseWindow(WindowType.EquitmentWindow, AnimationDirection.None, 0.2f);
        }

    }
}
