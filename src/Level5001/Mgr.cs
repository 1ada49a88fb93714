/*
 * Code keypad. Each TwoDButton child appends its label text to result and shows the result. When
 * result reaches exactly four characters the level ends: Victory0 if it equals "7382", GameDefeat0
 * otherwise.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Object = System.Object;

namespace Level5001
{
    public class Mgr : MonoBehaviour
    {
        public Text InputText;
        public TwoDButton[] twoDButtons;
        private string result = "";
        void Start()
        {
            twoDButtons = GetComponentsInChildren<TwoDButton>();
            InputText.text = "";
            foreach (var item in twoDButtons)
            {
                // Each foreach iteration gives its lambda its own item, so every listener reads
                // its own button's label.
                item.onClickEvent.AddListener(() =>
                {
                    result += item.GetComponentInChildren<Text>().text;
                    InputText.text = result;
                    // The outcome is decided on the press that makes the length exactly 4.
                    if (result.Length == 4)
                    {
                        if (result.Equals("7382"))
                        {
                            StaticConstVariable.baseLevelMgr.GameResultAction(GameResult.Victory0);
                        }
                        else
                        {
                            StaticConstVariable.baseLevelMgr.GameResultAction(GameResult.GameDefeat0);
                        }
                    }
                });
            }
        }
    }
}
