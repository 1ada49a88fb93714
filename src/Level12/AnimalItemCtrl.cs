/*
 * Makes a puzzle piece that can be dragged onto a grid. Pressing on the piece starts a drag that
 * keeps the grab offset. Above topBorder the piece is unparented; at or below it, it goes back
 * under initParent. Trigger stay and exit events keep a two-way record between the piece and the
 * cells it touches. If any touched cell has more than one owner, the piece counts as overlapping
 * and is tinted red. On release, a piece that overlaps or sits below the border returns home.
 * Otherwise it snaps to the nearest cell, is clamped, and the manager checks for victory.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

namespace Level12
{
    public class AnimalItemCtrl : MonoBehaviour
    {
        public string onTriggerName = "";
        /// <summary>
        /// World y that divides the board (above) from the tray. Pieces at or below it go back to
        /// their start.
        /// </summary>
        public float topBorder = -3.5f;
        public List<GridItemCtrl> grids = new List<GridItemCtrl>();

        public Color redColor = Color.red;
        public Vector2 minMaxX;
        public Vector2 minMaxY;
        /// <summary>
        /// The piece's position minus the pointer's world position at press, so the piece does not
        /// jump to the pointer.
        /// </summary>
        Vector3 offset = Vector3.zero;

        Vector3 initPos;
        public Transform initParent;
        public bool isDrag = false;
        public LayerMask layerMask;
        public int initSort;

        public bool isBorder = false;
        SpriteRenderer spriteRenderer;
        private void Start()
        {
            // Every piece sets the game state to GameStart when it starts.
            StaticConstVariable.baseLevelMgr.GameState = GameState.GameStart;
            initParent = transform.parent;
            initPos = transform.position;
            initSort = GetComponent<SpriteRenderer>().sortingOrder;
            spriteRenderer = GetComponent<SpriteRenderer>();
        }

        public void GotoInitPos()
        {
            transform.SetParent(initParent);
            transform.localScale = Vector3.one;
            transform.DOMove(initPos,.3f);
        }

        void Update()
        {
            if (StaticConstVariable.baseLevelMgr.GameState == GameState.GameOver)
                return;
            if (Input.GetMouseButtonDown(0))
            {
                //鼠标按下
                RaycastHit2D hitInfo = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector3.forward, 1000000, layerMask);
                // The ray only checks layers in layerMask, and only a hit on this piece's own
                // collider starts the drag.
                if (hitInfo.collider == GetComponent<Collider2D>())
                {
                    isDrag = true;
                    
                    // A high sorting order draws the dragged piece above the others. The original
                    // order is restored on release.
                    GetComponent<SpriteRenderer>().sortingOrder = 20000;
                    //鼠标位置
                    Vector3 mousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
                    mousePos = Camera.main.ScreenToWorldPoint(mousePos);//转换到世界坐标系
                    offset = transform.position - mousePos;//鼠标距离顶部距离
                }
            }
            else if (Input.GetMouseButton(0))
            {
                //鼠标拖拽中
                if (isDrag)
                {
                    Vector3 mousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
                    mousePos = Camera.main.ScreenToWorldPoint(mousePos);
                    transform.position = offset + mousePos;
                    // The parent changes with each frame's position, so crossing topBorder while
                    // dragging moves the piece in or out of the tray parent.
                    if (transform.position.y > topBorder)
                    {
                        transform.SetParent(null);
                        transform.localScale = Vector3.one;
                    }
                    else
                    {
                        transform.SetParent(initParent);
                        transform.localScale = Vector3.one;
                    }
                }
            }
            else if (Input.GetMouseButtonUp(0))
            {//鼠标弹起
                // Every piece runs this on any release. A piece that was not dragged but sits at
                // or below topBorder is also tweened back to its start.
                GetComponent<SpriteRenderer>().sortingOrder = initSort;
                if (transform.position.y > topBorder)
                {
                    if (isDrag)
                    {
                        DetectBorder();
                        // isBorder is recomputed first, so a piece released on top of another goes
                        // home instead of snapping.
                        if (isBorder)
                        {
                            GotoInitPos();
                        }
                        else
                        {
                            GotoNearPos();
                        }
                    }
                }
                else
                {
                    GotoInitPos();
                }
                isDrag = false;
            }
        }

        /// <summary>
        /// minMaxX and minMaxY each hold the minimum in x and the maximum in y. For example,
        /// minMaxX = (-2, 2) keeps the piece's x between -2 and 2.
        /// </summary>
        void ClampXY()
        {
            //钳位 限定边界
            if (transform.position.x < minMaxX.x)
            {
                transform.position = new Vector3(minMaxX.x, transform.position.y, transform.position.z);
            }
            if (transform.position.x > minMaxX.y)
            {
                transform.position = new Vector3(minMaxX.y, transform.position.y, transform.position.z);
            }

            if (transform.position.y > minMaxY.y)
            {
                transform.position = new Vector3(transform.position.x, minMaxY.y, transform.position.z);
            }
            if (transform.position.y < minMaxY.x)
            {
                transform.position = new Vector3(transform.position.x, minMaxY.x, transform.position.z);
            }
        }

        private void OnTriggerStay2D(Collider2D collision)
        {
            // Stay fires on every physics step while the piece overlaps a cell. The Contains
            // checks in AddOwner and AddGrid stop duplicate entries.
            if (collision.gameObject.name.Contains("GridItem"))
            {
                GridItemCtrl gridItemCtrl = collision.gameObject.GetComponent<GridItemCtrl>();
                gridItemCtrl.AddOwner(this);
                AddGrid(gridItemCtrl);
                DetectBorder();
            }
        }

        private void OnTriggerExit2D(Collider2D collision)
        {
            // Removes the record in both directions, so the cell's owner count and this piece's
            // grid list stay in step.
            if (collision.gameObject.name.Contains("GridItem"))
            {
                GridItemCtrl gridItemCtrl = collision.gameObject.GetComponent<GridItemCtrl>();
                gridItemCtrl.RemoveOwner(this);
                RemoveGrid(gridItemCtrl);
            }
        }

        public void GotoNearPos()
        {
            // Gets the snap target from the manager. The release position is saved so it can be
            // put back if the piece overlaps after snapping.
            Vector3 gotoPos = SingletonMono<Mgr>.Instance.GotoNearPos(transform.position);
            var currentPos = transform.position;
            // After the 0.1-second snap, overlap is checked again. If the piece overlaps, it
            // returns to its release position. In both branches it is clamped and victory is
            // checked.
            transform.DOMove(gotoPos, .1f).onComplete = () =>
            {
                DetectBorder();
                if (isBorder)
                {
                    transform.position = currentPos;
                    ClampXY();
                    SingletonMono<Mgr>.Instance.Victory();
                }
                else
                {
                    ClampXY();
                    SingletonMono<Mgr>.Instance.Victory();
                }
            };
        }

        void AddGrid(GridItemCtrl gridItemCtrl)
        {
            if (!grids.Contains(gridItemCtrl))
            {
                grids.Add(gridItemCtrl);
            }          
        }

        void RemoveGrid(GridItemCtrl gridItemCtrl)
        {
            if (grids.Contains(gridItemCtrl))
            {
                grids.Remove(gridItemCtrl);
            }
            // Once the piece touches no cells, the overlap flag and the red tint are cleared.
            if (grids.Count == 0)
            {
                isBorder = false;
                spriteRenderer.color = Color.white;
            }
        }

        /// <summary>
        /// Overlap means any touched cell has more than one owner. For example, two pieces touching
        /// one cell give it owners.Count 2, so this piece turns red. Otherwise it is reset to
        /// white.
        /// </summary>
        void DetectBorder()
        {
            foreach(GridItemCtrl gridItemCtrl in grids)
            {
                if(gridItemCtrl.owners.Count > 1)
                {
                    isBorder = true;
                    spriteRenderer.color = redColor;
                    return;
                }
            }
            isBorder = false;
            spriteRenderer.color = Color.white;
        }
    }
}
