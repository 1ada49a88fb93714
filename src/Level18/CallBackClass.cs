/*
 * Animation callback target for this level. startGame plays the select box's skip show when the
 * start animation is named Begin2, and its first show (index 0) otherwise. buyGoods does nothing,
 * and overGame reports Victory0.
 */
using DG.Tweening;
using Helper;
using UnityEngine;

namespace Level18
{
    public class CallBackClass : MonoBehaviour
    {
        public SelectBox selectBox;
        private bool gameStart = false;

        private bool gameOver = false;

        private void Awake()
        {
        }

        public void buyGoods(string animName, RaycastHit2D hit2D, EquiptNode equiptNode)
        {

        }

        private void overGame()
        {
            gameOver = true;
            StaticConstVariable.baseLevelMgr.GameResultAction(GameResult.Victory0);
        }

        public void startGame(string animName)
        {
            gameStart = true;

            // Any other name, including null, takes the playShow(0) path.
            if (animName == "Begin2")
            {
                selectBox.playSkipShow();
            }
            else
            {
                selectBox.playShow(0);
            }
        }

    }
}
