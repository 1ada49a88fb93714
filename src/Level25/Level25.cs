/*
 * Handles the take-plate animation callback by cloning the UIItem scratch panel beside the
 * original. When the clone's ScratchTest reports erasing done, the level progress gets a 0.05
 * step, the clone and cloth are hidden, and the put_it_on_the_plate animation is queued and
 * played. One second later, a full progress bar reports victory.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG;
using DG.Tweening;
namespace Level25
{
    public class CallBackClass : MonoBehaviour
    {
        public GameObject UIItem;
        public BoxCollider2D leftPlate;
        public GameObject cloth;
        public void take_plate_animation(string animationClipName, RaycastHit2D hit, EquiptNode myself)
        {
            var go = GameObject.Instantiate(UIItem);
            go.gameObject.SetActive(true);
            go.transform.SetParent(UIItem.transform.parent, false);
            // Keeps the plate from being clicked again until the queued animation's callback
            // re-enables it.
            leftPlate.enabled = false;
            go.GetComponent<ScratchTest>().eraserEndEvent = () =>
            {
                SingletonMono<Mgr>.Instance.TwoDProgress.UpdateProgressByPercent(0.05f);
                go.gameObject.SetActive(false);
                cloth.gameObject.SetActive(false);
                SingletonMono<GameAnimationMgr>.Instance.AddQueue(new AnimationQueueData("put_it_on_the_plate", () =>
                {
                    leftPlate.enabled = true;
                }, null));
                SingletonMono<GameAnimationMgr>.Instance.PlayAnimation();
                MonoSingleton<ModuleManager>.Instance.timeManager.AddSchedule(new TimeManager.TaskEvent(() =>
                {
                    if (SingletonMono<Mgr>.Instance.TwoDProgress.isFull)
                    {
                        StaticConstVariable.baseLevelMgr.GameResultAction(GameResult.Victory0);
                    }
                }), 1000);
            };

        }
    }
    public class Mgr : SingletonMono<Mgr>
    {
        public TwoDProgress TwoDProgress;
        void Start()
        {
        }

        void Update()
        {
        }
    }
}
