/*
 * Gives non-enemy objects the same out-of-bounds removal as FallCheck. It leaves enemyNum
 * untouched, so these objects never affect the win check.
 */
using DG.Tweening;
using UnityEngine;

namespace Level3001
{
    public class FallCheckNotEnemy : MonoBehaviour
    {
        public bool isDead;
        void Start()
        {

        }

        void Update()
        {
            if (transform.position.x <= -5 || transform.position.x >= 5)
            {
                if (!isDead)
                {
                    
                    // isDead marks the first frame out of bounds. The bounds are x at or past ±5
                    // and y at or below -6.4 or above 6.4.
                    isDead = true;
                }
                if (transform.position.y <= -6.4 || transform.position.y > 6.4)
                {
                    transform.DOScaleX(0, 0.2f).onComplete=()=>
                    {
                        Destroy(gameObject);
                    };
                    transform.DOScaleY(0, 0.2f);
                }
                // A sideways exit shrinks the x scale to 0 over 0.2 seconds and destroys the
                // object when done. The shrink restarts each frame until then.
                transform.DOScaleX(0, 0.2f).onComplete = () =>
                {
                    Destroy(gameObject);
                };
                
            }
            else if(transform.position.y <= -6.4 || transform.position.y > 6.4)
            {
                if (!isDead)
                {
                    
                    isDead = true;
                }
                if (transform.position.x <= -5 || transform.position.x >= 5)
                {
                    transform.DOScaleX(0, 0.2f).onComplete=()=>
                    {
                        Destroy(gameObject);
                    };
                    transform.DOScaleY(0, 0.2f);
                }
                // An exit through the top or bottom shrinks y instead. When x is also out, both
                // shrink.
                transform.DOScaleY(0, 0.2f).onComplete = () =>
                {
                    Destroy(gameObject);
                };
            }
        }
    }
}
