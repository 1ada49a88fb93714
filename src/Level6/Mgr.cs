/*
 * Sets up a two-screen level: on wake it opens the left/right window, registers itself as the
 * screen handler and inits the window with 2 and 1. LeftScreen and RightScreen slide the main
 * camera to x = -5 or 7 over one second and move the character, and destroying the object clears
 * scheduled events and closes both windows.
 */
using UnityEngine;
using DG.Tweening;

namespace Level6
{
	public class Mgr : SingletonMono<Mgr>, ILeftRightScreen
	{
		public Level3.Me me;

		public override void Awake()
		{
			base.Awake();
			LeftRightWindow window = (LeftRightWindow)ModuleManager.Instance.windowManager.OpenWindow(WindowType.LeftRightWindow, AnimationDirection.None, 0.2f);
			StaticConstVariable.leftRightScreen = this;
			window.Init(2, 1);
		}

		public void LeftScreen(int current)
		{
			Camera.main.transform.DOMove(new Vector3(-5, Camera.main.transform.position.y, Camera.main.transform.position.z), 1);
			me.GotoLeft();
		}

		public void RightScreen(int current)
		{
			Camera.main.transform.DOMove(new Vector3(7, Camera.main.transform.position.y, Camera.main.transform.position.z), 1);
			me.GotoRight();
		}

		private void OnDestroy()
		{
			ModuleManager.Instance.timeManager.RemoveEvent();
			ModuleManager.Instance.windowManager.CloseWindow(WindowType.LeftRightWindow, AnimationDirection.None, 0.2f);
			ModuleManager.Instance.windowManager.CloseWindow(WindowType.EquitmentWindow, AnimationDirection.None, 0.2f);
		}
	}
}
