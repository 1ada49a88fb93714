/*
 * Camera controller for a two-screen level. Awake opens the left/right window, registers itself as
 * the shared left/right handler, and snaps the camera to xlist[0] for screen 1. LeftScreen and
 * RightScreen store current and tween the camera over 1 second to xlist[current-1]. CallBackClass
 * reads current to decide whether a pan is needed. OnDestroy clears scheduled events and closes
 * both windows.
 */
using DG.Tweening;
using Helper;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Level16
{
    public class Mgr : SingletonMono<Mgr>,ILeftRightScreen
    {
        /// <summary>
        /// Camera x position for each screen, indexed by screen number minus one. It needs at least
        /// 2 entries for the window's two screens.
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
            // Snaps the camera instead of tweening, so the level opens already on screen 1.
            Camera.main.transform.position = new(xlist[current - 1], Camera.main.transform.position.y, Camera.main.transform.position.z);
        }

        public void LeftScreen(int current)
        {
            // current is stored at once, before the tween ends, so readers see the target screen
            // immediately. Both directions share this body, and only the screen number picks the
            // x.
            this.current = current;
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
