/*
 * A draggable sprite that records its home position, scale and sorting order at Start and tweens
 * back home or to a new spot in 0.2 seconds. Each move sets scale to one and restores the recorded
 * sorting order on arrival, undoing the raised order the manager gives it while dragged.
 */
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;

namespace Level10025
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
    /// <summary>
    /// Message the manager shows when this item is used in the wrong place or tapped.
    /// </summary>
    public string tips;

    public Vector3 initPos;

    void Start()
    {
        initPos = transform.localPosition;
        initScale = transform.localScale;

        sortingOrder = sp.sortingOrder;
    }

    /// <summary>
    /// The optional callback runs once the item is back home.
    /// </summary>
    public void resetPos(UnityEngine.Events.UnityAction callback = null)
    {
        transform.localScale = Vector3.one;
        transform.DOLocalMove(initPos, 0.2f).onComplete = () =>
        {
            this.transform.localScale = Vector3.one;
            sp.sortingOrder = sortingOrder;
            if(callback!= null)
            {
                callback();
            }
        };
    }

    public void toPos(Vector3 pos,UnityEngine.Events.UnityAction callback = null)
    {
        // This spot replaces home, so later resets return here.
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
            initPos = transform.localPosition;
            this.transform.localScale = Vector3.one;
            sp.sortingOrder = sortingOrder;
        };
    }
}
}
