/*
 * Starts the level with an empty progress bar and decides the result. An emptied bar means defeat
 * at once. Once the last block has fallen past the bottom or been hidden, a full bar means victory
 * and any other level means defeat.
 */
using UnityEngine;

namespace Level21
{
    public class Mgr : SingletonMono<Mgr>
    {
        public TwoDProgress TwoDProgress;
        public GameObject lastGo;
        
        

        void Start()
        {
            StaticConstVariable.baseLevelMgr.GameState = GameState.GameStart;
            TwoDProgress.currentPercent = 0;
            TwoDProgress.UpdateProgressByPercent(0);
            // Detect runs once a second, starting after one second, until it cancels itself.
            InvokeRepeating("Detect",1f,1f);
        }

        private void Detect()
        {
            if (StaticConstVariable.baseLevelMgr.GameState == GameState.GameOver)
            {
                return;
            }
            // lastGo counts as gone once its local y drops below -33 or once it has been
            // deactivated, for example by the player catching it.
            if (lastGo.transform.localPosition.y < -33 || lastGo.gameObject.activeSelf == false)
            {
                if (TwoDProgress.isFull == false)
                {
                    //没满
                    StaticConstVariable.baseLevelMgr.GameResultAction(GameResult.GameDefeat1);
                }
                else
                {
                    //满
                    StaticConstVariable.baseLevelMgr.GameResultAction(GameResult.Victory0);
                }
                // Stops further checks, so the result is reported only once.
                CancelInvoke();
            }
        }

        public void UpdateProgress(float progress)
        {
            TwoDProgress.UpdateProgressByPercent(progress);
            if (TwoDProgress.isFull == false && TwoDProgress.isEmpty)
            {
                StaticConstVariable.baseLevelMgr.GameResultAction(GameResult.GameDefeat0);
            }
                
        }
    }
}
