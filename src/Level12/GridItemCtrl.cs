/*
 * Represents one grid cell and records which pieces currently touch it. isFill is true while at
 * least one owner is recorded, and more than one owner means pieces overlap on this cell.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Level12
{
    public class GridItemCtrl : MonoBehaviour
    {
        public List<AnimalItemCtrl> owners = new List<AnimalItemCtrl>();
        public AnimalItemCtrl owner;
        public bool isFill = false;
        public int x;
        public int y;
        public void AddOwner(AnimalItemCtrl owner)
        {
            if (!owners.Contains(owner))
            {
                owners.Add(owner);
                isFill = true;
            }
        }

        /// <summary>
        /// Removing a piece that is not listed does nothing. isFill is cleared only when the list
        /// becomes empty.
        /// </summary>
        public void RemoveOwner(AnimalItemCtrl owner)
        {
            if (owners.Contains(owner))
            {
                owners.Remove(owner);
            }
            if(owners.Count == 0)
            {
                isFill = false;
            }
        }
    }
}
