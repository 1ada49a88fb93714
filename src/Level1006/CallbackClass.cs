/*
 * Handles this level's callbacks. Agui and Xiaodong each get angrier with every click. Each click
 * pops the next "angry" mark and schedules that mark to shrink away after a delay, so the anger
 * wears off. If three marks are showing at once, the game ends in a defeat that belongs to that
 * character. The other handlers show the phone, hide the cartoon book, reveal answer triggers or
 * open bags by toggling children of a matching animation node.
 */
using Am.State;
using DG.Tweening;
using Game;
using Ins;
using UnityEngine;

namespace Level1006
{
    public class CallBackClass : SingletonMono<CallBackClass>
    {
        public GameObject cartoonBook;
        public GameObject phone;
        public bool gameOver = false;
        public bool gameing = false;
        /// <summary>
        /// Counts Agui's anger marks that are showing now. It is also the index of the next child
        /// of "angry" to reveal, so that node needs at least three children.
        /// </summary>
        int aguiAngry = 0;
        int xiaodongAngry = 0;
        public void StartGame(string anim)
        {
            gameing = true;
            SingletonMono<GameAnimationMgr>.Instance.mAnimator.Play("godidle");
        }
        public void cartoonBookToAgui(string anim, RaycastHit2D hit, EquiptNode equiptNode)
        {
            phone.SetActive(true);
        }

        public void clickAgui(RaycastHit2D hit, EquiptNode equiptNode)
        {
            // Uses the child at the current count. With two marks already showing, the third child
            // (index 2) is shown.
            Transform angry = equiptNode.transform.Find("angry").GetChild(aguiAngry);
            angry.localScale = Vector3.zero;
            angry.gameObject.SetActive(true);
            angry.DOScale(Vector3.one, .2f);
            aguiAngry += 1;

            // The scheduled callback lowers the count and shrinks this same mark. Clicks therefore
            // have to come close together for three marks to be showing at once.
            MonoSingleton<ModuleManager>.Instance.timeManager.AddSchedule(() =>
            {
                aguiAngry -= 1;
                angry.DOScale(Vector3.zero, .2f);
            }, 1500);

            // For example, three clicks that all land before the first scheduled decay leave the
            // count at 3, and the game ends with GameDefeat0.
            if (aguiAngry >= 3)
            {
                GameOver(GameResult.GameDefeat0);
            }
        }

        /// <summary>
        /// Works the same way as clickAgui, but has its own counter and ends with GameDefeat1.
        /// </summary>
        public void clickXiaodong(RaycastHit2D hit, EquiptNode equiptNode)
        {
            Transform angry = equiptNode.transform.Find("angry").GetChild(xiaodongAngry);
            angry.localScale = Vector3.zero;
            angry.gameObject.SetActive(true);
            angry.DOScale(Vector3.one, .2f);
            xiaodongAngry += 1;

            MonoSingleton<ModuleManager>.Instance.timeManager.AddSchedule(() =>
            {
                xiaodongAngry -= 1;
                angry.DOScale(Vector3.zero, .2f);
            }, 1500);

            if (xiaodongAngry >= 3)
            {
                GameOver(GameResult.GameDefeat1);
            }
        }

        public void clickCartoonBook(UiEquiptNode uiEquiptNode, EquiptNode equiptNode)
        {
            cartoonBook.SetActive(false);
        }

        public void clickStu(RaycastHit2D hit, EquiptNode equiptNode)
        {
            equiptNode.transform.parent.parent.Find("triggerNode/answer_" + equiptNode.transform.name).gameObject.SetActive(true);
        }

        public void openBag(RaycastHit2D hit, EquiptNode equiptNode)
        {
            // Finds the animation node with the same name as the clicked bag, under "animNode" of
            // the bag's grandparent.
            Transform tf = equiptNode.transform.parent.parent.Find("animNode/" + equiptNode.transform.name);
            tf.GetChild(0).gameObject.SetActive(true);
            // Child 0 is shown for every bag. The green bag also shows children 1 and 2 and hides
            // child 3. Any other bag hides child 1.
            if (equiptNode.transform.name.Equals("bag_green"))
            {
                tf.GetChild(2).gameObject.SetActive(true);
                tf.GetChild(1).gameObject.SetActive(true);
                tf.GetChild(3).gameObject.SetActive(false);
            }
            else
            {
                tf.GetChild(1).gameObject.SetActive(false);
            }
        }

        void GameOver(GameResult gameResult)
        {
            gameOver = true;
            StaticConstVariable.baseLevelMgr.GameResultAction(gameResult);
        }
    }
}
