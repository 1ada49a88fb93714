/*
 * Runs a placement board. createrBox builds an x by y grid of GridData cells, each with a tinted
 * sprite. A PutItem is matched to the cell nearest its target point plus the cells in its
 * offsetList. changeCellColor and CanMatch highlight the cells a piece would cover, resetCellColor
 * clears those highlights, and getMatchGrid marks the cells used when all of them are free and in
 * range. CheckGameOver reports victory once every cell is used.
 */
using System.Collections.Generic;
using UnityEngine;

public class GridData
{
    //是否使用
    public bool isUse;
    //几列
    public int x;
    //几行
    public int y;
    /// <summary>
    /// Top-left corner of the cell in world space. The cell's sprite sits half a cell right and
    /// down from it, and GetClosestGrid measures from this corner.
    /// </summary>
    public Vector2 pos;
    public GridData(int x, int y, Vector2 pos)
    {
        this.x = x;
        this.y = y;
        this.pos = pos;
        isUse = false;
    }
}

public class GridGame : SingletonMono<GridGame>
{
    //几列
    public int x;
    //几行
    public int y;
    public GameObject boxCell;
    public Vector2 gridSize;
    public Transform box;
    public Color initColor;
    public Color changeColor;
    //x,y像开始的格子列表
    public List<Vector2> initUseList = new List<Vector2>();
    public GridData[,] gridlist;
    private SpriteRenderer[,] cellList;
    /// <summary>
    /// Cells highlighted by the preview methods, kept so resetCellColor can restore them to
    /// initColor.
    /// </summary>
    private List<SpriteRenderer> changeColorCell = new List<SpriteRenderer>();
    public GameResult victory;
    private Vector2 initPos;

    private void Start()
    {
        createrBox();
    }
    //创建格子集合
    public void createrBox()
    {
        gridlist = new GridData[x, y];
        cellList = new SpriteRenderer[x, y];
        Vector2 pos;
        pos = new Vector2();
        initPos = box.position;
        Vector2 halfCell = gridSize / 2;
        for (int i = 0; i < x; i++)
        {
            for (int j = 0; j < y; j++)
            {
                // Columns run right with i and rows run down with j. Example: with box at (0,0)
                // and gridSize (1,1), cell (2,1) has pos (2,-1) and its sprite sits at (2.5,-1.5).
                pos.x = initPos.x + i * gridSize.x;
                pos.y = initPos.y - j * gridSize.y;
                gridlist[i, j] = new GridData(i, j, pos);
                GameObject cell = Instantiate(boxCell, box);
                cell.name = i + "|" + j;
                cell.transform.position = new Vector3(pos.x+halfCell.x,pos.y-halfCell.y,0);
                cellList[i, j] = cell.GetComponent<SpriteRenderer>();
                cellList[i, j].color = initColor;
                cell.SetActive(true);
            }
        }
        // Pre-used cells are only flagged; their color stays initColor.
        for (int i = 0; i < initUseList.Count; i++)
        {
            gridlist[(int)initUseList[i].x, (int)initUseList[i].y].isUse = true;
        }
    }

    //判断该items是否可以放进该位置
    public bool CanMatch(PutItem putItem)
    {
        // The anchor cell must be free but is not highlighted here. Each offset cell that is in
        // range and free turns changeColor as it is checked, so cells colored before a failing
        // offset stay colored until resetCellColor runs.
        GridData grid = GetClosestGrid(putItem.GetTargetPosition());
        if (grid == null)
        {
            return false;
        }
        if (grid.isUse)
        {
            return false;
        }
        for (int i = 0; i < putItem.offsetList.Length; i++)
        {
            Vector2 offset = putItem.offsetList[i];
            // Example: in a 3 by 2 grid, anchor (2,0) with offset (1,0) gives column 3, which is
            // out of range, so the piece cannot go there.
            int x = grid.x + (int)offset.x;
            int y = grid.y + (int)offset.y;
            if(x < 0 || x >= gridlist.GetLength(0))
            {
                return false;
            }
            if (y < 0 || y >= gridlist.GetLength(1))
            {
                return false;
            }
            GridData newgrid = gridlist[grid.x + (int)offset.x, grid.y + (int)offset.y];
            if (newgrid == null)
            {
                return false;
            }
            if (newgrid.isUse)
            {
                return false;
            }
            cellList[newgrid.x, newgrid.y].color = changeColor;
            changeColorCell.Add(cellList[newgrid.x, newgrid.y]);
        }
        return true;
    }
    public void resetCellColorByGrid(GridData grid)
    {
        cellList[grid.x, grid.y].color = initColor;
    }
    public void changeCellColorByGrid(GridData grid)
    {
        cellList[grid.x, grid.y].color = changeColor;
    }
    public void useGrid(GridData grid)
    {
        grid.isUse = true;
        cellList[grid.x, grid.y].color = changeColor;
    }
    public void unUseGrid(GridData grid)
    {
        grid.isUse = false;
        cellList[grid.x, grid.y].color = initColor;
    }
    //改变最该近和items移动到该点能用到的col颜色
    public void changeCellColor(PutItem putItem)
    {
        resetCellColor();
        GridData grid = GetClosestGrid(putItem.GetTargetPosition());
        if (grid != null&& !grid.isUse)
        {
            cellList[grid.x, grid.y].color = changeColor;
            changeColorCell.Add(cellList[grid.x, grid.y]);
        }
        for (int i = 0; i < putItem.offsetList.Length; i++)
        {
            Vector2 offset = putItem.offsetList[i];
            int x = grid.x + (int)offset.x;
            int y = grid.y + (int)offset.y;
            // Offset cells that are out of range or used are simply left unhighlighted, so the
            // preview can be partial.
            if (x >= 0 && x < gridlist.GetLength(0) && y >= 0 && y < gridlist.GetLength(1))
            {
                GridData newgrid = gridlist[grid.x + (int)offset.x, grid.y + (int)offset.y];
                if (newgrid != null && !newgrid.isUse)
                {
                    cellList[newgrid.x, newgrid.y].color = changeColor;
                    changeColorCell.Add(cellList[newgrid.x, newgrid.y]);
                }
            }
        }
    }
    //将已经改变颜色的格子恢复原来颜色
    public void resetCellColor()
    {
        for (int i = 0; i < changeColorCell.Count; i++)
        {
            changeColorCell[i].color = initColor;
        }
        changeColorCell.Clear();
    }

    //返回放在集合中的每格子如果可以的话
    public GridData getMatchGrid(PutItem putItem)
    {
        GridData grid = GetClosestGrid(putItem.GetTargetPosition());
        if (grid == null)
        {
            return null;
        }
        if (grid.isUse)
        {
            return null;
        }
        // Cells are gathered first and marked used only after every offset passes, so a rejected
        // placement changes nothing. The anchor is part of the list and is the value returned.
        bool isRight = true;
        List<GridData> gridDatas = new List<GridData>();
        gridDatas.Add(grid);
        for (int i = 0; i < putItem.offsetList.Length; i++)
        {
            Vector2 offset = putItem.offsetList[i];
            int x = grid.x + (int)offset.x;
            int y = grid.y + (int)offset.y;
            if (x < 0 || x >= gridlist.GetLength(0))
            {
                return null;
            }
            if (y < 0 || y >= gridlist.GetLength(1))
            {
                return null;
            }
            GridData newgrid = gridlist[grid.x + (int)offset.x, grid.y + (int)offset.y];
            if (newgrid == null)
            {
                isRight = false;
                break;
            }
            if (newgrid.isUse)
            {
                isRight = false;
                break;
            }
            gridDatas.Add(newgrid);
        }
        if (isRight)
        {
            for (int i = 0; i < gridDatas.Count; i++)
            {
                useGrid(gridDatas[i]);
            }

            putItem.setPutGridList(gridDatas);
            return grid;
        }
        return null;
    }
    //返回和某个点最近的格子
    public GridData GetClosestGrid(Vector2 pos)
    {
        // Squared distances are compared, so a point farther than about 316 units (the square root
        // of 100000) from every cell corner gives null.
        float mindis = 100000;
        float dis = 0;
        GridData resultgrid = null;
        for (int i = 0; i < x; i++)
        {
            for (int j = 0; j < y; j++)
            {
                dis = (gridlist[i, j].pos - pos).sqrMagnitude;
                if (dis < mindis)
                {
                    mindis = dis;
                    resultgrid = gridlist[i, j];
                }
            }
        }
        return resultgrid;
    }

    /// <summary>
    /// Example: in a 2 by 2 grid with three cells used, the loop returns at the free cell; once the
    /// fourth is used, victory is reported.
    /// </summary>
    public void CheckGameOver()
    {
        for (int i = 0; i < x; i++)
        {
            for (int j = 0; j < y; j++)
            {
                if (!gridlist[i, j].isUse)
                {
                    return;
                }
            }
        }
        Print.Log("win");
        StaticConstVariable.baseLevelMgr.GameResultAction(victory);

    }
}
