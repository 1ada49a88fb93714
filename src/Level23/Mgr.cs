/*
 * Runs a three-question multiple-choice quiz. Each SelectAnswer adds itself to the selection set
 * or removes itself as it is toggled, and the confirm button checks the set. Any wrong pick shows
 * the wrong mark and schedules defeat. A fully right question 1 or 2 shows the right mark for 2000
 * ms, and question 3 also needs exactly five picks before victory is scheduled. After a passing
 * confirm, index advances and OpenQuestion shows the next question's objects 2000 ms later.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

namespace Level23
{
    public class Mgr : SingletonMono<Mgr>
    {
        /// <summary>
        /// Current question, from 1 to 3; it starts at 1 and only ever goes up.
        /// </summary>
        public int index = 1;
        public List<GameObject> question1;
        public List<GameObject> question2;
        public List<GameObject> question3;

        /// <summary>
        /// Answers currently toggled on; AddSelectAnswer keeps the list free of duplicates.
        /// </summary>
        public List<SelectAnswer> selectAnswers = new List<SelectAnswer>();
        public TwoDButton ConfirmBtn;
        public GameObject meDialog;
        public GameObject wrong;
        public GameObject right;

        private void Start()
        {
            // The listener is attached before the first confirm can happen; OpenQuestion then
            // shows question 1 with an empty selection.
            ConfirmBtn.onClickEvent.AddListener(ConfirmAction);
            OpenQuestion();
        }


        public void AddSelectAnswer(SelectAnswer selectAnswer)
        {
            if (selectAnswers.Contains(selectAnswer) == false)
            {
                selectAnswers.Add(selectAnswer);
            }
        }

        public void RemoveSelectAnswer(SelectAnswer selectAnswer)
        {
            if (selectAnswers.Contains(selectAnswer))
            {
                selectAnswers.Remove(selectAnswer);
            }
        }

        /// <summary>
        /// An empty selection does nothing, so the player can't confirm without picking, and
        /// neither does a confirm while the right mark is shown. One wrong
        /// pick in the set is enough to schedule a defeat 2000 ms later.
        /// </summary>
        void ConfirmAction()
        {
            if (selectAnswers.Count == 0 || right.gameObject.activeSelf)
            {
                return;
            }

            foreach (var selectAnswer in selectAnswers)
            {
                if (selectAnswer.isRight == false)
                {
                    ModuleManager.Instance.audioManger.Play_answer_wrong();
                    wrong.gameObject.SetActive(true);
                    ModuleManager.Instance.timeManager.AddSchedule(() => { StaticConstVariable.baseLevelMgr.GameResultAction(GameResult.GameDefeat0); }, 2000);
                    return;
                }
            }

            //第一层判断正确，显示正确
            if (index == 1 || index == 2)
            {
                ModuleManager.Instance.audioManger.Play_answer_right();

                right.gameObject.SetActive(true);
                // Hiding the right mark when the next question opens also lifts the confirm guard
                // on right.
                ModuleManager.Instance.timeManager.AddSchedule(() => { right.gameObject.SetActive(false); }, 2000);
            }

            if (index == 3)
            {
                // Five picks, all already checked as right above, are required; for example, four
                // right picks still count as wrong.
                if (selectAnswers.Count == 5)
                {
                    ModuleManager.Instance.audioManger.Play_answer_right();
                    right.gameObject.SetActive(true);
                    ModuleManager.Instance.timeManager.AddSchedule(() => { StaticConstVariable.baseLevelMgr.GameResultAction(GameResult.Victory0); }, 2000);
                }
                else
                {
                    wrong.gameObject.SetActive(true);
                    ModuleManager.Instance.timeManager.AddSchedule(() => { StaticConstVariable.baseLevelMgr.GameResultAction(GameResult.GameDefeat0); }, 2000);
                    return;
                }
            }


            // Also reached after a passing third question, which moves index to 4; OpenQuestion
            // has no branch for 4, so the shown objects stay as they are.
            ModuleManager.Instance.timeManager.AddSchedule(() =>
            {
                index++;
                OpenQuestion();
            }, 2000);
            // The set is cleared now, while index and the shown question change only after the
            // delay.
            selectAnswers.Clear();
        }

        void OpenQuestion()
        {
            // Clearing here covers the first question and each later one, so picks from an earlier
            // question never carry over.
            selectAnswers.Clear();
            if (index == 1)
            {
                foreach (var go in question1)
                {
                    go.gameObject.SetActive(true);
                }

                foreach (var go in question2)
                {
                    go.gameObject.SetActive(false);
                }

                foreach (var go in question3)
                {
                    go.gameObject.SetActive(false);
                }
            }
            else if (index == 2)
            {
                foreach (var go in question1)
                {
                    go.gameObject.SetActive(false);
                }

                foreach (var go in question2)
                {
                    go.gameObject.SetActive(true);
                }

                foreach (var go in question3)
                {
                    go.gameObject.SetActive(false);
                }

                // meDialog stays as placed in the scene for question 1 and is hidden from question
                // 2 on.
                meDialog.gameObject.SetActive(false);
            }
            else if (index == 3)
            {
                foreach (var go in question1)
                {
                    go.gameObject.SetActive(false);
                }

                foreach (var go in question2)
                {
                    go.gameObject.SetActive(false);
                }

                foreach (var go in question3)
                {
                    go.gameObject.SetActive(true);
                }

                meDialog.gameObject.SetActive(false);
            }
        }
    }
}
