/*
 * Counts down a survival timer. Starting one second after Start, DeleteTime runs every second: it
 * decrements time, updates the label and shrinks the progress bar by 1/totalTime. Reaching zero
 * stops the repeat and reports Victory0. MiddleCtrl calls Cancel to stop the countdown when the
 * player loses.
 */
using Helper;
using UnityEngine;

namespace Level15
{
    public class Mgr : SingletonMono<Mgr>
    {
        public int time = 30;
        public MiddleCtrl MiddleCtrl;
        public TwoDProgress TwoDProgress;
        private float totalTime = 30.0f;
        private void Start()
        {
            InvokeRepeating("DeleteTime", 1.0f, 1.0f);
            TwoDProgress.UpdateProgressByPercent(1);
            // totalTime captures the starting seconds so each tick removes an equal share. With
            // time=30, each tick removes 1/30, and thirty ticks empty the bar.
            totalTime = time;
            TwoDProgress.currentPercent = 1;
        }

        private void DeleteTime()
        {
            time--;
            TwoDProgress.text.text = time + "s";
            TwoDProgress.UpdateProgressByPercent(-1f / totalTime);
            if (time == 0)
            {
                Cancel();
                StaticConstVariable.baseLevelMgr.GameResultAction(GameResult.Victory0);
            }
        }
        public void Cancel()
        {
            CancelInvoke();
        }
    }
}
