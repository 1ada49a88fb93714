/*
 * Level 2 callbacks that turn item animations into progress. Each clip other than catfood adds 0.1
 * to the shared TwoDProgress bar and declares Victory0 once the bar reports full. Clips whose
 * names contain clean_rubbish are also counted, and the fourth one unlocks the bag.
 * UpdateProgress2 also reveals the cat food on catfood and plays the clean sound on victory, and
 * CatBark plays the cat animation.
 */
using UnityEngine;
namespace Level2{
    public class CallBackClass : MonoBehaviour
    {
        public EquiptNode bag;

        public Cat cat;
        public GameObject catfood;

        int currentCount;
        const int totalCount = 4;



        public void UpdateProgress(string animationClipName, RaycastHit2D hit, BaseEquipt myself)
        {
            // A clip named exactly catfood leaves both the bar and the rubbish count untouched in
            // this overload.
            if (animationClipName == "catfood")
            {
                return;
            }
            if (animationClipName.Contains("clean_rubbish"))
            {
                AddCount();
            }
            SingletonMono<Mgr>.Instance.TwoDProgress.UpdateProgressByPercent(0.1f);
            if (SingletonMono<Mgr>.Instance.TwoDProgress.isFull)
            {
                StaticConstVariable.baseLevelMgr.GameResultAction(GameResult.Victory0);
            }
        }
        public void UpdateProgress2(string animationClipName, RaycastHit2D hit, EquiptNode myself)
        {
            if (animationClipName == "catfood")
            {
                catfood.gameObject.SetActive(true);
                return;
            }
            if (animationClipName.Contains("clean_rubbish"))
            {
                AddCount();
            }
            SingletonMono<Mgr>.Instance.TwoDProgress.UpdateProgressByPercent(0.1f);
            if (SingletonMono<Mgr>.Instance.TwoDProgress.isFull)
            {
                ModuleManager.Instance.audioManger.Play_clean();

                StaticConstVariable.baseLevelMgr.GameResultAction(GameResult.Victory0);
            }
        }


        public void AddCount()
        {
            currentCount++;
            // Equality rather than >= makes the unlock fire once, on the fourth clean_rubbish
            // clip; later calls keep counting without effect.
            if (currentCount == totalCount)
            {
                bag.GetComponent<EquiptNode>().isCanUse = true;
            }
        }

        public void CatBark(RaycastHit2D hit, EquiptNode mySelf)
        {
            cat.PlayAnimation();
        }
    }
}
