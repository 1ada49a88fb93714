/*
 * Drives an automatic eater that, on a randomised timer, reaches for a food near its target and
 * bites it. Update counts time only while no bite is in progress. When the timer expires, it asks
 * the Dinner for colliders within 0.8 of the target and picks one at random. An empty food may
 * make the plate spin briefly. A non-empty one starts a chain of scheduled steps and DOTween moves
 * that ends by calling Food.Eat and clearing isEating. The counters on callback are shared and
 * gate whether the plate may spin.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using Level24;

public class Eater : MonoBehaviour {
    public float eatTime = 2f; // 吃一口食物的时间
    public CallBackClass callback;
    public Dinner dinner;   // 盘子
    public GameObject target; // 目标对象
    public GameObject hand;   // 我们手
    public GameObject handTurn; // handTurn组件

    public Animation exclamation;
    
    public Vector3 turnPos; // 吃食物的放下去的某个地方位置

    private float currEatTime = 0f;    // 吃食物时间计算
    private bool isEating = false;
    private Vector3 initHandPos;
    /// <summary>
    /// A random extra delay of up to eatTime, re-rolled after each bite starts, so that eaters fall
    /// out of step.
    /// </summary>
    private float offset;

    void Start () {
        initHandPos = hand.transform.position;
        offset = Random.Range(0, eatTime);
    }
	
    void Update () {
        if (!isEating) {
            currEatTime += Time.deltaTime;
        }
        // The timer is not reset on the early returns below, so once due, the check repeats every
        // frame until a non-empty food is in reach.
        if (currEatTime >= eatTime + offset) {
            List<Collider2D> inReach = dinner.getCanEat(target.transform.position, 0.8f);
            if (inReach.Count == 0) return;
            // 如果有小怪，那么就随机吃
            Collider2D hit = inReach[Random.Range(0, inReach.Count)];
            Food food = hit.gameObject.GetComponent<Food>();
            if (!food.has()) {
                // 如果没人吃并且场景没在转动
                if (callback.eatNum <= 0 && !dinner.isWhirl && !callback.meEat) {
                    dinner.whirlByTime(1000, delegate {
                    });
                }
                return;
            }
            isEating = true;
            currEatTime = 0;
            offset = Random.Range(0, eatTime);
            // eatNum rises as soon as the bite is chosen, while eatingNum rises only after the
            // first 2000 delay.
            callback.eatNum++;            // 当前吃的数量计算
            hand.transform.position = initHandPos;
            exclamation.Play();  //叹号闪烁
            ModuleManager.Instance.timeManager.AddSchedule(new TimeManager.TaskEvent(delegate {
                callback.eatingNum++;  //正在吃的数量加1
                // 小手显示动画  变身食物
                hand.transform.Find("hand/food").GetComponent<SpriteRenderer>().sprite = dinner.foodsSp[food.id];
                hand.transform.GetChild(0).GetComponent<Animation>().Play();
                ModuleManager.Instance.timeManager.AddSchedule(new TimeManager.TaskEvent(delegate {
                    // 伸出去 移动到某个位置去
                    hand.transform.DOMove(hit.transform.position, 1f).onComplete = delegate {
                        // 等一秒钟 把食物放回去
                        ModuleManager.Instance.timeManager.AddSchedule(new TimeManager.TaskEvent(delegate {
                            // One bite removes 20% of the food's max hp. The counters drop only
                            // here, about 4000 units plus a 1 s tween after the bite began.
                            food.Eat(0.2f);             // 被吃掉一口食物
                            callback.eatNum--;          // 正在吃饭的数量-1
                            callback.eatingNum--;       // 正在吃的数量-1
                            hand.transform.DOMove(initHandPos, 1f).onComplete = delegate {
                                // 手恢复初始化
                                isEating = false;
                            };
                        }), 1000);
                    };
                }), 1000);
            }), 2000);
        }

    }
}
