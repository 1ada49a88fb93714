/*
 * Represents one sliding block: its top-left grid cell x,y, its cell size, its slide direction and
 * whether it is the player block. The point child marks the spot that is aligned with cell
 * positions, so move and moveTo subtract point.localPosition to put point exactly on the requested
 * spot, either at once or through a 0.15 s tween. getMovePosList supplies the board with the cells
 * a shifted footprint would newly cover.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class HuaRoadNode : MonoBehaviour
{
    public Transform point;
    public int x;
    public int y;
    public Vector2 size;
    public Dir dir;
    public HuaRoadNode target;

    RaycastHit2D hit0;
    RaycastHit2D hit1;

    Vector3 initPos;
    public bool isPlayer;
    // Use this for initialization
    void Start ()
    {
        // Places the transform so that point's current world position is kept, then records the
        // result as the reset position.
        transform.position = point.position - point.localPosition;
        initPos = transform.position;
	}

    public void move(Vector3 pos)
    {
        transform.position = pos - point.localPosition;
    }

    public void moveTo(Vector3 pos)
    {
        transform.DOMove(pos - point.localPosition, 0.15f);
    }

    public void resetPos()
    {
        transform.DOMove(initPos, 0.15f);
    }

    public void resetUse()
    {
        transform.DOMove(initPos, 0.15f);
    }

    public bool isHorizontal()
    {
        return dir == Dir.horizontal;
    }

    /// <summary>
    /// Returns the footprint shifted by offset along the slide axis, keeping only the cells outside
    /// the current footprint. For example, a horizontal block at x=2 with size.x=2 and offset -1
    /// covers columns 1 and 2, and only column 1 is returned.
    /// </summary>
    public List<Vector2> getMovePosList(int offset)
    {
        List<Vector2> cells = new List<Vector2>();
        Vector2 v;
        v = new Vector2();
        if(isHorizontal())
        {
            for(int j = 0; j < size.y; j++)
            {
                for(int i = 0; i < size.x; i++)
                {
                    v.x = x + i+ offset;
                    v.y = y + j;
                    if(x + i + offset <= x - 1 || !(x + i + offset < x + size.x))
                        cells.Add(v);
                }
            }
        }
        else
        {
            for(int i = 0; i < size.x; i++)
            {
                for(int j = 0; j < size.y; j++)
                {
                    v.y = y + j + offset;
                    v.x = x + i;
                    if(y + j + offset <= y - 1 || !(y + j + offset < y + size.y))
                        cells.Add(v);
                }
            }
        }
        return cells;
    }
}
