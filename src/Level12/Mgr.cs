using System.Collections.Generic;
using UnityEngine;
namespace Level12
{
    public class Mgr : SingletonMono<Mgr>
    {
        public List<GridItemCtrl> grids = new List<GridItemCtrl>();
        void Start()
        {

        }
        public Vector3 GotoNearPos(Vector3 pos)
        {
            // The centre of the cell nearest the piece's pivot, which sits on one of its cells.
            Vector3 nearPos = pos;
            float nearDistance = float.MaxValue;
            foreach (GridItemCtrl grid in grids)
            {
                float distance = Vector2.Distance(grid.transform.position, pos);
                if (distance < nearDistance)
                {
                    nearDistance = distance;
                    nearPos = new Vector3(grid.transform.position.x, grid.transform.position.y, pos.z);
                }
            }
            return nearPos;
        }


        /// <summary>
        /// Reports victory once every cell is covered by exactly one piece.
        /// </summary>
        public void Victory()
        {
            foreach (GridItemCtrl grid in grids)
            {
                if (!grid.isFill || grid.owners.Count > 1)
                {
                    return;
                }
            }
            StaticConstVariable.baseLevelMgr.GameResultAction(GameResult.Victory0);
        }
    }
}
