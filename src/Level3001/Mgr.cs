/*
 * Level singleton that only acts in OnDestroy: it calls RemoveEvent on the time manager and closes
 * the EquitmentWindow.
 */
using UnityEngine;

namespace Level3001
{
    public class Mgr : SingletonMono<Mgr>
    {
        public override void Awake()
        {
            base.Awake();
        }

        private void OnDestroy()
        {
            ModuleManager.Instance.timeManager.RemoveEvent();
            ModuleManager.Instance.windowManager.CloseWindow(WindowType.EquitmentWindow,AnimationDirection.None,0.2f);
        }
    }
}
