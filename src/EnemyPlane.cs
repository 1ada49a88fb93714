/*
 * Drives an enemy plane that sweeps back and forth between two x limits until it dies, then sinks
 * and is destroyed. Movement starts at once when GameAnimationMgr.isSkip is set; otherwise it
 * starts after delayTime through the shared time manager. Hit subtracts damage and returns true
 * only on the hit that kills it. Later hits on a dead plane are ignored.
 */
using UnityEngine;

public class EnemyPlane : MonoBehaviour
{
    public float hp = 3.0f;
    public bool isDie = false;
    public GameObject dieNode;
    public GameObject defaultNode;
    public Vector3 initPos;
    /// <summary>
    /// Horizontal direction: -1 moves left, 1 moves right.
    /// </summary>
    public int div = -1;
    public float speed = 1.0f;
    public int delayTime = 0;
    Vector3 unitX = new Vector3(1, 0, 0);


    public int leftX = 15;//左边边界
    public int rightX = 15;//右边边界
    private bool isMove = false;

    void Start ()
    {
        initPos = transform.position;
        if (GameAnimationMgr.isSkip)
        {
            isMove = true;
        }
        else
        {
            MonoSingleton<ModuleManager>.Instance.timeManager.AddSchedule(() =>
            {
                isMove = true;
            }, delayTime);
        }
    }
    public bool Hit(float damage)
    {
        if (isDie)
        {
            return false;
        }
        hp -= damage;
        if (hp <= 0)
        {
            die();
            return true;
        }
        return false;
    }

    public void die()
    {
        isDie = true;
        dieNode.SetActive(true);
        defaultNode.SetActive(false);
    }
	void Update () {

        if(!isMove)
        {
            return;
        }
        if (!isDie)
        {
            // Past -leftX it turns right 2.5 below initPos, and past +rightX it turns left 2.5
            // above, so it alternates lanes.
            if (transform.position.x < -leftX)
            {
                div = 1;
                transform.position = new Vector3(transform.position.x, initPos.y - 2.5f, transform.position.z);
            }
            else if (transform.position.x > rightX)
            {
                div = -1;
                transform.position = new Vector3(transform.position.x , initPos.y + 2.5f, transform.position.z);
            }
        }
        else
        {
            // While dead, the plane keeps drifting sideways but also falls; leftX doubles as the
            // lower y limit for removal.
            if(transform.position.y < -leftX)
            {
                Destroy(gameObject);
            }
        }
       
        Vector3 step = unitX * div * speed*Time.deltaTime;
        // Mirrors the sprite to face its travel: div -1 gives x scale 0.5, div 1 gives -0.5.
        transform.localScale = new Vector3(-div * 0.5f, 0.5f, 1);
        if (isDie)
        {
            // Dead planes descend at 0.6 of speed, for example 0.6 units per second when speed is
            // 1.
            step.y = -speed * Time.deltaTime*0.6f;
        }
        transform.Translate(step);
    }
}
