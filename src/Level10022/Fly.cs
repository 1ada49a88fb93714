/*
 * On its first trigger contact a fly plays a death animation chosen by the hitting object's name,
 * queues a replacement under its parent and is destroyed 1.5 seconds later.
 */
using UnityEngine;

namespace Level10022
{
public class Fly : MonoBehaviour
{
    public Mgr mgr;
    public UnityEngine.Animation anim;
    bool isDead = false;
    void OnTriggerEnter2D(Collider2D other)
    {
        if(isDead)
        {
            return;
        }

        isDead = true;
		if (other.gameObject.name.Equals("swatter"))
		{
			anim.Play("die0");
		}
		else if (other.gameObject.name.Equals("pesticide"))
        {
			anim.Play("die1");
		}
		
        mgr.addNewFly(this.transform.parent);

        GameObject.Destroy(this.gameObject, 1.5f);
	}
}
}
