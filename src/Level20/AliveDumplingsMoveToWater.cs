/*
 * Added to a dumpling at runtime to carry it into the water. Over one second it fades to
 * transparent while following a two-point Catmull-Rom path, then it hides itself and asks
 * CallBackClass to spawn a live dumpling in the pot.
 */
using DG.Tweening;
using UnityEngine;

namespace Level20
{
    public class AliveDumplingsMoveToWater : MonoBehaviour
    {
        void Start()
        {
            Vector3[] path = new Vector3[] {
                new Vector3(-0.8332893f, 1.686408f, -7.652344f),
                new Vector3(-4.524845f, 0.06881738f, -7.652344f),
            };
            transform.GetComponent<SpriteRenderer>().DOColor(new Color(1f, 1f, 1f, 0f), 1f);
            transform.DOPath(path, 1f, PathType.CatmullRom, PathMode.Full3D, 10).SetOptions(false).onComplete = () =>
            {
                gameObject.SetActive(false);
                SingletonMono<CallBackClass>.Instance.put_dumplings_in_water();
            };
        }
    }
}
