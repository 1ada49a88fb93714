/*
 * Tweens this object to world y 8 over one second on Start.
 */
using UnityEngine;
using DG.Tweening;

public class MoShuDanCtrl : MonoBehaviour
{
    void Start()
    {
        transform.DOMoveY(8, 1).onComplete = delegate { };
    }
}
