/*
 * Handles this level's callbacks. The henshin action only goes ahead after the left window has
 * been clicked. clickWindowL sets monsterShow and plays the scare and monster animations.
 * llsHenShine checks that flag: without it, it raises a use count and returns; with it, it queues
 * the transformation animation and then the fighting idle. The other handlers start the game, play
 * the dragon idle, hide the ball or open bags.
 */
using DG.Tweening;
using Game;
using Ins;
using UnityEngine;

namespace Level1007
{
    public class CallBackClass : SingletonMono<CallBackClass>
    {
        public GameObject ball;
        public bool gameOver = false;
        public bool gameing = false;
        /// <summary>
        /// Only clickWindowL sets this flag, and only llsHenShine reads it.
        /// </summary>
        bool monsterShow = false;
        public GameObject dragon;
        public void StartGame(string anim)
        {
            gameing = true;
        }
        public void showDrago(string anim, RaycastHit2D hit, EquiptNode equiptNode)
        {
            SingletonMono<GameAnimationMgr>.Instance.OpenAnimator();
            SingletonMono<GameAnimationMgr>.Instance.mAnimator.Play("dragon_idle");
        }

        public void showErgouScareNull(string anim, RaycastHit2D hit, EquiptNode equiptNode)
        {
            
        }

        public void openBag(RaycastHit2D hit, EquiptNode equiptNode)
        {
            Transform tf = equiptNode.transform.parent.parent.Find("animNode/" + equiptNode.transform.name);
            tf.GetChild(0).gameObject.SetActive(true);
            // Child 0 is shown for every bag. The brown bag also hides child 2 and shows child 1.
            // Any other bag hides child 1.
            if (equiptNode.transform.name.Equals("bag_brown"))
            {
                tf.GetChild(2).gameObject.SetActive(false);
                tf.GetChild(1).gameObject.SetActive(true);
            }
            else
            {
                tf.GetChild(1).gameObject.SetActive(false);
            }
        }

        public void clickBall(UiEquiptNode uiEquiptNode, EquiptNode equiptNode)
        {
            ball.SetActive(false);
        }

        public void clickWindowL(string anim, RaycastHit2D hit, EquiptNode equiptNode)
        {
            monsterShow = true;
            SingletonMono<GameAnimationMgr>.Instance.OpenAnimator();
            SingletonMono<GameAnimationMgr>.Instance.mAnimator.Play("ergou_scare");
            SingletonMono<GameAnimationMgr>.Instance.mAnimator.Play("monster_idle");
        }
        public void llsHenShine(RaycastHit2D hit, EquiptNode equiptNode)
        {
            Debug.Log("llsHenShine");
            // While the monster has not appeared, this raises the use count of the node's first UI
            // equipment entry and returns without playing any animation.
            if (!monsterShow)
            {
                equiptNode.uiEquiptNodes[0].useCount++;
                return;
            }
            SingletonMono<GameAnimationMgr>.Instance.OpenAnimator();
            // The callback given with "lls_henshin" switches the animator to "fighting_idle".
            // PlayAnimation then starts the queue.
            SingletonMono<GameAnimationMgr>.Instance.AddQueue(new AnimationQueueData("lls_henshin", ()=>
            {
                SingletonMono<GameAnimationMgr>.Instance.mAnimator.Play("fighting_idle");
            }, null));
            SingletonMono<GameAnimationMgr>.Instance.PlayAnimation();
        }

        void GameOver(GameResult gameResult)
        {
            gameOver = true;
            StaticConstVariable.baseLevelMgr.GameResultAction(gameResult);
        }
    }
}
