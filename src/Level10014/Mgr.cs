/*
 * Drag-and-drop sorting puzzle: pieces are dragged into two boxes. The level is won once nothing
 * is left under point and each box holds four pieces of one type. Mgr.Update handles mouse press,
 * hold and release. A release near a box reparents the piece and lays out both the old and the new
 * box again. Item keeps its current home position and box, so a drop with no box tweens it back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Random = UnityEngine.Random;

namespace Level10014
{
    /// <summary>
    /// Every move tweens to the target over 0.2 seconds. It then resets scale and the sorting order
    /// read in Start, which undoes the 1000 that Mgr sets during a drag.
    /// </summary>
    public class Item : MonoBehaviour
    {
        public int type;
        public Vector3 initPos;
        public GameObject box;
        public SpriteRenderer sp;
        int sortingOrder;

        private void Start()
        {
            initPos = transform.localPosition;
            sortingOrder = sp.sortingOrder;
        }

        /// <summary>
        /// initPos is the last slot given by toPos or toBox, so a failed drop returns the piece
        /// there rather than to its scene start.
        /// </summary>
        public void resetPos()
        {
            transform.localScale = Vector3.one;
            transform.DOLocalMove(initPos, 0.2f).onComplete = () =>
            {
                transform.localScale = Vector3.one;
                sp.sortingOrder = sortingOrder;
            };
        }

        public void toPos(Vector3 pos)
        {
            initPos = pos;
            transform.localScale = Vector3.one;
            transform.DOLocalMove(pos, 0.2f).onComplete = () =>
            {
                transform.localScale = Vector3.one;
                sp.sortingOrder = sortingOrder;
            };
        }

        /// <summary>
        /// Storing box lets Mgr spot a drop back into the same box and lay out the box the piece
        /// came from.
        /// </summary>
        public void toBox(Vector3 pos, GameObject box)
        {
            this.initPos = pos;
            this.box = box;
            transform.localScale = Vector3.one;
            transform.DOLocalMove(pos, 0.2f).onComplete = () =>
            {
                transform.localScale = Vector3.one;
                sp.sortingOrder = sortingOrder;
            };
        }
    }

    public class Mgr : MonoBehaviour
    {
        /// <summary>
        /// size.x is the width of one slot: slot i is centred at size.x / 2 + i * size.x, so size.x
        /// 3 gives 1.5, 4.5 and 7.5 for the first three slots.
        /// </summary>
        public Vector2 size = new Vector2(3, 3);
        Item currItem;
        bool drag;
        bool gameOver;
        Vector3 start;
        Vector3 moveOffset;
        public GameObject box0;
        public GameObject box1;
        public GameObject point;
        public List<Item> itemList;
        public Item basket;
        float z;

        private void Update()
        {
            if (gameOver)
            {
                return;
            }

            if (Input.GetMouseButtonDown(0))
            {
                RaycastHit2D hit2D = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector3.forward);
                if (hit2D.collider == null)
                {
                    return;
                }
                if (!hit2D.collider.tag.Equals("box"))
                {
                    return;
                }
                currItem = hit2D.collider.transform.GetComponent<Item>();
                start = Camera.main.ScreenToWorldPoint(Input.mousePosition);

                // The offset from pointer to piece and the piece's z are taken at the press and
                // reused while dragging, so the piece does not jump onto the pointer.
                z = currItem.transform.position.z;
                moveOffset = currItem.transform.position - start;
                return;
            }

            if (currItem != null && Input.GetMouseButton(0))
            {
                var now = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                now += moveOffset;
                now.z = z;
                currItem.transform.position = now;

                // The held piece is drawn above everything; the order is restored when a move
                // tween finishes.
                currItem.sp.sortingOrder = 1000;
                return;
            }

            if (currItem != null && Input.GetMouseButtonUp(0))
            {
                // Looks for a layer-9 collider within radius 1 of the piece; that collider's first
                // child is the box that receives the piece.
                Collider2D col = Physics2D.OverlapCircle(currItem.transform.position, 1f, 1 << 9);
                if (col != null)
                {
                    itemInToBox(currItem, col.transform.GetChild(0).gameObject);
                }
                else
                {
                    currItem.resetPos();
                }

                if (checkOver())
                {
                    gameOver = true;
                    MonoSingleton<ModuleManager>.Instance.timeManager.AddSchedule(new TimeManager.TaskEvent(() =>
                    {
                        StaticConstVariable.baseLevelMgr.GameResultAction(GameResult.Victory0);
                    }, 200));
                }
                currItem = null;
            }
        }

        void itemInToBox(Item item, GameObject box)
        {
            Vector3 slotPos = item.transform.localPosition;

            if (item.box != null && item.box == box)
            {
                item.resetPos();
                return;
            }
            // Reparenting comes first so refreshBox counts the piece. item.box still names the old
            // box here, because toBox changes it only below.
            item.transform.parent = box.transform;
            refreshBox(box);
            if (item.box != null)
            {
                refreshBox(item.box);
            }
            // Shows the first object still under point; once a piece has left point, that is the
            // next one waiting.
            showNext();

            // The piece is now the last child, so it takes slot childCount - 1, the same spot
            // refreshBox just gave it.
            slotPos.x = size.x / 2 + (box.transform.childCount - 1) * size.x;
            slotPos.y = 0;
            item.toBox(slotPos, box);
        }

        void showNext()
        {
            if (point.transform.childCount > 0)
            {
                point.transform.GetChild(0).gameObject.SetActive(true);
            }
        }

        void refreshBox(GameObject box)
        {
            int childCount = box.transform.childCount; Vector3 slotPos;
            for (int i = 0; i < childCount; i++)
            {
                var child = box.transform.GetChild(i);
                slotPos = child.localPosition;
                slotPos.x = size.x / 2 + i * size.x;
                slotPos.y = 0;
                child.GetComponent<Item>().toPos(slotPos);
            }

            // With more than four pieces the box shrinks so the row keeps the width of four slots.
            // Scale is 4 / childCount because size.x cancels, so 5 pieces give 0.8.
            if (childCount > 4)
            {
                box.transform.DOScale(new Vector3(size.x * 4 / (size.x * childCount), size.x * 4 / (size.x * childCount), 1), 0.1f);
            }
            else
            {
                box.transform.DOScale(Vector3.one, 0.1f);
            }
        }

        bool checkOver()
        {
            // Passes only with point empty and exactly four pieces in each box; each piece is
            // compared with its box's first piece.
            if (point.transform.childCount == 0 && box0.transform.childCount == 4 && box1.transform.childCount == 4)
            {
                int type = box0.transform.GetChild(0).GetComponent<Item>().type;
                for (int i = 0; i < 4; i++)
                {
                    if (type != box0.transform.GetChild(i).GetComponent<Item>().type)
                    {
                        return false;
                    }
                }
                type = box1.transform.GetChild(0).GetComponent<Item>().type;
                for (int i = 0; i < 4; i++)
                {
                    if (type != box1.transform.GetChild(i).GetComponent<Item>().type)
                    {
                        return false;
                    }
                }

                return true;
            }

            return false;
        }
    }
}
