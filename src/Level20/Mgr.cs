/*
 * Level 20 manager for screen paging and the mother's anger cycle. Start opens the left/right
 * window, registers itself as the shared ILeftRightScreen and schedules the first MomAngry 5–8 s
 * later. MomAngry shows the anger bar, which Update fills until it is full and the level is lost.
 * MomNotAngry, reached through add_wood, hides the bar, drops the pending anger visual and
 * schedules the next bout, so the cycle repeats until the game ends.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
namespace Level20{
    public class Mgr : SingletonMono<Mgr>,ILeftRightScreen
    {
        public TwoDProgress TwoDProgress;
        public GameObject cookedDumplingsSpeak;
        public TwoDProgress momAngryProgress;

        public GameObject momAngryGo;
        public GameObject momAngrySpeak;

        public List<float> xPos;
        private bool isMomAngry;

        public CatCtrl catCtrl;
        public DustpanCtrl dustpanCtrl;
        void Start()
        {
            momAngryProgress.gameObject.SetActive(false);
            Invoke("MomAngry", Random.Range(5f, 8f));
            LeftRightWindow window = (LeftRightWindow)ModuleManager.Instance.windowManager.OpenWindow(WindowType.LeftRightWindow, AnimationDirection.None, 0.2f);
            StaticConstVariable.leftRightScreen = this;
        }

        public void LeftScreen(int current)
        {
            // current is a 1-based page number: page 2 moves the camera to xPos[1], and both
            // directions use the same lookup.
            Camera.main.transform.DOMove(new Vector3(xPos[current - 1], Camera.main.transform.position.y, Camera.main.transform.position.z), 1f);
        }

        public void RightScreen(int current)
        {
            Camera.main.transform.DOMove(new Vector3(xPos[current - 1], Camera.main.transform.position.y, Camera.main.transform.position.z), 1f);
        }

        private void OnDestroy()
        {
            ModuleManager.Instance.timeManager.RemoveEvent();
            ModuleManager.Instance.windowManager.CloseWindow(WindowType.LeftRightWindow, AnimationDirection.None, 0.2f);
            ModuleManager.Instance.windowManager.CloseWindow(WindowType.EquitmentWindow, AnimationDirection.None, 0.2f);
        }
        void Update()
        {
            if (StaticConstVariable.baseLevelMgr.GameState == GameState.GameOver)
            {
                return;
            }
            if (!isMomAngry)
            {
                return;
            }
            // The bar gains 0.1 per second of anger, for example 0.4 after four seconds.
            momAngryProgress.UpdateProgressByPercent(0.1f * Time.deltaTime);
            if (momAngryProgress.isFull)
            {
                StaticConstVariable.baseLevelMgr.GameResultAction(GameResult.GameDefeat3);
            }
        }

        public void MomNotAngry()
        {
            isMomAngry = false;
            momAngryGo.gameObject.SetActive(false);
            momAngryProgress.gameObject.SetActive(false);
            // momAngryId is the handle MomAngry got when it scheduled the momAngryGo reveal.
            ModuleManager.Instance.timeManager.Remove(momAngryId);
            Invoke("MomAngry", Random.Range(5f, 8f));
        }
        int momAngryId;
        void MomAngry()
        {
            if (StaticConstVariable.baseLevelMgr.GameState == GameState.GameOver)
            {
                return;
            }
            // This guard also covers MomNotAngry being called while calm: the extra MomAngry it
            // schedules does nothing if anger is already active.
            if (isMomAngry)
            {
                return;
            }
            momAngrySpeak.gameObject.SetActive(true);
            momAngryProgress.gameObject.SetActive(true);
            momAngryProgress.currentPercent = 0;
            isMomAngry = true;
            momAngryProgress.gameObject.SetActive(true);
            momAngryId = ModuleManager.Instance.timeManager.AddSchedule(new TimeManager.TaskEvent(() => 
            {
                momAngryGo.gameObject.SetActive(true);
            }),5000);
        }
    }
}
