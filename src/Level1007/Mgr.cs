/*
 * Lets the player pan the camera between screens and keeps the left/right window's current screen
 * in step. Awake opens the window, registers this object as the shared screen handler, calls the
 * window's Init with (2, 1) and places the camera at xlist[0]. Each move tweens the camera over
 * one second to xlist[current - 1] and writes current to the window. MoveScreen2 also calls the
 * window's ButtonActive for that screen, but only once the tween has finished. OnDestroy clears
 * scheduled events and closes both windows.
 */
using DG.Tweening;
using Game;
using System.Collections.Generic;
using UnityEngine;
namespace Level1007
{
    public class Mgr : SingletonMono<Mgr>, ILeftRightScreen
    {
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
            // Writes the target screen to the window as soon as the tween starts, before the
            // camera arrives.
            EnergyWindow.current = current;
        }

        public void MoveScreen2(int current)
        {
            // Setting onComplete directly means ButtonActive runs only after the one-second move
            // ends. The window's current value is already updated by then.
            Camera.main.transform.DOMove(new Vector3(xlist[current - 1], Camera.main.transform.position.y, Camera.main.transform.position.z), 1f).onComplete = () =>
            {
                EnergyWindow.ButtonActive(current);
            };
            EnergyWindow.current = current;
        }

        public void RightScreen(int current)
        {
            Camera.main.transform.DOMove(new Vector3(xlist[current - 1], Camera.main.transform.position.y, Camera.main.transform.position.z), 1f);

            EnergyWindow.current = current;
        }

        private void OnDestroy()
        {
            MonoSingleton<ModuleManager>.Instance.timeManager.RemoveEvent();
            MonoSingleton<ModuleManager>.Instance.windowManager.CloseWindow(WindowType.LeftRightWindow, AnimationDirection.None, 0.2f);
            MonoSingleton<ModuleManager>.Instance.windowManager.CloseWindow(WindowType.EquitmentWindow, AnimationDirection.None, 0.2f);
        }
    }
}
