/*
 * Drag-and-drop matching puzzle: pieces are dragged onto role slots. The level is won when every
 * role holds the piece named by its index. Mgr.Update handles press, hold and release. A release
 * over a free slot reparents the piece into it and tweens it to the slot's anchor; any other
 * release sends it back under outParent to its start. Item keeps its start pose and the placed
 * flag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Random = UnityEngine.Random;

namespace Level10018
{
    public class Item : MonoBehaviour
    {
        public bool isOut;
        public bool isGet;
        public Transform outParent;
        public Item parentItem;
        /// <summary>
        /// Size of the box Mgr tests for slots on release, centred on the piece.
        /// </summary>
        public Vector2 size;
        Vector3 initScale;
        public float scale = 0.5f;
        public float outY;//超过系那个y就认为是出来
        public Vector3 initPos;

        private void Start()
        {
            initPos = transform.localPosition;
            initScale = transform.localScale;
        }

        public void toInitY()
        {
            transform.DOLocalMoveY(initPos.y, 0.1f);
        }

        public void checkOut()
        {
            if (transform.localPosition.y >= outY)
            {
                isOut = true;
                transform.parent = outParent;
                initScale = transform.localScale;
            }
        }

        /// <summary>
        /// Moves to the slot's world position, shrinks to scale and marks the piece as placed.
        /// </summary>
        public void toCat(Vector3 pos)
        {
            isGet = true;
            // Keeps the piece's start z, so its draw depth does not change in the slot.
            pos.z = initPos.z;
            transform.DOMove(pos, 0.2f);
            transform.DOScale(Vector3.one * scale, 0.2f);
        }

        public void outCat()
        {
            isGet = false;
            // Undoes toCat: restores the start scale and the local start position under the
            // current parent.
            transform.DOScale(initScale, 0.2f);
            transform.DOLocalMove(initPos, 0.2f);
        }

        public void setIsGet(bool isGet)
        {
            this.isGet = isGet;
        }
    }
    public class Mgr : MonoBehaviour
    {
        Item currItem;
        bool drag;
        bool gameOver;
        Vector3 start;
        Vector3 moveOffset;
        public List<GameObject> roles;
        float z;

        private void Update()
        {
            if (gameOver)
            {
                return;
            }
            if (StaticConstVariable.baseLevelMgr.GameState == GameState.GamePlayingAnim)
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
                // If this piece is not yet out and its parentItem is placed, the drag goes to that
                // parentItem instead.
                if (!currItem.isOut && currItem.parentItem.isGet)
                {
                    currItem = currItem.parentItem;
                }
                start = Camera.main.ScreenToWorldPoint(Input.mousePosition);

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
                return;
            }

            if (currItem != null && Input.GetMouseButtonUp(0))
            {
                // The candidate slot is any layer-9 collider that overlaps an unrotated box of the
                // piece's size.
                Collider2D col = Physics2D.OverlapBox(currItem.transform.position, currItem.size, 0, 1 << 9);
                // A slot with exactly one child holds only its anchor, so it is free; a filled
                // slot sends the piece back.
                if (col != null && col.transform.childCount == 1)
                {
                    // Reparenting makes the piece the slot's child at index 1, which is the child
                    // checkOver reads.
                    currItem.transform.parent = col.transform;
                    currItem.toCat(col.transform.GetChild(0).position);
                    currItem.isOut = true;
                }
                else
                {
                    currItem.transform.parent = currItem.outParent;
                    currItem.isOut = false;
                    currItem.outCat();
                }

                if (checkOver())
                {
                    gameOver = true;
                    // The victory is scheduled through the time manager rather than reported at
                    // once; gameOver already blocks input in the meantime.
                    MonoSingleton<ModuleManager>.Instance.timeManager.AddSchedule(new TimeManager.TaskEvent(() =>
                    {
                        StaticConstVariable.baseLevelMgr.GameResultAction(GameResult.Victory0);
                    }, 200));
                }
                currItem = null;
            }
        }

        bool checkOver()
        {
            // Role i passes only when its second child is named i, so roles[2] needs a piece named
            // "2". An empty role or a wrong piece ends the check with false.
            for (int i = 0; i < roles.Count; i++)
            {
                if (roles[i].transform.childCount <= 1)
                {
                    return false;
                }
                else if (!roles[i].transform.GetChild(1).gameObject.name.Equals(i + ""))
                {
                    Print.Log("lose");
                    return false;
                }
            }

            Print.Log("win");
            return true;
        }
    }
}
