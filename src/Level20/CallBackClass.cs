/*
 * Central Level 20 game flow. Clicking the dustpan calls put_dumplings_in_water_start, which sends
 * the next dumpling toward the water; when that tween ends, put_dumplings_in_water clones a live
 * dumpling into the pot. Plated dumplings call PutDumplingsInPlate, which frees a pot slot,
 * reveals the next plate dumpling and advances the bar toward victory. BeginAnimation loses the
 * level if nothing was put in before its delay, and add_wood calms the mother.
 */
using System.Collections.Generic;
using UnityEngine;
namespace Level20{
    public class CallBackClass : SingletonMono<CallBackClass>
    {
        public List<GameObject> alive_dumplings;
        public List<GameObject> cooked_duplings;

        public int alive_index;
        public int dumplingsCount;
        public int cookedIndex;

        public GameObject dumplings_alive;
        public GameObject dumplings_cooked;

        public GameObject mom_donnot_put_much;

        public bool isPutDumplingsInWater = false;

        public void put_dumplings_in_water_start(string animationClipName, RaycastHit2D hit, EquiptNode myself)
        {
            isPutDumplingsInWater = true;
            // This overload hides the next dumpling at once without the water tween; the loop body
            // runs exactly once.
            for (int i = 0; i < 1; i++)
            {
                alive_dumplings[alive_index].gameObject.SetActive(false);
                alive_index++;
            }
        }
        public void put_dumplings_in_water_start()
        {
            isPutDumplingsInWater = true;
            alive_dumplings[alive_index].gameObject.AddComponent<AliveDumplingsMoveToWater>();
            alive_index++;
            // After the 20th dumpling is started, the cat's repeating reach is cancelled.
            if (alive_index >= 20)
            {
                SingletonMono<CatCtrl>.Instance.Cancel();
            }
        }
        public void put_dumplings_in_water()
        {
            GameObject go = Instantiate(dumplings_alive);
            go.transform.SetParent(dumplings_alive.transform.parent, false);
            go.SetActive(true);

            dumplingsCount++;
            // dumplingsCount counts dumplings in the pot: reaching 10 shows the warning and any
            // count above 10 is GameDefeat5. Plating decrements it, for example from 10 to 9,
            // which makes room for one more.
            if (dumplingsCount == 10)
            {
                mom_donnot_put_much.gameObject.SetActive(true);
            }
            if (dumplingsCount > 10)
            {
                StaticConstVariable.baseLevelMgr.GameResultAction(GameResult.GameDefeat5);
            }
        }
        public void BeginAnimation()
        {
            ModuleManager.Instance.timeManager.AddSchedule(new TimeManager.TaskEvent(() => 
            {
                // isPutDumplingsInWater is set only by the two start methods, so the check passes
                // once any dumpling has been started before the 7000 delay ends.
                if (!isPutDumplingsInWater)
                {
                    StaticConstVariable.baseLevelMgr.GameResultAction(GameResult.GmaeDefeat2);
                }
            }), 7000);
        }

        public void PutDumplingsInPlate()
        {
            dumplingsCount--;
            cooked_duplings[cookedIndex].gameObject.SetActive(true);
            cookedIndex++;

            SingletonMono<Mgr>.Instance.TwoDProgress.UpdateProgressByPercent(0.0333f);
            if (cookedIndex == alive_dumplings.Count)
            {
                StaticConstVariable.baseLevelMgr.GameResultAction(GameResult.Victory0);
            }
        }

        public void ClickCookedDumplings(RaycastHit2D hit, EquiptNode myself)
        {
            GameObject go = Instantiate(dumplings_cooked);
            go.transform.SetParent(dumplings_cooked.transform.parent, false);
            go.SetActive(true);
        }
        public void ClickCookedDumplings()
        {
            GameObject go = Instantiate(dumplings_cooked);
            go.transform.SetParent(dumplings_cooked.transform.parent, false);
            go.SetActive(true);
        }

        public void add_wood(string animationClipName, RaycastHit2D hit, EquiptNode myself)
        {
            SingletonMono<Mgr>.Instance.MomNotAngry();
        }
    }
}
