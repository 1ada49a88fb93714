/*
 * Scrolls the background linearly to local x = -2 over two seconds, repeated 10000 times.
 */
using DG.Tweening;
using UnityEngine;
namespace Level20{
    public class BGCtrl : MonoBehaviour
    {
        public float speed = 1f;
        void Start()
        {
            transform.DOLocalMoveX(-2f, 2f).SetEase(Ease.Linear).SetLoops(10000);
        }


    }
}
