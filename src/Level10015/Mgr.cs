/*
 * Number pad on 2D buttons tagged btn, each named by an integer. Buttons 0 to 9 append a digit to
 * the Text, 10 clears it, and any other number submits. Submitting wins only when the whole entry
 * is exactly "0"; anything else turns the text into ERROR. A press scales the button up and the
 * release scales it back; presses over UI are ignored.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Random = UnityEngine.Random;

namespace Level10015
{
    public class Mgr : MonoBehaviour
    {
        public Text input;
        // The button scaled up at the press, scaled back at the release wherever it ends.
        Transform pressed;

        private void Update()
        {
            // No input is taken while the level plays an animation.
            if (StaticConstVariable.baseLevelMgr.GameState == GameState.GamePlayingAnim)
            {
                return;
            }

            if (Input.GetMouseButtonDown(0))
            {
                if (UIRoot.CheckGuiRaycastObjects())
                {
                    return;
                }
                RaycastHit2D hit2D = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector3.forward);
                if (hit2D.collider == null)
                {
                    return;
                }
                if (!hit2D.collider.tag.Equals("btn"))
                {
                    return;
                }

                hit2D.collider.transform.DOScale(Vector3.one * 1.1f, 0.1f);
                pressed = hit2D.collider.transform;
                return;
            }
            else if (Input.GetMouseButtonUp(0))
            {
                if (pressed != null)
                {
                    // Runs before the UI check, so a press that ends over UI still scales back.
                    pressed.DOScale(Vector3.one, 0.1f);
                    pressed = null;
                }
                if (UIRoot.CheckGuiRaycastObjects())
                {
                    return;
                }
                RaycastHit2D hit2D = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector3.forward);
                if (hit2D.collider == null)
                {
                    return;
                }
                if (!hit2D.collider.tag.Equals("btn"))
                {
                    return;
                }

                hit2D.collider.transform.DOScale(Vector3.one, 0.1f);


                // Button names must parse as integers, or int.Parse throws.
                int btn = int.Parse(hit2D.collider.gameObject.name);

                // ERROR is cleared before any key is handled, so the next digit starts a fresh
                // entry.
                if (input.text.Equals("ERROR"))
                {
                    input.text = "";
                }
                if (btn >= 0 && btn <= 9)
                {
                    input.text += btn;
                }
                else if (btn == 10)
                {
                    input.text = "";
                }
                else
                {
                    // Compares the text, not a number, so "00" gives ERROR.
                    if (input.text.Equals("0"))
                    {
                        StaticConstVariable.baseLevelMgr.GameResultAction(GameResult.Victory0);
                    }
                    else
                    {
                        input.text = "ERROR";
                    }
                }
            }
        }
    }
}
