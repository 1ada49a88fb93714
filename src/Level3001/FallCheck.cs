/*
 * Removes an enemy once it leaves the play area: x at or past ±5, or y at or below -6.4 or above
 * 6.4. The first frame out of bounds decrements CallBackClass.enemyNum. Each later frame starts a
 * 0.2 second shrink whose completion destroys the object.
 */
using DG.Tweening;
using UnityEngine;

namespace Level3001
{
    public class FallCheck : MonoBehaviour
    {
        public bool isDead;
        void Start()
        {

        }

        void Update()
        {
            if (transform.position.x <= -5 || transform.position.x >= 5)
            {
                // isDead guards the count, because Update keeps running every frame until the
                // tween destroys the object.
                if (!isDead)
                {
                    SingletonMono<CallBackClass>.Instance.enemyNum -= 1;
                    isDead = true;
                }
                // When both axes are out of bounds, both scales shrink. Otherwise only the axis
                // that crossed the edge shrinks.
                if (transform.position.y <= -6.4 || transform.position.y > 6.4)
                {
                    transform.DOScaleX(0, 0.2f).onComplete=()=>
                    {
                        Destroy(gameObject);
                    };
                    transform.DOScaleY(0, 0.2f);
                }
                transform.DOScaleX(0, 0.2f).onComplete = () =>
                {
                    Destroy(gameObject);
                };
                
            }
            else if(transform.position.y <= -6.4 || transform.position.y > 6.4)
            {
                // The same single decrement applies to an exit through the top or bottom edge.
                if (!isDead)
                {
                    SingletonMono<CallBackClass>.Instance.enemyNum -= 1;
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
                transform.DOScaleY(0, 0.2f).onComplete = () =>
                {
                    Destroy(gameObject);
                };
            }
        }
    }
}
