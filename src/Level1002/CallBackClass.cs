/*
 * Callbacks for a level: a clicked node shows the answer object matching its name, and a game
 * result is passed on to the shared level manager.
 */
using UnityEngine;
using MyTools;

namespace Level1002
{
    public class CallBackClass : MonoBehaviour
    {

        public void Begin(string anim)
        {
        }

        public void clickStu(RaycastHit2D hit, EquiptNode equiptNode)
        {
            equiptNode.transform.parent.parent.Find("triggerNode/answer_" + equiptNode.transform.name).gameObject.SetActive(true);
        }



        private void GameOver(GameResult gameResult)
        {
            StaticConstVariable.baseLevelMgr.GameResultAction(gameResult);
        }
    }
}
