/*
 * Counts sheep killed and sheep escaped, and reports the level result once either count reaches
 * five.
 */
using UnityEngine;

namespace Level2002
{
    public class Mgr : SingletonMono<Mgr>
    {
        public int winCount = 0;
        public int loseCount = 0;
        public void AddSheep()
        {
            winCount++;
            
            Victory();
        }

        public void Victory()
        {
            // Wins are checked first, so with both counts at 5 the result is victory; below 5 on
            // both, nothing happens.
            if (winCount >= 5)
            {
                StaticConstVariable.baseLevelMgr.GameResultAction(GameResult.Victory0);
            }else if (loseCount >= 5)
            {
                StaticConstVariable.baseLevelMgr.GameResultAction(GameResult.GameDefeat1);
            }
        }
        
    }
}
