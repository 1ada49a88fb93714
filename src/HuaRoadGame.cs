/*
 * Runs a sliding-block puzzle on an x by y grid of cells. createrBox builds the cell positions and
 * marks the cells covered by each block under box. On press, the code works out the lowest and
 * highest grid index the tapped block can reach along its axis and stores them in canMoveSize.
 * While the button is held, the block follows the pointer within that range. On release, it snaps
 * to the nearest cell, the occupancy marks move with it, and the game ends if the player block's
 * left column reaches x - 2. A chain of tips, advanced when the dragged block reaches the cell the
 * current tip points at, runs alongside the play.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
/// <summary>
/// One board cell: its column, its row, its world position and whether a block covers it; it starts
/// uncovered.
/// </summary>
public class HuaRoadGrid
{
    public bool isUse;
    public int x;
    public int y;
    public Vector2 pos;
    public HuaRoadGrid(int x, int y, Vector2 pos)
    {
        this.x = x;
        this.y = y;
        this.pos = pos;
        isUse = false;
    }
}
/// <summary>
/// Serialized tip entry: pos is the grid cell the tip points at, and size is passed to the tip view
/// as two ints.
/// </summary>
[Serializable]
public class HuaRoadTipsData
{
    public Vector2 pos;
    public Vector2 size;
}
public class HuaRoadGame : MonoBehaviour
{
    public int x;
    public int y;
    public GameObject boxCell;
    public Vector2 gridSize;
    /// <summary>
    /// Indexed [column, row]. Rows go downward in world space, so a larger j means a lower y.
    /// </summary>
    public GridData[,] gridlist;
    Vector2 initPos;
    public List<HuaRoadNode> nodes = new List<HuaRoadNode>();

    public Transform box;

    private bool drag;
    public List<HuaRoadTipsData> tipsData = new List<HuaRoadTipsData>();
    public List<Transform> tipsDataTarget = new List<Transform>();

    /// <summary>
    /// The reachable range along the drag axis, worked out on press: .x is the smallest allowed
    /// index and .y the largest. These are index values held in a Vector2, not a position or a
    /// size.
    /// </summary>
    public Vector2 canMoveSize;
    /// <summary>
    /// Pointer world position from the previous frame; the drag applies only the change since then.
    /// </summary>
    public Vector3 lastMovePos;
    public HuaRoadNode currNode;
    float dtMove = 0;

    public bool gameOver;
    public HuaRoadTips tipsNode;
    /// <summary>
    /// Count of tips already shown, so tipsIdx - 1 is the tip currently on screen.
    /// </summary>
    private int tipsIdx;
    private bool isShowTips;
	// Use this for initialization
	void Start ()
    {
        gameOver = false;
        createrBox();
        // The flag is read once here, so later changes in the scene manager do not affect this
        // board.
        isShowTips = ModuleManager.Instance.sceneMgr.isHasShowTips;
        showTips();
	}

    public void createrBox()
    {
        // Cell (i, j) sits at initPos + (i * gridSize.x, -j * gridSize.y); for example, with
        // gridSize (1,1), cell (2,3) sits 2 right of and 3 below box's position.
        gridlist = new GridData[x, y];
        Vector2 pos = Vector2.zero;
        initPos = box.position;
        HuaRoadNode node;
        for (int i = 0; i < x; i++)
        {
            for (int j = 0; j < y; j++)
            {
                pos.x = initPos.x + i * gridSize.x;
                pos.y = initPos.y - j * gridSize.y;
                gridlist[i, j] = new GridData(i, j, pos);
            }
        }
        // Every child of box is expected to carry a HuaRoadNode whose x,y is its top-left cell;
        // the block is snapped to that cell.
        for(int i = 0; i < box.childCount; i++)
        {
            node = box.GetChild(i).GetComponent<HuaRoadNode>();
            node.move(gridlist[node.x, node.y].pos);
            nodes.Add(node);

            // Marks the whole footprint as used; for example, a block at (1,2) of size (2,1) marks
            // cells (1,2) and (2,2).
            for(int i2 = 0; i2 < node.size.x; i2++)
            {
                for(int j2 = 0; j2 < node.size.y; j2++)
                {
                    gridlist[node.x + i2, node.y + j2].isUse = true;
                }
            }

        }
    }
	// Update is called once per frame
	void Update ()
    {
        // A drag under way still ends on release over UI.
        if (!drag && UIRoot.CheckGuiRaycastObjects())
        {
            return;
        }
        if (StaticConstVariable.baseLevelMgr.GameState == GameState.GamePlayingAnim)
        {
            return;
        }
        if (gameOver)
        {
            return;
        }


        if (!drag && Input.GetMouseButtonDown(0))
        {
            RaycastHit2D hit = Physics2D.Raycast(
                Camera.main.ScreenToWorldPoint(Input.mousePosition),
                Vector3.forward);
            if(hit.collider == null)
            {
                return;
            }
            if(!hit.collider.tag.Equals("huaRoadNode"))
            {
                return;
            }
            drag = true;
            currNode = hit.collider.GetComponent<HuaRoadNode>();
            List<Vector2> cells;
            bool blocked = false;
            // Sets the reference point so the first held frame moves the block only by pointer
            // motion after the press.
            lastMovePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            if (currNode.isHorizontal())
            {                
                canMoveSize.x = currNode.x;
                canMoveSize.y = currNode.x;
                // Walks left one column at a time. An offset of i - currNode.x shifts the
                // footprint so its left edge sits on column i, and getMovePosList returns only the
                // cells outside the block's current footprint. The first used cell stops the walk.
                for (int i = currNode.x - 1; i >= 0; i--)
                {
                    cells = currNode.getMovePosList(i - currNode.x);
                    for (int j = cells.Count - 1; j >= 0; j--)
                    {
                        if(gridlist[(int)cells[j].x, (int)cells[j].y].isUse)
                        {
                            blocked = true;
                            break;
                        }
                    }
                    if(blocked)
                    {
                        break;
                    }
                    canMoveSize.x = i;
                }
                // The flag must be cleared here, or a block stopped on the left would also stop
                // the rightward scan at once.
                blocked = false;
                // Here i is the column the block's right edge would reach. For example, with x=1,
                // size.x=2 and a board 6 wide, i=3 gives offset 1 and left column 2, and i=5 gives
                // offset 3 and left column 4.
                for (int i = currNode.x + (int)currNode.size.x; i < x; i++)
                {
                    cells = currNode.getMovePosList(i - currNode.x - (int)currNode.size.x + 1);
                    for (int j = 0; j < cells.Count; j++)
                    {
                        if (gridlist[(int)cells[j].x, (int)cells[j].y].isUse)
                        {
                            blocked = true;
                            break;
                        }
                    }
                    if(blocked)
                    {
                        break;
                    }
                    canMoveSize.y = i - (int)currNode.size.x + 1;    
                }
                
            }
            else
            {
                // Same scan along rows for a vertical block: canMoveSize.x is the topmost
                // reachable row and canMoveSize.y the lowest.
                canMoveSize.x = currNode.y;
                canMoveSize.y = currNode.y;
                for (int i = currNode.y - 1; i >= 0; i--)
                {
                    cells = currNode.getMovePosList(i - currNode.y);
                    for(int j = cells.Count - 1; j >= 0; j--)
                    {
                        if(gridlist[(int)cells[j].x, (int)cells[j].y].isUse)
                        {
                            blocked = true;
                            break;
                        }
                    }
                    if(blocked)
                    {
                        break;
                    }
                    canMoveSize.x = i;
                }
                blocked = false;
                for (int i = currNode.y + (int)currNode.size.y; i < y; i++)
                {
                    cells = currNode.getMovePosList(i - currNode.y - (int)currNode.size.y + 1);
                    for (int j = 0; j < cells.Count; j++)
                    {
                        if (gridlist[(int)cells[j].x, (int)cells[j].y].isUse)
                        {
                            blocked = true;
                            break;
                        }
                    }
                    if (blocked)
                    {
                        break;
                    }
                    canMoveSize.y = i - (int)currNode.size.y + 1;
                }
            }
            
        }
        else if (drag && Input.GetMouseButton(0))
        {
            dtMove = 0;
            float r = 0;
            // The block's anchor point, not its transform, gives the position that lines up with
            // cell positions.
            Vector2 pos = currNode.point.transform.position;
            if (currNode.isHorizontal())
            {
                dtMove = (Camera.main.ScreenToWorldPoint(Input.mousePosition) - lastMovePos).x;
                r = pos.x + dtMove;
                // The horizontal result is clamped between the world x of the leftmost and
                // rightmost allowed columns.
                if (pos.x + dtMove <= gridlist[(int)canMoveSize.x, 0].pos.x)
                {
                    r = gridlist[(int)canMoveSize.x, 0].pos.x;
                }
                else if (pos.x + dtMove >= gridlist[(int)canMoveSize.y, 0].pos.x)
                {
                    r = gridlist[(int)canMoveSize.y, 0].pos.x;
                }
                pos.x = r;
            }
            else
            {
                dtMove = (Camera.main.ScreenToWorldPoint(Input.mousePosition) - lastMovePos).y;
                r = pos.y + dtMove;
                // Row y decreases as the index grows, so the smallest index gives the upper limit
                // and the comparisons are reversed.
                if (pos.y + dtMove >= gridlist[0, (int)canMoveSize.x].pos.y)
                {
                    r = gridlist[0, (int)canMoveSize.x].pos.y;
                }
                else if (pos.y + dtMove <= gridlist[0, (int)canMoveSize.y].pos.y)
                {
                    r = gridlist[0, (int)canMoveSize.y].pos.y;
                }
                pos.y = r;
            }
            
            
            currNode.move(pos);
            tipsDeal(pos);
            lastMovePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Column x - 2 is the exit; reaching it while dragging ends the game at once, without
            // waiting for release.
            if (currNode.isPlayer && Mathf.Abs(pos.x - gridlist[x - 2, 0].pos.x) <= 0.01f)
            {
                GameOver();
            }
        }
        else if (drag && Input.GetMouseButtonUp(0))
        {
            Vector2 pos = currNode.point.transform.position;
            float x1, x2, r;
            if (currNode.isHorizontal())
            {
                // If no gap or cell matches, r keeps the current index and the block returns to
                // where it was.
                r = currNode.x;
                // Scans each gap between consecutive allowed cells. A position strictly inside a
                // gap snaps to the nearer end, and a tie goes to the higher index. For example,
                // with cells at 0 and 1, a position of 0.6 gives 0.6 >= 0.4, so it snaps to i+1. A
                // position within 0.01 of a cell takes that cell, but the scan goes on.
                for (int i = (int)canMoveSize.x; i < canMoveSize.y; i++)
                {
                    x1 = gridlist[i, 0].pos.x;
                    x2 = gridlist[i + 1, 0].pos.x;
                    if (pos.x > x1 && pos.x < x2)
                    {
                        if (pos.x - x1 >= x2 - pos.x)
                        {
                            pos.x = x2;
                            r = i + 1;
                            break;
                        }
                        else
                        {
                            pos.x = x1;
                            r = i;
                            break;
                        }
                    }
                    else if(Mathf.Abs(pos.x - x1) <= 0.01f)
                    {
                        pos.x = x1;
                        r = i;
                    }
                    else if(Mathf.Abs(pos.x - x2) <= 0.01f)
                    {
                        pos.x = x2;
                        r = i + 1;
                    }
                }
            }
            else
            {
                r = currNode.y;
                for (int i = (int)canMoveSize.x; i < canMoveSize.y; i++)
                {
                    x1 = gridlist[0, i].pos.y;
                    x2 = gridlist[0, i + 1].pos.y;
                    if (pos.y <= x1 && pos.y >= x2)
                    {
                        if (x1 - pos.y >= pos.y - x2)
                        {
                            pos.y = x2;
                            r = i + 1;
                            break;
                        }
                        else
                        {
                            pos.y = x1;
                            r = i;
                            break;
                        }
                    }
                    else if (Mathf.Abs(pos.y - x1) <= 0.01f)
                    {
                        pos.y = x1;
                        r = i;
                    }
                    else if (Mathf.Abs(pos.y - x2) <= 0.01f)
                    {
                        pos.y = x2;
                        r = i + 1;
                    }
                }
            }
            // The old footprint is cleared before the index changes; doing it after would clear
            // the new cells instead.
            for (int j = 0; j < currNode.size.y; j++)
            {
                for (int i = 0; i < currNode.size.x; i++)
                {
                    gridlist[currNode.x + i, currNode.y + j].isUse = false;
                }
            }
            if(currNode.isHorizontal())
            {
                currNode.x = (int)r;
            }
            else
            {
                currNode.y = (int)r;
            }
            for(int j = 0; j < currNode.size.y; j++)
            {
                for(int i = 0; i < currNode.size.x; i++)
                {
                    gridlist[currNode.x + i, currNode.y + j].isUse = true;
                }
            }
            tipsDeal(pos);
            currNode.moveTo(pos);
            // Game over on release is delayed by a value of 150 passed to the time manager, so the
            // 0.15 s snap tween can play first.
            if(currNode.isPlayer && Mathf.Abs(pos.x - gridlist[x-2, 0].pos.x) <= 0.01f)
            {
                ModuleManager.Instance.timeManager.AddSchedule(
                    new TimeManager.TaskEvent(delegate { GameOver(); }), 150
                    );
            }
            drag = false;
            currNode = null;
        }
    }

    public void GameOver()
    {
        // Setting gameOver stops Update from handling any further input.
        gameOver = true;
        drag = false;
        Print.Log("win");
        tipsNode.hide();
        StaticConstVariable.baseLevelMgr.GameResultAction(GameResult.Victory0);
    }

    public void tipsDeal(Vector2 pos)
    {
        // Tips are tracked only while a block is being dragged and tips are enabled.
        if (currNode == null || !isShowTips)
            return;
        if (tipsIdx >= tipsData.Count)
            return;
        // The tip on screen is the one before tipsIdx; reaching its cell shows the next tip.
        HuaRoadTipsData t = tipsData[tipsIdx - 1];
        Vector2 p = gridlist[(int)t.pos.x, (int)t.pos.y].pos;
        if(Mathf.Abs(p.x - pos.x) <= 0.01f && Mathf.Abs(p.y - pos.y) <= 0.01f)
        {
            showTips();
        }
    }

    public void showTips()
    {
        // Past the last tip, or with tips turned off, the tip view is hidden and the index stays
        // as it is.
        if (tipsIdx >= tipsData.Count || !isShowTips)
        {
            tipsNode.hide();
            return;
        }
        HuaRoadTipsData t = tipsData[tipsIdx];
        // The target transform is taken from the list parallel to tipsData at the same index.
        tipsNode.show(tipsDataTarget[tipsIdx], gridlist[(int)t.pos.x, (int)t.pos.y].pos, (int)t.size.x, (int)t.size.y);
        tipsIdx++;
    }

}
