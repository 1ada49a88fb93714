/*
 * Coordinates a note-passing exchange around one spitball object, whose start position is cached
 * on Start. Start and end handlers for the four take and pass clips hide the spitball or bring it
 * back, and EndAni records the last clip that ended. me_take_note counts the player's takes and
 * queues a matching clip on the shared animation queue each time. On the third take it also queues
 * a refuse clip, whose callback declares victory. Both spitball helpers reset the spitball to its
 * cached position before changing its visibility.
 */
using UnityEngine;

namespace Level2006
{
    public class CallBackClass : SingletonMono<CallBackClass>
    {
        public GameObject spitball;
        private Vector2 spitballInitPos;

        /// <summary>
        /// Number of takes so far; only the values 1, 2 and 3 trigger anything.
        /// </summary>
        public int count = 0;

        public Collider2D meCollider2D;

        /// <summary>
        /// Last clip passed to EndAni; on the third take it selects left_refuse or right_refuse.
        /// </summary>
        public string endClipName;
        
        
        
        
        
        void Start()
        {
            // Must run before any reset, because every show, every hide and the end of
            // left_take_note move the spitball back here.
            spitballInitPos = spitball.transform.position;
        }

        public void StartAni(string animationClipName, RaycastHit2D hit,EquiptNode myself)
        {
            if (animationClipName.Equals("right_take_note"))
            {
                spitball.gameObject.SetActive(false);
                return;
            }else if (animationClipName.Equals("right_pass_note"))
            {
                spitball.gameObject.SetActive(false);
                return;
            }else if (animationClipName.Equals("left_take_note"))
            {
                spitball.gameObject.SetActive(false);
                return;
            }

            if (animationClipName.Equals("left_pass_note"))
            {
                spitball.gameObject.SetActive(false);
            }
        }
        
        public void EndAni(string animationClipName, RaycastHit2D hit,EquiptNode myself)
        {
            if (animationClipName.Equals("right_take_note"))
            {
                spitball.gameObject.SetActive(false);
            }else if (animationClipName.Equals("right_pass_note"))
            {
                // After a pass ends, the spitball reappears at its start and the player's collider
                // is turned back on, undoing the disable done in me_take_note.
                spitballActive();
                meCollider2D.enabled = true;
            }else if (animationClipName.Equals("left_take_note"))
            {
                spitball.transform.position = spitballInitPos;
                spitball.gameObject.SetActive(false);
            }

            if (animationClipName.Equals("left_pass_note"))
            {
                Print.Log("111111");
                spitballActive();
                meCollider2D.enabled = true;
            }

            // Recorded for every clip that ends, not only the four note clips.
            endClipName = animationClipName;
        }

        public void me_take_note(RaycastHit2D hit, EquiptNode myself)
        {
            count++;
            // Each take hides the spitball and disables the player's collider; for the first two
            // takes, the queued clip's callback shows the spitball again.
            if (count == 1)
            {
                SingletonMono<GameAnimationMgr>.Instance.AddQueue(new AnimationQueueData("me_1",
                    () => { spitballActive(); }));
                SingletonMono<GameAnimationMgr>.Instance.PlayAnimation();
                spitballUnActive();
                meCollider2D.enabled = false;
                SingletonMono<GameAnimationMgr>.Instance.PlayAnimation();
            }else if (count == 2)
            {
                SingletonMono<GameAnimationMgr>.Instance.AddQueue(new AnimationQueueData("me_2",
                    () => { spitballActive(); }));
                SingletonMono<GameAnimationMgr>.Instance.PlayAnimation();
                spitballUnActive();
                meCollider2D.enabled = false;
                
            }else if (count == 3)
            {
                SingletonMono<GameAnimationMgr>.Instance.AddQueue(new AnimationQueueData("me_3",
                    () => {  }));
                SingletonMono<GameAnimationMgr>.Instance.PlayAnimation();
                spitballUnActive();
                meCollider2D.enabled = false;
                
                // If the last ended clip was neither pass clip, no refuse clip is queued and no
                // result is declared here.
                if (endClipName.Equals("left_pass_note"))
                {
                    SingletonMono<GameAnimationMgr>.Instance.AddQueue(new AnimationQueueData("left_refuse",
                        () => {StaticConstVariable.baseLevelMgr.GameResultAction(GameResult.Victory0); }));
                }else if (endClipName.Equals("right_pass_note"))
                {
                    SingletonMono<GameAnimationMgr>.Instance.AddQueue(new AnimationQueueData("right_refuse",
                        () => { StaticConstVariable.baseLevelMgr.GameResultAction(GameResult.Victory0); }));
                }
            }
        }


        /// <summary>
        /// The argument is ignored; this overload always queues and plays left_pass_note.
        /// </summary>
        public void StartAni(string animationClipName)
        {
            SingletonMono<GameAnimationMgr>.Instance.AddQueue(new AnimationQueueData("left_pass_note"));
            SingletonMono<GameAnimationMgr>.Instance.PlayAnimation();

        }

        public void spitballActive()
        {
            spitball.transform.position = spitballInitPos;
            spitball.gameObject.SetActive(true);
        }

        public void spitballUnActive()
        {
            spitball.transform.position = spitballInitPos;
            spitball.gameObject.SetActive(false);
        }
    }
}
