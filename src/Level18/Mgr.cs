/*
 * Level singleton with no screen handling. On destruction, it clears scheduled time events and
 * closes the equipment window.
 */
using Helper;
using UnityEngine;
using UnityEngine.SceneManagement;
namespace Level18
{
    public class Mgr : SingletonMono<Mgr>{


        public override void Awake()
        {
            base.Awake();
        }
        
        private void OnDestroy()
        {
            MonoSingleton<ModuleManager>.Instance.timeManager.RemoveEvent();
            MonoSingleton<ModuleManager>.Instance.windowManager.CloseWindow(WindowType.EquitmentWindow, AnimationDirection.None, 0.2f);
        }

    }
}
