/*
 * Lets the player pan the camera between screens. Awake opens the left/right window, registers
 * this object as the shared screen handler, calls the window's Init with (2, 1) and places the
 * camera at xlist[0]. The window reference is not kept. LeftScreen and RightScreen tween the
 * camera over one second to xlist[current - 1]. OnDestroy clears scheduled events and closes the
 * left/right and equipment windows.
 */
using DG.Tweening;
using Game;
using System.Collections.Generic;
using UnityEngine;

namespace Level13
{
    public class Mgr : SingletonMono<Mgr>, ILeftRightScreen
    {
        /// <summary>
        /// Holds the camera x for each screen, indexed by screen number minus one. Screen 1 uses
        /// xlist[0] and screen 2 uses xlist[1].
        /// </summary>
        public List<float> xlist;
        public override void Awake()
        {
            base.Awake();
            LeftRightWindow leftRightWindow = (LeftRightWindow)MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.LeftRightWindow, AnimationDirection.None, 0.2f);
            StaticConstVariable.leftRightScreen = this;
            leftRightWindow.Init(2, 1);
            Camera.main.transform.position = new Vector3(xlist[0], Camera.main.transform.position.y, Camera.main.transform.position.z);
        }
        public void LeftScreen(int current)
        {
            Camera.main.transform.DOMove(new Vector3(xlist[current - 1], Camera.main.transform.position.y, Camera.main.transform.position.z), 1f);
        }

        public void RightScreen(int current)
        {
            Camera.main.transform.DOMove(new Vector3(xlist[current - 1], Camera.main.transform.position.y, Camera.main.transform.position.z), 1f);
        }

        private void OnDestroy()
        {
            MonoSingleton<ModuleManager>.Instance.timeManager.RemoveEvent();
            MonoSingleton<ModuleManager>.Instance.windowManager.CloseWindow(WindowType.LeftRightWindow, AnimationDirection.None, 0.2f);
            MonoSingleton<ModuleManager>.Instance.windowManager.CloseWindow(WindowType.EquitmentWindow, AnimationDirection.None, 0.2f);
        }
    }
}
