/*
 * Draggable piece that tracks two states: pulled out past a height, and placed in a target slot.
 * It tweens between its start pose and that slot with DOTween. Start records position, scale and
 * sorting order, and outCat restores them after toCat has changed them.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Random = UnityEngine.Random;

namespace Level10013
{
    public class Item : MonoBehaviour
    {
        public bool isOut;
        public bool isGet;
        public Transform outParent;
        public Item parentItem;
        /// <summary>
        /// Scale that outCat returns to; checkOut overwrites it with the scale the piece has at the
        /// moment it comes out.
        /// </summary>
        Vector3 initScale;
        public float scale = 0.5f;
        public float outY;//超过系那个y就认为是出来
        public Vector3 initPos;
        public float r = 0.625f;
        int intiOrder;
        SpriteRenderer spriteRenderer;

        private void Start()
        {
            initPos = transform.localPosition;
            initScale = transform.localScale;

            spriteRenderer = GetComponent<SpriteRenderer>();
            intiOrder = spriteRenderer.sortingOrder;
        }

        public void toInitY()
        {
            transform.DOLocalMoveY(initPos.y, 0.1f);
        }

        public void checkOut()
        {
            // Reaching outY in local space marks the piece out and reparents it under outParent.
            if (transform.localPosition.y >= outY)
            {
                isOut = true;
                transform.parent = outParent;
                initScale = transform.localScale;
            }
        }

        public void toCat(Vector3 pos)
        {
            isGet = true;
            pos.z = initPos.x;
            transform.DOMove(pos, 0.2f);
            transform.DOScale(Vector3.one * scale, 0.2f);
            // Sorting order is 1 while the piece is in the slot; outCat puts back the order read
            // in Start.
            spriteRenderer.sortingOrder = 1;
        }

        public void outCat()
        {
            isGet = false;
            transform.DOScale(initScale, 0.2f);
            transform.DOLocalMove(initPos, 0.2f);
            spriteRenderer.sortingOrder = intiOrder;
        }

        public void setIsGet(bool isGet)
        {
            this.isGet = isGet;
        }
    }
}
