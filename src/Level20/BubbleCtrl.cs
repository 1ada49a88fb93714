/*
 * One rising bubble: it starts at 0.1–0.3 scale and 0.1–0.3 alpha, then over time seconds grows to
 * full size, turns opaque and rises to local y 0.58. It destroys itself on arrival.
 */
using DG.Tweening;
using UnityEngine;
namespace Level20{
    public class BubbleCtrl : MonoBehaviour
    {
        public float time = 0.5f;
        void Start()
        {
            transform.localScale = Vector3.one * Random.Range(0.1f, 0.3f);
            transform.DOScale(Vector3.one, time);
            transform.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, Random.Range(0.1f, 0.3f));
            transform.GetComponent<SpriteRenderer>().DOColor(new Color(1f, 1f, 1f, 1f), time);
            transform.DOLocalMoveY(0.58f, time).onComplete = () =>
              {
                  Destroy(gameObject);
              };
        }
    }
}
