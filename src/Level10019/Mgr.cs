/*
 * Yes-or-no tap level: tapping a btn-tagged collider spawns a right or wrong mark at the button.
 * Input stops once a spawned mark's effect reports a victory.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Random = UnityEngine.Random;

namespace Level10019
{
    public class Mgr : MonoBehaviour
    {
        public GameObject right;
        public GameObject wrong;
        bool gameOver;
        float time = 0.5f;

        private void Update()
        {
            if (gameOver)
            {
                return;
            }
            if (StaticConstVariable.baseLevelMgr.GameState == GameState.GamePlayingAnim)
            {
                return;
            }

            if (Input.GetMouseButtonDown(0))
            {
                RaycastHit2D hit2D = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector3.forward);
                if (hit2D.collider == null)
                {
                    return;
                }
                if (!hit2D.collider.tag.Equals("btn"))
                {
                    return;
                }

                // Only a collider named yes counts as right; every other btn answer gets the wrong
                // mark.
                showResult(hit2D.collider.name.Equals("yes"), hit2D.collider.transform.position);
            }
        }

        void showResult(bool isRight, Vector3 pos)
        {
            GameObject mark;
            if (isRight)
            {
                mark = right;
            }
            else
            {
                mark = wrong;
            }

            // Each tap spawns a new copy at the button's position and activates it.
            GameObject effect = Instantiate(mark, pos, Quaternion.identity);
            effect.SetActive(true);
            // Whether the tap ends the level is read from the spawned effect, not decided here.
            if (effect.GetComponent<ShowBigToSmallEffect>().isVictory)
            {
                gameOver = true;
            }
        }
    }
}
