using DG.Tweening;
using UnityEngine;

namespace Level2002
{
    public class SheepCtrl : MonoBehaviour
    {
        public float destroyTime  = 0.6f;
        public Sprite deadSprite;

        /// <summary>
        /// A sheep that gets away counts as a loss before it disappears.
        /// </summary>
        public void HideMe()
        {
            SingletonMono<Mgr>.Instance.loseCount++;
            gameObject.SetActive(false);
            SingletonMono<Mgr>.Instance.Victory();
        }

        public void Dead()
        {
            // The Animator and the collider are stopped and the dead sprite shown. The sheep then
            // rises 1 unit and fades out over destroyTime (0.6 s) before it is deactivated.
            GetComponent<Animator>().enabled = false;
            GetComponent<Collider2D>().enabled = false;
            transform.DOMoveY(transform.position.y + 1, destroyTime);
            GetComponent<SpriteRenderer>().sprite = deadSprite;
            GetComponent<SpriteRenderer>().DOColor(new Color(1,1,1,0), destroyTime).onComplete = (() =>
            {
                gameObject.SetActive(false);
            });
            
        }
    }
}
