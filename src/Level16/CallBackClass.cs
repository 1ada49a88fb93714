/*
 * Drives a hiding round through animation callbacks. startGame starts a timer bar that drains over
 * hideTime seconds, and completeHide (also reached through hideInLeave) records the chosen hiding
 * animation. When the bar empties during GameStart, overGame locks the round. A coroutine then
 * pans the camera through Mgr to the chosen spot's screen, queues the matching find animation and
 * plays it, and the animation's callback reports the result. In the switch, only the clean_leave
 * case reports Victory0.
 */
using DG.Tweening;
using Helper;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
namespace Level16
{
    public class CallBackClass : MonoBehaviour
    {
        [Header("藏红包时间")]
        public float hideTime = 10.0f;
        public Mgr mgr;
        public GameObject holeTrigger;
        public GameObject leaveHideTrigger;
        public TDProgress timerProgress;

        private bool gameStart = false;

        private bool gameOver = false;

        /// <summary>
        /// Name of the last completed hiding animation. If it matches none of the switch cases,
        /// including when it is still empty, overEnumerator takes the default branch.
        /// </summary>
        private string hideAnim = "";

        private bool cleanLeave = false;
        private void Awake()
        {
            // The bar stays hidden and full until startGame shows it.
            timerProgress.gameObject.SetActive(false);
            timerProgress.setProgress(1.0f);
        }

        /// <summary>
        /// Only reveals the hole trigger; it records no hiding choice itself.
        /// </summary>
        public void digHole(string animName,RaycastHit2D hit, EquiptNode equiptNode)
        {
            holeTrigger.SetActive(true);
        }

        public void hideInLeave(string animName, RaycastHit2D hit, EquiptNode equiptNode)
        {
            leaveHideTrigger.SetActive(true);
            // Passes the same animation name on, so hideAnim becomes whatever name this callback
            // received.
            completeHide(animName,hit,equiptNode);
        }

        public void completeHide(string animName, RaycastHit2D hit, EquiptNode equiptNode)
        {
            // Once overGame or catEnd has locked the round, later hides no longer change hideAnim.
            if (gameOver)
            {
                return;
            }
            hideAnim = animName;
        }

        public void catEnd(string animName)
        {
            // Setting gameOver makes Update return early, so the timer stops and overGame is not
            // reached after this.
            gameOver = true;
        }

        private void overGame()
        {
            // Set before the coroutine starts, so the next Update returns early and overGame runs
            // once.
            gameOver = true;
            StartCoroutine(overEnumerator());
        }

        private IEnumerator overEnumerator()
        {

            SingletonMono<GameAnimationMgr>.Instance.OpenAnimator();

            // Each case first pans the camera if needed: the sofa and default cases go to screen
            // 1, and the others go to screen 2. The 1-second wait matches the 1-second DOMove
            // tween in Mgr, so the find animation is queued after the pan.
            switch (hideAnim)
            {
                case "hide_in_sofa":
                    if(mgr.current != 1)
                    {
                        mgr.LeftScreen(1);
                        yield return new WaitForSeconds(1);
                    }
                    SingletonMono<GameAnimationMgr>.Instance.AddQueue(new("find_sofa", () =>
                    {
                        StaticConstVariable.baseLevelMgr.GameResultAction(GameResult.GameDefeat3);

                    }));
                    break;
                case "hide_in_tree":
                    if (mgr.current != 2)
                    {
                        mgr.RightScreen(2);
                        yield return new WaitForSeconds(1);
                    }
                    SingletonMono<GameAnimationMgr>.Instance.AddQueue(new("find_tree", () =>
                    {
                        StaticConstVariable.baseLevelMgr.GameResultAction(GameResult.GameDefeat3);

                    }));
                    break;
                case "hide_in_hole":
                    if (mgr.current != 2)
                    {
                        mgr.RightScreen(2);
                        yield return new WaitForSeconds(1);
                    }
                    SingletonMono<GameAnimationMgr>.Instance.AddQueue(new("find_hole", () =>
                    {
                        StaticConstVariable.baseLevelMgr.GameResultAction(GameResult.GameDefeat1);

                    }));
                    break;
                case "hide_in_leave":
                    if (mgr.current != 2)
                    {
                        mgr.RightScreen(2);
                        yield return new WaitForSeconds(1);
                    }
                    SingletonMono<GameAnimationMgr>.Instance.AddQueue(new("find_leave", () =>
                    {
                        StaticConstVariable.baseLevelMgr.GameResultAction(GameResult.GameDefeat3);

                    }));
                    break;
                case "clean_leave":
                    if (mgr.current != 2)
                    {
                        mgr.RightScreen(2);
                        yield return new WaitForSeconds(1);
                    }
                    SingletonMono<GameAnimationMgr>.Instance.AddQueue(new("find_clean_leave", () =>
                    {
                        StaticConstVariable.baseLevelMgr.GameResultAction(GameResult.Victory0);

                    }));
                    break;
                default:
                    if (mgr.current != 1)
                    {
                        mgr.LeftScreen(1);
                        yield return new WaitForSeconds(1);
                    }
                    SingletonMono<GameAnimationMgr>.Instance.AddQueue(new("no_find", () =>
                    {
                        StaticConstVariable.baseLevelMgr.GameResultAction(GameResult.GmaeDefeat2);

                    }));
                    break;
            }

            // Plays the queue after the entry is added, so the find animation runs and its
            // callback reports the result.
            SingletonMono<GameAnimationMgr>.Instance.PlayAnimation();
            yield return null;
        }


        public void startGame(string animName)
        {
            // Resets the bar to full on every call, so calling startGame again restarts the
            // countdown.
            timerProgress.gameObject.SetActive(true);
            timerProgress.setProgress(1.0f);
            gameStart = true;

        }

        private void Update()
        {
            if (!gameStart || gameOver)
            {
                return;
            }
            // Subtracts deltaTime/hideTime each frame. At 60 fps with hideTime 10, each frame
            // removes about 0.00167.
            timerProgress.addProgress(Time.deltaTime * -1 / hideTime);
            //时间到
            if (timerProgress.getProgress() <= 0 && StaticConstVariable.baseLevelMgr.GameState == GameState.GameStart)
            {
                // Time running out only ends the round while the level is in GameStart. Otherwise
                // the empty bar is checked again every frame.
                overGame();
            }
        }
    }
}
