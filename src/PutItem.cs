/*
 * Lets the player drag a piece onto the board managed by the GridGame singleton. A press on this
 * item's own collider starts a drag that keeps the grab offset. Crossing topBorder upward detaches
 * the piece from its tray parent, and crossing back down reattaches it. While the piece is above
 * the border, its tint shows whether GridGame.CanMatch accepts the spot. On release above the
 * border, a matched grid cell receives the piece through a tween, which then asks GridGame to
 * check for game over. Otherwise the piece tweens back to the place, parent and color it had at
 * Start.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class PutItem : MonoBehaviour
{
    public Transform point;
    /// <summary>
    /// World y that separates the tray below from the board above.
    /// </summary>
    public float topBorder = -3.5f;
    public Color notPutColor = Color.gray;
    private bool isDrag;
    private Vector3 offset;
    public LayerMask layerMask;
    private Color initColor;
    int initSort;
    public SpriteRenderer spr;
    private Transform initParent;
    private Vector3 initPos;
    public Vector2[] offsetList;
    /// <summary>
    /// Board cells this piece holds; setPutGridList fills it and resetPutGridList releases and
    /// empties it.
    /// </summary>
    private List<GridData> putGridList;

    private bool isPlayScaleAnim = false;

    // Use this for initialization
    void Start ()
    {
        if(spr == null)
        {
            spr = GetComponent<SpriteRenderer>();
        }
        initSort = spr.sortingOrder;
        initColor = spr.color;
        initParent = transform.parent;
        initPos = transform.position;
    }

    // Update is called once per frame
    void Update ()
    {
        if(StaticConstVariable.baseLevelMgr.GameState == GameState.GameOver || StaticConstVariable.baseLevelMgr.GameState == GameState.GamePlayingAnim)
        {
            return;
        }
        if (Input.GetMouseButtonDown(0))
        {
            RaycastHit2D raycastHit2D = Physics2D.Raycast(
                Camera.main.ScreenToWorldPoint(Input.mousePosition),
                Vector3.forward, 1000000f, (int)layerMask);
            // Every PutItem raycasts on each press, but each one starts a drag only when the
            // topmost hit on layerMask is its own collider.
            if (raycastHit2D.collider == GetComponent<Collider2D>())
            {
                isDrag = true;
                spr.sortingOrder = 20000;
                var pointerPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
                pointerPos = Camera.main.ScreenToWorldPoint(pointerPos);
                // Keeping the grab offset stops the piece from jumping so its pivot sits under the
                // pointer.
                offset = transform.position - pointerPos;
                // Releases the cells held from the previous placement before the piece is moved
                // again.
                resetPutGridList();
            }
        }
        else if (Input.GetMouseButton(0))
        {
            if(isDrag == true)
            {
                var pointerPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
                pointerPos = Camera.main.ScreenToWorldPoint(pointerPos);
                transform.position = offset + pointerPos;
                spr.sortingOrder = 20000;

                // isPlayScaleAnim records which side of topBorder the piece was on, so reparenting
                // happens only once per crossing and not every frame.
                if(!isPlayScaleAnim && transform.position.y > topBorder)
                {
                    isPlayScaleAnim = true;
                    transform.SetParent(null);
                    transform.DOScale(Vector3.one, 0.2f);
                }
                else if(isPlayScaleAnim && transform.position.y <= topBorder)
                {
                    isPlayScaleAnim = false;
                    transform.SetParent(initParent);
                    transform.DOScale(Vector3.one, 0.2f);
                    // Board highlights are cleared when the piece returns to the tray area.
                    SingletonMono<GridGame>.Instance.resetCellColor();
                }
                CheckIsCollisionOther();
            }
        }
        else if(Input.GetMouseButtonUp(0))
        {
            // The below-border branch runs for every PutItem on any release, dragged or not, so
            // each piece resting below the border tweens back to its start position.
            if(transform.position.y > topBorder)
            {
                if(isDrag)
                {
                    SingletonMono<GridGame>.Instance.resetCellColor();
                    var matchGrid = SingletonMono<GridGame>.Instance.getMatchGrid(this);
                    if(matchGrid == null)
                    {
                        resetPutGridList();
                        GotoInitPos();
                    }
                    else
                    {
                        transform.SetParent(SingletonMono<GridGame>.Instance.box);
                        // point.localPosition is subtracted so the anchor point lands on the
                        // matched cell. The sorting order stays raised until the tween ends, so
                        // the piece draws on top while it moves.
                        transform.DOMove(new Vector3(matchGrid.pos.x, matchGrid.pos.y, transform.position.z) 
                            - point.localPosition, 0.5f).SetEase(Ease.OutQuad).onComplete = () =>
                            {
                                spr.sortingOrder = initSort;
                                SingletonMono<GridGame>.Instance.CheckGameOver();
                            };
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

    public void GotoInitPos()
    {
        // Color, parent, scale and position are all restored, and the sort order is restored only
        // after the 0.3 s move finishes.
        spr.DOColor(initColor, 0.3f);
        transform.SetParent(initParent);
        transform.DOScale(Vector3.one, 0.3f);
        transform.DOMove(initPos, 0.3f).onComplete = () =>
        {
            spr.sortingOrder = initSort;
        };
    }

    public void CheckIsCollisionOther()
    {
        // The validity tint is applied only above the border; in the tray the piece keeps its
        // original color.
        if(transform.position.y > topBorder)
        {
            if(SingletonMono<GridGame>.Instance.CanMatch(this))
            {
                spr.DOColor(initColor, 0.3f);
            }
            else
            {
                spr.DOColor(notPutColor, 0.3f);
            }
            
            SingletonMono<GridGame>.Instance.changeCellColor(this);
        }
        else
        {
            spr.DOColor(initColor, 0.3f);
        }
    }

    /// <summary>
    /// Same placement as a release above the border, but without reparenting to the board box and
    /// with a 0.3 s tween.
    /// </summary>
    public void CheckCanPut()
    {        
        var matchGrid = SingletonMono<GridGame>.Instance.getMatchGrid(this);
        if(matchGrid == null)
        {
            resetPutGridList();
            GotoInitPos();
            return;
        }
        transform.DOMove(matchGrid.pos - (Vector2)point.localPosition, 0.3f).onComplete = () =>
        {
            spr.sortingOrder = initSort;
            SingletonMono<GridGame>.Instance.CheckGameOver();
        };
    }

    public void setPutGridList(List<GridData> putGridList)
    {
        this.putGridList = putGridList;
    }

    public void resetPutGridList()
    {
        // A null list means no placement has been recorded yet.
        if(putGridList == null)
        {
            return;
        }
        for(int i = 0; i < putGridList.Count; i++)
        {
            SingletonMono<GridGame>.Instance.unUseGrid(putGridList[i]);
        }
        putGridList.Clear();
    }

    public Vector3 GetTargetPosition()
    {
        return point.transform.position;
    }
}
