/*
 * Two-screen level: the camera slides sideways between the x positions in xlist. Awake opens a
 * LeftRightWindow and initialises it with 2. The class registers itself as
 * StaticConstVariable.leftRightScreen, and LeftScreen and RightScreen take a 1-based screen
 * number. OnDestroy removes timer events and closes the windows.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

namespace Level1002
{
    public class Mgr : SingletonMono<Mgr>, ILeftRightScreen
    {
        public List<float> xlist;

        public LeftRightWindow EnergyWindow;

        public override void Awake()
        {
            base.Awake();

            EnergyWindow = (LeftRightWindow)MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.LeftRightWindow);
            StaticConstVariable.leftRightScreen = this;
            EnergyWindow.Init(2);
            // Starts on the first screen, keeping the camera's y and z.
            Camera.main.transform.position = new Vector3(xlist[0], Camera.main.transform.position.y, Camera.main.transform.position.z);
        }

        public void LeftScreen(int current)
        {
            // current is 1-based: current 2 tweens to xlist[1] over 1 second, and RightScreen does
            // the same.
            Camera.main.transform.DOMove(new Vector3(xlist[current - 1], Camera.main.transform.position.y, Camera.main.transform.position.z), 1);
        }

        public void RightScreen(int current)
        {
            Camera.main.transform.DOMove(new Vector3(xlist[current - 1], Camera.main.transform.position.y, Camera.main.transform.position.z), 1);
        }

        private void OnDestroy()
        {
            //移除event
            MonoSingleton<ModuleManager>.Instance.timeManager.RemoveEvent();

            MonoSingleton<ModuleManager>.Instance.windowManager.CloseWindow(WindowType.LeftRightWindow);
            MonoSingleton<ModuleManager>.Instance.windowManager.CloseWindow(WindowType.EquitmentWindow);
        }
    }
}
