/*
 * Lets the player pan the camera between screens. Awake opens the left/right window and registers
 * this object as the shared screen handler. It then calls the window's Init with (2, 1) and places
 * the camera at the first x position. LeftScreen and RightScreen both tween the camera over one
 * second to the x stored for the given 1-based screen number. OnDestroy clears scheduled events on
 * the time manager and closes the left/right and equipment windows.
 */
using DG.Tweening;
using Game;
using Ins;
using System.Collections.Generic;
using UnityEngine;
namespace Level1006
{
    public class Mgr : SingletonMono<Mgr>, ILeftRightScreen
    {
        /// <summary>
        /// Holds the camera x for each screen, indexed by screen number minus one, so screen 2 uses
        /// xlist[1]. Awake reads xlist[0], so the list must have at least one entry.
        /// </summary>
        public List<float> xlist;
        public LeftRightWindow EnergyWindow;
        public override void Awake()
        {
            base.Awake();
            EnergyWindow = (LeftRightWindow)MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.LeftRightWindow, AnimationDirection.None, 0.2f);
            StaticConstVariable.leftRightScreen = this;

            EnergyWindow.Init(2, 1);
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
