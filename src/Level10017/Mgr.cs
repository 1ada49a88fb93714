/*
 * Chase on a graph of CircleItem nodes: the player moves the police to a neighbouring node, then
 * the thief answers with a move. Each node lists its neighbours in circleItems. Mgr.Update takes a
 * tap only on the player's turn and tweens the police. On arrival it either wins, when the police
 * reaches the thief's node, or lets TheifAction score the thief's neighbours and tween the thief
 * to the best one. index blocks input from the tap until the thief's tween ends.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Random = UnityEngine.Random;

namespace Level10017
{
    public class CircleItem : MonoBehaviour
    {
        /// <summary>
        /// Neighbours of this node, in one direction only; IsNextCircleItem does a linear search of
        /// this array.
        /// </summary>
        public CircleItem[] circleItems;

        public bool IsNextCircleItem(CircleItem nextCirleItem)
        {
            foreach (var item in circleItems)
            {
                if (item == nextCirleItem)
                {
                    return true;
                }
            }
            return false;
        }
    }

    public class Mgr : MonoBehaviour
    {
        public Transform police;
        public Transform thief;
        public CircleItem policeCircle;
        public CircleItem thiefCircle;
        [SerializeField]
        int index;

        private void Update()
        {
            if (index == 0 && Input.GetMouseButtonDown(0))
            {
                RaycastHit2D hit2D = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector3.forward);
                if (hit2D.collider == null)
                {
                    return;
                }
                CircleItem circle = hit2D.collider.GetComponent<CircleItem>();
                // Taps on a node that is not a neighbour of the police's node are ignored.
                if (!policeCircle.IsNextCircleItem(circle))
                {
                    return;
                }
                index++;
                police.DOMove(circle.transform.position, 0.5f).onComplete = () =>
                {
                    // The police's node is updated only when the tween ends, so TheifAction sees
                    // the new position.
                    policeCircle = circle;
                    if (policeCircle == thiefCircle)
                    {
                        StaticConstVariable.baseLevelMgr.GameResultAction(GameResult.Victory0);
                        return;
                    }
                    TheifAction();
                };
            }
        }

        void TheifAction()
        {
            // Each candidate is a neighbour of the thief's node, scored by count.
            List<CircleData> list = new List<CircleData>();
            foreach (var item in thiefCircle.circleItems)
            {
                var data = new CircleData();
                data.circleItem = item;
                // A neighbour next to the police gets count 1, and no search starts from it.
                if (item.IsNextCircleItem(policeCircle))
                {
                    data.circleItem = item;
                    data.count++;
                    list.Add(data);
                    continue;
                }
                if (thiefCircle.IsNextCircleItem(policeCircle))
                {
                    // With the police adjacent, the police's own node is among the thief's
                    // neighbours, so it is skipped.
                    if (policeCircle == item)
                    {
                        continue;
                    }
                    // Candidates are added even with count 0.
                    list.Add(data);
                    // Walks up to four steps out from the candidate. It adds 1 whenever a node is
                    // next to the police and does not search past that node. For example, a
                    // neighbour B next to the police adds 1, and B's own neighbours are not
                    // visited.
                    foreach (var item1 in item.circleItems)
                    {
                        if (item1.IsNextCircleItem(policeCircle))
                        {
                            data.circleItem = item;
                            data.count++;
                            continue;
                        }
                        foreach (var item2 in item1.circleItems)
                        {
                            if (item2.IsNextCircleItem(policeCircle))
                            {
                                data.circleItem = item;
                                data.count++;
                                continue;
                            }
                            foreach (var item3 in item2.circleItems)
                            {
                                if (item3.IsNextCircleItem(policeCircle))
                                {
                                    data.circleItem = item;
                                    data.count++;
                                    continue;
                                }
                                foreach (var item4 in item3.circleItems)
                                {
                                    if (item4.IsNextCircleItem(policeCircle))
                                    {
                                        data.circleItem = item;
                                        data.count++;
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // The thief is not adjacent to the police, so the police's node cannot be a
                    // neighbour here; the same search runs without the skip.
                    list.Add(data);
                    foreach (var item1 in item.circleItems)
                    {
                        if (item1.IsNextCircleItem(policeCircle))
                        {
                            data.circleItem = item;
                            data.count++;
                            continue;
                        }
                        foreach (var item2 in item1.circleItems)
                        {
                            if (item2.IsNextCircleItem(policeCircle))
                            {
                                data.circleItem = item;
                                data.count++;
                                continue;
                            }
                            foreach (var item3 in item2.circleItems)
                            {
                                if (item3.IsNextCircleItem(policeCircle))
                                {
                                    data.circleItem = item;
                                    data.count++;
                                    continue;
                                }
                                foreach (var item4 in item3.circleItems)
                                {
                                    if (item4.IsNextCircleItem(policeCircle))
                                    {
                                        data.circleItem = item;
                                        data.count++;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Orders by count from highest to lowest, so list[0] holds the largest count.
            list.Sort((a,b)=> {
                return a.count < b.count ? 1 : -1; 
            });

            // With no node to go to, the thief stays and the turn goes back to the player.
            if (list.Count == 0)
            {
                index = 0;
                return;
            }
            thief.DOMove(list[0].circleItem.transform.position,0.5f).onComplete = ()=> {
                thiefCircle = list[0].circleItem;
                // The thief's node and the turn both change only when its tween ends.
                index = 0;
            };
        }
    }
    /// <summary>
    /// Score of one candidate node for the thief's move.
    /// </summary>
    public class CircleData
    {
        public CircleItem circleItem;
        public int count;
    }
}
