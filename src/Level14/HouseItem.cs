/*
 * Grid cell for the path-drawing level: the Level14 manager assigns its x and y coordinates, asks
 * it whether another cell is orthogonally adjacent, disables its collider when the path moves on,
 * and marks it walked by showing its border child.
 */
using DG.Tweening;
using Helper;
using UnityEngine;

namespace Level14
{
    public class HouseItem : MonoBehaviour
    {
        public int x;
        public int y;
        public bool isWalk = false;
        public bool isPass = true;

        /// <summary>
        /// A cell counts as adjacent when it is in the same column with y differing by exactly 1,
        /// or in the same row with x differing by exactly 1. Diagonal cells and the cell itself (a
        /// difference of 0) return false. For example, (2,3) to (2,4) is true and (2,3) to (3,4) is
        /// false.
        /// </summary>
        public bool isNext(HouseItem nextHouse)
        {
            if (this.x == nextHouse.x)
            {
                if (Mathf.Abs(y - nextHouse.y) == 1)
                {
                    return true;
                }
                return false;
            }
            else if (this.y == nextHouse.y)
            {
                if (Mathf.Abs(x - nextHouse.x) == 1)
                {
                    return true;
                }
                return false;
            }
            else
            {
                return false;
            }
        }

        public void CloseCollider()
        {
            GetComponent<Collider2D>().enabled = false;
        }

        public void ShowPass()
        {
            isWalk = true;
            

            transform.FindChildByName("game_ui_border").gameObject.SetActive(true);
        }
    }
}
