/*
 * Level singleton that exposes the player to RoadCtrl. On destroy it calls RemoveEvent on the time
 * manager and closes the LeftRightWindow and EquitmentWindow.
 */
using UnityEngine;

namespace Level5
{
    public class Mgr : SingletonMono<Mgr>
    {
        public Me me;

        private void OnDestroy()
        {
            ModuleManager.Instance.timeManager.RemoveEvent();
            ModuleManager.Instance.windowManager.CloseWindow(WindowType.LeftRightWindow,AnimationDirection.None,0.2f);
            ModuleManager.Instance.windowManager.CloseWindow(WindowType.EquitmentWindow,AnimationDirection.None,0.2f);
        }
    }
}
