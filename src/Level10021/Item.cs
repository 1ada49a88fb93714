/*
 * A draggable sprite that records its home position, scale and sorting order at Start, then tweens
 * back home or to a new spot in 0.2 seconds. Each move sets the scale to one and, on arrival,
 * restores the recorded sorting order.
 */
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;

namespace Level10021
{
public class Item : MonoBehaviour
{
    public Transform outParent;
    public Item parentItem;

    public Vector2 size;
    private Vector3 initScale;
    public float scale = 0.5f;
    public SpriteRenderer sp;
    private int sortingOrder;

    public Vector3 initPos;

    void Start()
    {
        initPos = transform.localPosition;
        initScale = transform.localScale;

        sortingOrder = sp.sortingOrder;
    }

    public void resetPos()
    {
        transform.localScale = Vector3.one;
        transform.DOLocalMove(initPos, 0.2f).onComplete = () =>
        {
            this.transform.localScale = Vector3.one;
            sp.sortingOrder = sortingOrder;
        };
    }

    public void toPos(Vector3 pos,UnityEngine.Events.UnityAction callback = null)
    {
        // The target becomes the new home, so a later resetPos returns here instead of the Start
        // position.
        initPos = pos;

        transform.localScale = Vector3.one;
        transform.DOLocalMove(pos, 0.2f).onComplete = () =>
        {
            this.transform.localScale = Vector3.one;
            sp.sortingOrder = sortingOrder;
            if (callback != null)
            {
                callback();
            }
        };
    }

    public void toWorldPos(Vector3 pos)
    {
        transform.localScale = Vector3.one;
        transform.DOMove(pos, 0.2f).onComplete = () =>
        {
            // Home is read back in local space after a world-space move, so resetPos keeps working
            // under the parent.
            initPos = transform.localPosition;
            this.transform.localScale = Vector3.one;
            sp.sortingOrder = sortingOrder;
        };
    }
}
}
