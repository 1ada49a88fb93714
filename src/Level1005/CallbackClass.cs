/*
 * Handles this level's callbacks. StartGame sets gameing and starts the "godidle" animation.
 * clickStu shows the answer trigger that matches the clicked node. GameOver sets gameOver and then
 * passes the result to the shared level manager.
 */
using DG.Tweening;
using Game;
using Ins;
using UnityEngine;

namespace Level1005
{
    public class CallBackClass : SingletonMono<CallBackClass>
    {
        public GameObject godTirgger;
        public bool gameOver = false;
        public bool gameing = false;

        public void StartGame(string anim)
        {
            gameing = true;
            SingletonMono<GameAnimationMgr>.Instance.mAnimator.Play("godidle");
        }

        public void clickStu(RaycastHit2D hit, EquiptNode equiptNode)
        {
            // Looks up "triggerNode/answer_" plus the clicked node's name under the node's
            // grandparent. If no such child exists, Find returns null and the gameObject access
            // throws.
            equiptNode.transform.parent.parent.Find("triggerNode/answer_" + equiptNode.transform.name).gameObject.SetActive(true);
        }

        void GameOver(GameResult gameResult)
        {
            gameOver = true;
            StaticConstVariable.baseLevelMgr.GameResultAction(gameResult);
        }
    }
}
