/*
 * Makes an answer button toggle its own selection. It shows or hides its Select child and
 * registers with the quiz manager, so a confirm sees the current picks.
 */
using Helper;
using UnityEngine;

namespace Level23
{
    public class SelectAnswer : MonoBehaviour
    {
        public bool isRight = false;
        public bool isSelect = false;
        public TwoDButton button;

        private void Start()
        {
            GetComponent<TwoDButton>().onClickEvent.AddListener(() =>
            {
                // Each click flips the state; a second click unselects the answer and removes it.
                isSelect = !isSelect;
                TransformHelper.FindChildByName(transform, "Select").gameObject.SetActive(isSelect);
                if (isSelect)
                {
                    SingletonMono<Mgr>.Instance.AddSelectAnswer(this);
                }
                else
                {
                    SingletonMono<Mgr>.Instance.RemoveSelectAnswer(this);
                }
            });
        }
    }
}
