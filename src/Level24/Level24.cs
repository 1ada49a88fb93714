/*
 * Runs a turntable dining minigame. After startGame turns on the three Eater components,
 * LateUpdate reads spin and pick input each frame, ends the game in defeat once no food is left,
 * and keeps a random wanted food shown in a speech dialog. Picking a reachable food blocks
 * spinning and runs a timed hand sequence that bites the food and grows two progress bars, then
 * returns the hand and allows spinning again. Touching a spin button while eatingNum is above zero
 * loses the level, and a main progress of 1 wins it. Mgr calls RemoveEvent on the time manager and
 * closes two windows when it is destroyed.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG;
using DG.Tweening;
using UnityEngine.UI;

namespace Level24
{
    public class CallBackClass : MonoBehaviour
    {
        /// <summary>
        /// Speech dialog with a CanvasGroup that is faded in and out to show the wanted food.
        /// randomTarget fills its Image/InfoText and foodImg children.
        /// </summary>
        public GameObject dialog;
        /// <summary>
        /// Moves to the picked food and back again; Awake caches its home position.
        /// </summary>
        public GameObject meHand;
        public Dinner dinner;
        /// <summary>
        /// Both bars grow by their x scale. bar shows currProgress from 0 to 1, and bar2 grows by
        /// 0.1 per bite. Awake starts both at zero scale.
        /// </summary>
        public GameObject bar;
        public GameObject bar2;
        public Eater mon;
        public Eater uncle;
        public Eater aunt;
        /// <summary>
        /// When this is false, LateUpdate skips whirlDinner entirely, so no spin or new pick is
        /// read while a bite sequence runs.
        /// </summary>
        public bool canWhirl = true;
        bool gameStart;
        bool gameOver;
        /// <summary>
        /// Text for the dialog. randomTarget indexes it with the same id it uses for dinner.foods
        /// and dinner.foodsSp.
        /// </summary>
        string[] foodsName = new string[] { "饺子", "蛋卷", "虾", "白菜", "鱼肉", "鸡肉", "五花肉", "鱼蛋" };
        /// <summary>
        /// 目标食物
        /// </summary>
        public int targetFoodId = -1;
        bool isClickDinner = false;
        public int eatNum;
        /// <summary>
        /// This class only reads it. Above zero, touching a spin button loses, and a finished bite
        /// skips the timed spin.
        /// </summary>
        public int eatingNum;
        private Vector3 initMeHandPos;
        /// <summary>
        /// Kept as a field so the held-button check and the delayed hand move reuse the last press.
        /// It is not reassigned while canWhirl is false.
        /// </summary>
        private RaycastHit2D hit;
        public bool meEat = false;
        /// <summary>
        /// Main progress, capped at 1; reaching 1 after the hand returns wins.
        /// </summary>
        float currProgress;
        /// <summary>
        /// Caches the hand's home position and hides both bars before any bite.
        /// </summary>
        void Awake()
        {
            initMeHandPos = meHand.transform.position;
            bar.transform.localScale = Vector3.zero;
            bar2.transform.localScale = Vector3.zero;
        }
        public void buyGoods(string animName, RaycastHit2D hit2D, EquiptNode equiptNode)
        {
        }
        /// <summary>
        /// Sets gameStart so LateUpdate starts working, and enables the three Eater components.
        /// </summary>
        public void startGame(string animName)
        {
            gameStart = true;
            mon.enabled = true;
            aunt.enabled = true;
            uncle.enabled = true;
        }
        /// <summary>
        /// Input is handled first. The all-eaten check then reports GameDefeat1 and returns before
        /// randomTarget, so randomTarget only runs while at least one food still has() food.
        /// </summary>
        private void LateUpdate()
        {
            if (!gameStart || gameOver)
            {
                return;
            }
            if (canWhirl)
            {
                whirlDinner();
            }

            var foodsList = dinner.foods;
            bool over = true;
            for (int i = 0; i < foodsList.Count; i++)
            {
                if (foodsList[i].has())
                {
                    over = false;
                    break;
                }
            }
            if (over)
            {
                gameOver = true;
                StaticConstVariable.baseLevelMgr.GameResultAction(GameResult.GameDefeat1);
                return;
            }
            randomTarget();
        }
        /// <summary>
        /// 旋转转盘
        /// </summary>
        private void whirlDinner()
        {
            // On press, a ray is cast from the mouse's world point. With nothing hit, the method
            // returns for this frame.
            if (Input.GetMouseButtonDown(0))
            {
                hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector3.forward);
                if (hit.collider == null)
                {
                    return;
                }
                if (hit.collider.gameObject.name.Equals("leftBtn") || hit.collider.gameObject.name.Equals("rightBtn"))
                {
                    if (eatingNum > 0)
                    {
                        gameOver = true;
                        StaticConstVariable.baseLevelMgr.GameResultAction(GameResult.GameDefeat0);
                    }
                    else
                    {
                        // Pressing on the right half of the screen spins with -1 and the left half
                        // with 1. For example, width 1080 and x 700 compare against 540 and give
                        // -1.
                        dinner.whirl(Input.mousePosition.x > Screen.width / 2 ? -1 : 1);
                    }
                }
                else if (hit.collider.transform.parent.name.Equals("dinner") && dinner.getCanEat(dinner.meTarget.position, 3).IndexOf(hit.collider) != -1)
                {
                    Food food = hit.collider.gameObject.GetComponent<Food>();
                    // Clicking an empty food changes nothing, and spinning stays allowed.
                    if (!food.has())
                    {
                        return;
                    }
                    // Spinning is blocked and the dinner stopped before the hand moves. This keeps
                    // the food under the hand and keeps hit from being replaced until canWhirl is
                    // set again.
                    canWhirl = false;
                    meEat = true;
                    dinner.stop();
                    // Picking the wanted food hides the dialog at once, before the bite lands.
                    if (food.id == targetFoodId)
                    {
                        hideTargetDialog();
                    }
                    meHand.transform.Find("meHand/food").GetComponent<SpriteRenderer>().sprite = dinner.foodsSp[food.id];
                    meHand.transform.GetChild(0).GetComponent<Animation>().Play();
                    // Timeline: the hand animation plays, then 1 s later the hand moves to the
                    // food over 1 s. The bite happens 1 s after it arrives, and the hand returns
                    // over 1 s, about 4 s in all.
                    MonoSingleton<ModuleManager>.Instance.timeManager.AddSchedule(new TimeManager.TaskEvent(() =>
                    {
                        meHand.transform.DOMove(hit.collider.transform.position, 1f).onComplete = () =>
                        {
                            MonoSingleton<ModuleManager>.Instance.timeManager.AddSchedule(new TimeManager.TaskEvent(() =>
                            {
                                food.Eat(0.2f);
                                bar2.transform.localScale = new Vector3(bar2.transform.localScale.x + 0.1f, 1, 1);
                                if (food.id == targetFoodId)
                                {
                                    // A wanted-food bite adds 0.145 and clears the target so
                                    // randomTarget picks another; any other bite adds 0.029. Seven
                                    // wanted bites give 1.015, which is clamped to 1, and
                                    // thirty-five other bites also give 1.015.
                                    currProgress += 0.145f;
                                    targetFoodId = -1;
                                }
                                else
                                {
                                    currProgress += 0.029f;
                                }
                                if (currProgress > 1)
                                {
                                    currProgress = 1;
                                }
                                bar.transform.localScale = new Vector3(currProgress, 1, 1);
                                meHand.transform.DOMove(initMeHandPos, 1f).onComplete = () =>
                                {
                                    meEat = false;
                                    // With eatingNum at zero or below, the dinner is spun by
                                    // whirlByTime(2000), and spinning returns only in its
                                    // callback. Otherwise spinning returns at once.
                                    if (eatingNum <= 0)
                                    {
                                        dinner.whirlByTime(2000, () =>
                                        {
                                            canWhirl = true;
                                        });
                                    }
                                    else
                                    {
                                        canWhirl = true;
                                    }

                                    // The win check runs only after the hand is back home.
                                    if (currProgress >= 1)
                                    {
                                        gameOver = true;
                                        StaticConstVariable.baseLevelMgr.GameResultAction(GameResult.Victory0);
                                    }
                                };
                            }), 1000);
                        };
                    }), 1000);
                }
            }
            // Releasing the mouse stops any spin started by a button press.
            if (Input.GetMouseButtonUp(0))
            {
                dinner.stop();
            }
            //在btn上一直生气
            if (Input.GetMouseButton(0))
            {
                // Holding a spin button loses as soon as eatingNum turns positive, even if it was
                // zero at press time.
                if (hit.collider != null && (hit.collider.gameObject.name.Equals("leftBtn") || hit.collider.gameObject.name.Equals("rightBtn")))
                {
                    if (eatingNum > 0)
                    {
                        gameOver = true;
                        StaticConstVariable.baseLevelMgr.GameResultAction(GameResult.GameDefeat0);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// With no target, it draws ids 0 to 7 until it finds a food that has() food, then fills
        /// the dialog and fades it in. If the current target food is gone, the id resets to -1 and
        /// the next frame draws again.
        /// </summary>
        public void randomTarget()
        {
            if (targetFoodId == -1)
            {
                targetFoodId = UnityEngine.Random.Range(0, 8);
                while (!dinner.foods[targetFoodId].has())
                {
                    targetFoodId = UnityEngine.Random.Range(0, 8);
                }
                dialog.transform.Find("Image/InfoText").GetComponent<Text>().text = "我想吃" + foodsName[targetFoodId];
                dialog.transform.Find("foodImg").GetComponent<Image>().sprite = dinner.foodsSp[targetFoodId];
                showTargetDialog();
            }
            //目标食物不存在了则重新寻找
            else if (!dinner.foods[targetFoodId].has())
            {
                targetFoodId = -1;
                hideTargetDialog();
            }
        }

        /// <summary>
        /// Fades the dialog's CanvasGroup alpha to 1 over 0.2 s; hideTargetDialog fades it to 0.
        /// </summary>
        public void showTargetDialog()
        {
            dialog.transform.GetComponent<CanvasGroup>().DOFade(1, 0.2f);
        }
        public void hideTargetDialog()
        {
            dialog.transform.GetComponent<CanvasGroup>().DOFade(0, 0.2f);
        }
    }
    /// <summary>
    /// Scene singleton whose OnDestroy calls RemoveEvent on the shared time manager and closes the
    /// LeftRightWindow and EquitmentWindow.
    /// </summary>
    public class Mgr : SingletonMono<Mgr>
    {
        public override void Awake()
        {
            base.Awake();
        }

        private void OnDestroy()
        {
            MonoSingleton<ModuleManager>.Instance.timeManager.RemoveEvent();
            MonoSingleton<ModuleManager>.Instance.windowManager.CloseWindow(WindowType.LeftRightWindow, AnimationDirection.None, 0.2f);
            MonoSingleton<ModuleManager>.Instance.windowManager.CloseWindow(WindowType.EquitmentWindow, AnimationDirection.None, 0.2f);
        }
    }
}
