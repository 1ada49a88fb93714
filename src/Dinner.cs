/*
 * Lays out a plate of food objects on a spinning ellipse and reports which foods can be reached.
 * Start binds every child Food to this plate and places them, then Update advances angleOffset
 * while isWhirl is set and re-runs Render. whirl, whirlByTime and stop only toggle isWhirl and
 * dir, so spinning is driven entirely by Update. getClosest and getCanEat are the queries that
 * eaters use.
 */
using System.Collections.Generic;
using UnityEngine;

public class Dinner : MonoBehaviour {

    public float r = 3f; // 内圆半径
    public float R = 5f; // 外圆半径
    public float speed = 1f; // 旋转速度
    public float perAngle = 30f; // 每个食物之间的固定角度
    public Transform meTarget; // 外部的猫/狗
    public List<Food> foods = new List<Food>(); // 初始5个食物
    public List<Sprite> foodsSp = new List<Sprite>(); // 食物资源
    public float angleOffset = 0; // 旋转角度偏移值
    private int dir = 1; // 方向
    public bool isWhirl = false; // 是否旋转
    public GameObject currFood;  //当前小手吃的食物

    void Start () {
        angleOffset = 0;
        // The foods list must already hold at least as many entries as there are children, because
        // index assignment cannot grow a List.
        for (int i = 0; i < transform.childCount; i++) {
            Food food = transform.GetChild (i).GetComponent<Food> ();
            food.Init (this);
            foods [i] =  food;
        }
        Render (0);
	}

    void Update () {
        if (isWhirl) {
            // angleOffset is in degrees, so it moves speed degrees per second. With dir 1 the
            // angle shrinks and the foods turn clockwise.
            angleOffset -= Time.deltaTime * speed * dir; // 每帧偏移角度计算  
            Render (angleOffset);
        }
	}

    /// <summary>
    /// Positions child i at angle + i·perAngle on an ellipse with horizontal radius R and vertical
    /// radius r. For example, with R=5, r=3 and perAngle 30, child 1 sits at (5·cos30°, 3·sin30°) ≈
    /// (4.33, 1.5) from the centre.
    /// </summary>
    void Render (float angle) {
        Vector3 centerPoint = transform.position;
        for (int i = 0; i < transform.childCount; i++) {
            Transform item = transform.GetChild (i);
            float radians = angle / 180 * Mathf.PI;
            float x = centerPoint.x + R * Mathf.Cos (radians); // 根据角度获得圆x
            float y = centerPoint.y + r * Mathf.Sin (radians); // 根据角度获得圆y
            item.position = new Vector3 (x, y, 0);
            angle += perAngle;
        }
    }

    // 开始转
    public void whirl(int dir) {
        this.dir = dir;
        isWhirl = true;
    }

    // 在多少时间内转完毕
    public void whirlByTime(long time, UnityEngine.Events.UnityAction callback) {
        isWhirl = true;
        // The scheduled task clears isWhirl and then runs the callback. stop does not cancel this
        // task.
        ModuleManager.Instance.timeManager.AddSchedule(new TimeManager.TaskEvent(delegate {
            isWhirl = false;
            callback();
        }), time);
    }

    // 停止转动
    public void stop() {
        isWhirl = false;
    }

    public Food getClosest() {
        Food closest = null;
        // Returns null when foods is empty or every squared distance reaches this sentinel.
        float minSqrDis = 999999999;
        for (int i = 0; i < foods.Count; i++) {
            Food item = foods [i];
            float sqrDis = (item.transform.position - meTarget.position).sqrMagnitude;
            if (sqrDis < minSqrDis) {
                minSqrDis = sqrDis;
                closest = item;
            }
        }
        return closest;
    }

    public List<Collider2D> getCanEat(Vector2 center, float r = 3) {
        // Returns every 2D collider within radius r of center whose layer bit is set in mask 512.
        return new List<Collider2D> (Physics2D.OverlapCircleAll (center, r, 512));
    }
}
