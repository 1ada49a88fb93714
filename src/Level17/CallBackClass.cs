/*
 * Tracks a shopping round. Each buyGoods callback with a new animation name counts one item and
 * adds 1/17 to the progress bar, and the 17th distinct item reports Victory0. startGame shows the
 * bar at zero, and catEnd only sets gameOver.
 */
using Helper;
using System.Collections.Generic;
using UnityEngine;

namespace Level17
{
    public class CallBackClass : MonoBehaviour
    {
        public TDProgress shopProgress;
        private bool gameStart = false;

        private List<string> buyGoodsList = new();

        private bool gameOver = false;
        private int buyProgress = 0;
        private void Awake()
        {
            shopProgress.gameObject.SetActive(false);
            shopProgress.setProgress(0f);
        }

        public void buyGoods(string animName, RaycastHit2D hit2D,EquiptNode equiptNode)
        {
            // Repeated names are ignored, so buying the same goods twice never advances the count.
            // Seventeen distinct names fill the bar (17 × 1/17 = 1).
            if (buyGoodsList.IndexOf(animName) == -1)
            {
                buyGoodsList.Add(animName);
                buyProgress++;
                shopProgress.addProgress(1.00f/17);
                if (buyProgress >= 17)
                {
                    overGame();
                }
            }
        }

        public void catEnd(string animName)
        {
            gameOver = true;
        }
        private void overGame()
        {
            gameOver = true;
            StaticConstVariable.baseLevelMgr.GameResultAction(GameResult.Victory0);
        }
        public void startGame(string animName)
        {
            shopProgress.gameObject.SetActive(true);
            shopProgress.setProgress(0f);
            gameStart = true;

        }
    }
}
