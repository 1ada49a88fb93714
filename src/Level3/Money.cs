/*
 * Holds the level's cash as an integer total that starts at 100. It animates the money's first UI
 * node toward a screen position whenever money is spent.
 */
using DG.Tweening;
using UnityEngine;

namespace Level3
{
    public class Money : MonoBehaviour
    {

        public Sprite sprite50;
        public int total = 100;
        private UiEquiptNode uiEquiptNode;
        public void Use50(Vector3 endPos)
        {
            
            uiEquiptNode = GetComponent<EquiptNode>().uiEquiptNodes[0];
            // The total drops before the tween starts, so a caller checking total right afterwards
            // sees the new value. From 100, two calls give 50 and then 0. Only the completion that
            // sees 0 hides the node and schedules Victory0 with a delay argument of 1000.
            total -= 50;
            uiEquiptNode.transform.DOMove(endPos, 0.2f).onComplete = () =>
            {
                uiEquiptNode.SetSprite(sprite50);
                uiEquiptNode.GotoInitPosition();
                if (total == 0)
                {
                    uiEquiptNode.Hide();
                    ModuleManager.Instance.timeManager.AddSchedule(new TimeManager.TaskEvent (()=>
                    {
                        StaticConstVariable.baseLevelMgr.GameResultAction(GameResult.Victory0);
                    }),1000);
                }
                
            };
        }

        public void Use100(Vector3 endPos)
        {
            uiEquiptNode = GetComponent<EquiptNode>().uiEquiptNodes[0];
            // Use100 does not change total. It moves the node, hides it and ends the level as
            // GameDefeat1.
            uiEquiptNode.transform.DOMove(endPos, 0.2f).onComplete = () =>
            {
                uiEquiptNode.Hide();
                StaticConstVariable.baseLevelMgr.GameResultAction(GameResult.GameDefeat1);
            };
        }
    }
}
