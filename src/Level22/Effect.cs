/*
 * Gives an object a grow-and-fade-in entrance, a short hit pulse and a timed exit.
 */
using DG.Tweening;
using UnityEngine;

namespace Level22
{
    public class Effect : MonoBehaviour
    {
        public int destroyTime = 3;

        /// <summary>
        /// On spawn it scales from 0.1 to 1 and fades alpha from 0.1 to 1 over one second. After
        /// destroyTime seconds (3 by default), Hide reverses both and destroys the object when the
        /// fade ends.
        /// </summary>
        void Start()
        {
            Show();
            Invoke("Hide",destroyTime);
        }
        
        public void Show()
        {
            transform.localScale = Vector3.one*0.1f;
            transform.DOScale(Vector3.one, 1f);
            transform.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.1f);
            transform.GetComponent<SpriteRenderer>().DOColor(Color.white,1f);
        }
        
        private void Hide()
        {
            if (gameObject == null)
            {
                return;
            }
            transform.DOScale(Vector3.one*0.1f, 1f);
            transform.GetComponent<SpriteRenderer>().color = Color.white;
            transform.GetComponent<SpriteRenderer>().DOColor(new Color(1, 1, 1, 0.1f),1f).onComplete = (() =>
            {
                Destroy(gameObject);
            });
        }

        public void Scale()
        {
            // Shrinks to 0.9 over 0.1 s, then snaps back to scale 1.
            transform.DOScale(Vector3.one * 0.9f, 0.1f).onComplete = () => { transform.localScale = Vector3.one; };
        }
    }
}
