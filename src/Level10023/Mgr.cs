/*
 * Wins when the player holds the apple while two fingers move apart or together sideways. A press
 * on the apple's collider sets isClick until release; each frame with exactly two touches whose x
 * deltas point opposite ways adds to a timer, and more than 0.1 seconds of it calls Victory, which
 * fades the apple and shows apple1 and apple2 before reporting.
 */
using UnityEngine;
using DG.Tweening;

namespace Level10023
{
public class Mgr : MonoBehaviour
{
    public GameObject apple;
    public GameObject apple1;
    public GameObject apple2;
    float time;
    void Update()
    {
        if (StaticConstVariable.baseLevelMgr.GameState == GameState.GameOver)
        {
            return;
        }

        touches = Input.touches;

        if (Input.GetMouseButtonDown(0))
        {
            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector3.forward);


            if (hit.collider == apple.GetComponent<Collider2D>())
            {
                isClick = true;
            }
        }
        else if(Input.GetMouseButtonUp(0))
        {
            isClick = false;
        }


        // Any frame without exactly two touches resets the timer, so the gesture must be
        // continuous; frames with two touches that do not move opposite ways keep it.
        if (touches.Length == 2)
        {
            if(!isClick)
            {
                return;
            }

            if (((touches[0].deltaPosition.x < 0 && touches[1].deltaPosition.x > 0) || (touches[0].deltaPosition.x > 0 && touches[1].deltaPosition.x < 0)))
            {
                
                time += Time.deltaTime;

                if(time > 0.1f)
                {
                    Victory();
                }
            }
        }
        else
        {
            time = 0;
        }
    }

    private Touch[] touches;
    private bool isClick;

    private void Victory()
    {
        // Disabled first so further presses cannot hit the apple during the fade, and the hold
        // ends so the fingers still moving do not win again.
        apple.GetComponent<Collider2D>().enabled = false;
        isClick = false;
        apple.transform.GetComponent<SpriteRenderer>().DOColor(new Color(1, 1, 1, 0), 0.5f).onComplete = () =>
        {
            apple1.gameObject.SetActive(true);
            apple2.gameObject.SetActive(true);
            StaticConstVariable.baseLevelMgr.GameResultAction(GameResult.Victory0);
        };

    }
}
}
