/*
 * Toggle puzzle on buttons tagged btn and named by integers, plus a submit button named 0. Tapping
 * any other button negates its name, shows or hides its first child, and changes count by one.
 * Submitting wins when count has fallen to zero or below and loses otherwise. Only the submit
 * button gets the press-and-release scale effect.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Random = UnityEngine.Random;

namespace Level10016
{
    public class Mgr : MonoBehaviour
    {
        /// <summary>
        /// Starts at 3; each tap on a positive-named button lowers it by one.
        /// </summary>
        public int count = 3;
        // The button scaled up at the press, scaled back at the release wherever it ends.
        Transform pressed;
        private void Update()
        {
            if (StaticConstVariable.baseLevelMgr.GameState == GameState.GamePlayingAnim)
            {
                return;
            }

            if (Input.GetMouseButtonDown(0))
            {
                if (UIRoot.CheckGuiRaycastObjects())
                {
                    //"按到UI"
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
                if (hit2D.collider.gameObject.name.Equals("0"))
                {
                    hit2D.collider.transform.DOScale(Vector3.one * 1.1f, 0.1f);
                    pressed = hit2D.collider.transform;
                }
            }
            else if (Input.GetMouseButtonUp(0))
            {
                if (pressed != null)
                {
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

                if (hit2D.collider.gameObject.name.Equals("0"))
                {
                    hit2D.collider.transform.DOScale(Vector3.one, 0.1f);
                }

                // The sign of the name holds the button's state. Name "2" gives btn -2 and the
                // button is renamed "-2"; the next tap gives 2 and renames it "2".
                int btn = -int.Parse(hit2D.collider.gameObject.name);

                if (btn == 0)
                {
                    // Submit is judged at once: starting from 3, it loses until three more buttons
                    // have been switched on than switched off.
                    if (count <= 0)
                    {
                        StaticConstVariable.baseLevelMgr.GameResultAction(GameResult.Victory0);
                    }
                    else
                    {
                        StaticConstVariable.baseLevelMgr.GameResultAction(GameResult.GameDefeat0);
                    }
                }
                else if (btn > 0)
                {
                    // The name is positive again: the child is hidden and count goes back up by
                    // one.
                    count++;

                    hit2D.collider.transform.GetChild(0).gameObject.SetActive(false);
                    hit2D.collider.gameObject.name = btn + "";
                }
                else
                {
                    // The child is shown and count drops by one.
                    count--;
                    hit2D.collider.transform.GetChild(0).gameObject.SetActive(true);
                    hit2D.collider.gameObject.name = btn + "";
                }
            }
        }
    }
}
