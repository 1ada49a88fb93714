/*
 * Holds a food's hp and mirrors it in an hp bar whose width equals hp. Init must run before Eat or
 * renderHpBar, since it caches the bar's SpriteRenderer from child 2's first child.
 */
using UnityEngine;

public class Food : MonoBehaviour {
    public int id; // 资源索引值
    public float hp = 1.28f; // 初始血量
    private float maxHp = 1.28f; // 初始血量
    private Dinner dinner;
    private Transform hpBar; // 血条
    private Collider2D collider2d;
    private SpriteRenderer sp;

    // 初始化
    public void Init(Dinner dinner) {
        this.dinner = dinner;
        hpBar = transform.GetChild (2).GetChild (0);
        sp = hpBar.GetComponent<SpriteRenderer> ();
        collider2d = transform.GetComponent<Collider2D> ();
    }

    // 血量不为0
    public bool has() {
        return hp > 0;
    }

    // 执行吃掉 比例
    public void Eat(float percent) {
        // Each Eat(0.2) removes 0.256 of the 1.28 max, so a full food lasts about five bites.
        hp -= percent * maxHp;
        if (hp <= 0) {
            // Clamped at 0 so the bar never gets a negative width, and child 1 is hidden once the
            // food is empty.
            hp = 0;
            transform.GetChild(1).gameObject.SetActive(false);
        }
        renderHpBar();
    }

    // 渲染我们血条
    public void renderHpBar() {
        sp.size = new Vector2(hp, sp.size.y);
    }
}
