/*
 * Handles animation callbacks for a two-view level, each adding time to the shared Mgr clock. The
 * tea callbacks alternate the cup and teapot colliders for a limited number of pours, and a second
 * lamp action loses the level. Mgr opens the left-right window, registers itself as
 * StaticConstVariable.leftRightScreen, and pans the camera between x -5 and 5. Its Victory shows
 * the closing speech before reporting the win.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG;
using DG.Tweening;
namespace Level29
{
    public class CallBackClass : MonoBehaviour
    {
        public GameObject cup;
        public GameObject teapotCollider;
        public GameObject teapotLastCollider;
        /// <summary>
        /// Pours left, starting at 3. pour_tea lowers it, and drink_tea reads it to choose which
        /// teapot collider to enable.
        /// </summary>
        int pourTeaTime = 3;
        public int me_play_lamp_count;
        public void mom_comb_bookshelf(string animationClipName, RaycastHit2D hit, EquiptNode myself)
        {
            SingletonMono<Mgr>.Instance.clock.AddTime(30);
        }
        public void eat_fruit(string animationClipName, RaycastHit2D hit, EquiptNode myself)
        {
            SingletonMono<Mgr>.Instance.clock.AddTime(40);
        }
        public void drink_tea(string animationClipName, RaycastHit2D hit, EquiptNode myself)
        {
            SingletonMono<Mgr>.Instance.clock.AddTime(10);
            cup.gameObject.SetActive(false);
            // More than one pour left enables the normal teapot, exactly one enables the last
            // teapot, and zero enables neither. Starting from 3: drink, pour to 2, drink, pour to
            // 1, drink shows the last teapot, pour to 0, then drink shows neither.
            if (pourTeaTime > 1)
            {
                teapotCollider.gameObject.SetActive(true);
            }
            if (pourTeaTime == 1)
            {
                teapotLastCollider.gameObject.SetActive(true);
            }
        }
        public void pour_tea_start(string animationClipName, RaycastHit2D hit, EquiptNode myself)
        {
            // Plays the pouring sound three times, at 1, 3 and 5 s after the callback.
            MonoSingleton<ModuleManager>.Instance.timeManager.AddSchedule(new TimeManager.TaskEvent(() =>
            {
                MonoSingleton<ModuleManager>.Instance.audioManger.Play_daoshui();
            }), 1000);
            MonoSingleton<ModuleManager>.Instance.timeManager.AddSchedule(new TimeManager.TaskEvent(() =>
            {
                MonoSingleton<ModuleManager>.Instance.audioManger.Play_daoshui();
            }), 3000);
            MonoSingleton<ModuleManager>.Instance.timeManager.AddSchedule(new TimeManager.TaskEvent(() =>
            {
                MonoSingleton<ModuleManager>.Instance.audioManger.Play_daoshui();
            }), 5000);
        }
        public void pour_tea(string animationClipName, RaycastHit2D hit, EquiptNode myself)
        {
            // Both teapot colliders hide. The cup returns while the count stays at zero or above,
            // so the pour that reaches 0 still brings it back.
            teapotCollider.gameObject.SetActive(false);
            teapotLastCollider.gameObject.SetActive(false);
            pourTeaTime--;
            SingletonMono<Mgr>.Instance.clock.AddTime(10);
            if (pourTeaTime >= 0)
            {
                cup.gameObject.SetActive(true);
            }
        }
        public void me_play_lamp(string animationClipName, RaycastHit2D hit, EquiptNode myself)
        {
            SingletonMono<Mgr>.Instance.clock.AddTime(10);
            me_play_lamp_count++;
            // The first lamp play only adds time, and the second reports GameDefeat0. Later calls
            // only add time.
            if (me_play_lamp_count == 2)
            {
                StaticConstVariable.baseLevelMgr.GameResultAction(GameResult.GameDefeat0);
            }
        }
        public void Speak(string animationClipName, RaycastHit2D hit, EquiptNode myself)
        {
            SingletonMono<Mgr>.Instance.clock.AddTime(10);
            // Disables the collider of the EquiptNode that raised this callback, so that node
            // cannot be hit again.
            myself.GetComponent<Collider2D>().enabled = false;
        }
    }
    public class Mgr : SingletonMono<Mgr>, ILeftRightScreen
    {
        public Clock clock;
        public GameObject windowFinish;
        public GameObject naiCollider;
        public GameObject endSpeakGo;
        public override void Awake()
        {
            base.Awake();
            LeftRightWindow leftRightWindow = (LeftRightWindow)MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.LeftRightWindow, AnimationDirection.None, 0.2f);
            StaticConstVariable.leftRightScreen = this;
        }
        /// <summary>
        /// Pans the camera to x -5 over 1 s, keeping y and z, and shows naiCollider. RightScreen
        /// pans to x 5 and hides it.
        /// </summary>
        public void LeftScreen(int current)
        {
            Camera.main.transform.DOMove(new Vector3(-5, Camera.main.transform.position.y, Camera.main.transform.position.z), 1f);
            naiCollider.gameObject.SetActive(true);
        }
        public void RightScreen(int current)
        {
            Camera.main.transform.DOMove(new Vector3(5, Camera.main.transform.position.y, Camera.main.transform.position.z), 1f);
            naiCollider.gameObject.SetActive(false);
        }
        /// <summary>
        /// Calls RemoveEvent on the time manager and closes the LeftRightWindow opened in Awake and
        /// the EquitmentWindow.
        /// </summary>
        private void OnDestroy()
        {
            MonoSingleton<ModuleManager>.Instance.timeManager.RemoveEvent();
            MonoSingleton<ModuleManager>.Instance.windowManager.CloseWindow(WindowType.LeftRightWindow, AnimationDirection.None, 0.2f);
            MonoSingleton<ModuleManager>.Instance.windowManager.CloseWindow(WindowType.EquitmentWindow, AnimationDirection.None, 0.2f);
        }
        /// <summary>
        /// Shows endSpeakGo at once; 3 s later it shows the finish window and reports Victory0.
        /// </summary>
        public void Victory()
        {
            endSpeakGo.gameObject.SetActive(true);
            MonoSingleton<ModuleManager>.Instance.timeManager.AddSchedule(new TimeManager.TaskEvent(() =>
            {
                windowFinish.gameObject.SetActive(true);
                StaticConstVariable.baseLevelMgr.GameResultAction(GameResult.Victory0);
            }), 3000);
        }
    }
}
