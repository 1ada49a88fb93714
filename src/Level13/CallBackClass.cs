/*
 * Handles this level's callbacks. The outcome depends on whether the stone has been moved. Start
 * records the stone's position, and the first time it differs, Update shows dialog message 0.
 * moveStone clears hasStone. The firecracker and ignition handlers check that flag: lighting with
 * the lighter always loses, and lighting with the sweet loses while the stone remains, otherwise
 * it plays the firecracker sound and wins.
 */
using DG.Tweening;
using Game;
using UnityEngine;

namespace Level13
{
    public class CallBackClass : MonoBehaviour
    {
        public GameObject stone;
        public SpeakDialog speakDialog;
        public GameObject woodenTrigger;
        public GameObject stickTrigger;
        public GameObject firecrackerTriggerHaveStone;
        public GameObject firecrackerTriggerNotHaveStone;
        public EquiptNode stick;

        bool gameOver = false;
        public EquiptNode sweetR;
        public EquiptNode sweetL;
        Vector3 stonePos;
        private void Start()
        {
            // Update compares against this starting position each frame. Unity's Vector3 != uses
            // approximate equality, so tiny moves do not count.
            stonePos = stone.transform.position;
        }
        private bool isShowStoneTips;
        bool hasStone = true;
        private void Update()
        {
            // isShowStoneTips makes sure the message is shown only once.
            if (!isShowStoneTips && stone.transform.position!=stonePos)
            {
                isShowStoneTips = true;
                speakDialog.ShowMsg(0, null);
            }
        }

        public void getSweet(UiEquiptNode uiNode, EquiptNode equiptNode)
        {
            // Sets the use counts of both sweet nodes to zero.
            sweetR.useCount = 0;
            sweetL.useCount = 0;
        }

        public void moveStone(string animName, RaycastHit2D hit, EquiptNode equiptNode)
        {
            hasStone = false;
        }

        public void clickWood(string animName, RaycastHit2D hit, EquiptNode equiptNode)
        {
            woodenTrigger.SetActive(true);
        }

        public void putStick(string animName, RaycastHit2D hit, EquiptNode equiptNode)
        {
            stickTrigger.SetActive(true);
        }

        public void fight(string animName, RaycastHit2D hit, EquiptNode equiptNode)
        {
            stick.doInBag(false);
        }

        public void putFirecrackers(string animName, RaycastHit2D hit, EquiptNode equiptNode)
        {
            // Which of the two firecracker triggers is activated depends on hasStone at the moment
            // the firecrackers are placed.
            if (hasStone)
            {
                firecrackerTriggerHaveStone.SetActive(true);
            }
            else
            {
                firecrackerTriggerNotHaveStone.SetActive(true);
            }
        }

        public void ignitionBylighter(string animName, RaycastHit2D hit, EquiptNode equiptNode)
        {
            GameOver(GameResult.GameDefeat0);
        }
        
        public void ignitionBySweet(string animName, RaycastHit2D hit, EquiptNode equiptNode)
        {
            // While the stone is still in place, lighting with the sweet ends the game with
            // GmaeDefeat2 and returns before the sound plays.
            if (hasStone)
            {
                GameOver(GameResult.GmaeDefeat2);
                return;
            }
            MonoSingleton<ModuleManager>.Instance.audioManger.Play_bianpao();
            GameOver(GameResult.Victory0);
        }

        void GameOver(GameResult gameResult)
        {
            gameOver = true;
            StaticConstVariable.baseLevelMgr.GameResultAction(gameResult);
        }
    }
}
