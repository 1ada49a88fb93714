/*
 * Runs a choice level where releasing over a collider tagged box judges the item hit: the one
 * named yes wins, and any other shows its tip text if it has one and pops a wrong mark. showResult
 * scales and fades the mark in over time (0.5 s); a right mark then reports victory and a wrong
 * one fades out again.
 */
using UnityEngine;
using DG.Tweening;

namespace Level10026
{
public class Mgr : MonoBehaviour
{
    public GameObject right;
    public GameObject wrong;
    public UnityEngine.UI.Text tipsText;
    public UnityEngine.Animation tipsAnim;
    private float time = 0.5f;

    void Start()
    {
        
    }
    Item currItem;
    bool gameOver = false;

    bool isShowResult = false;
    bool drag = false;
    void Update()
    {
        if (gameOver)
        {
            return;
        }

        if (StaticConstVariable.baseLevelMgr.GameState == GameState.GamePlayingAnim)
        {
            return;
        }

        // Choices are judged on release, not press, and releases over UI are ignored.
        if (Input.GetMouseButtonUp(0))
        {
            if (UIRoot.CheckGuiRaycastObjects())
            {
                return;
            }
            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector3.forward);

            if(hit.collider != null)
            {
                if (!hit.collider.tag.Equals("box"))
                {
                    return;
                }

                
                currItem = hit.collider.transform.GetComponent<Item>();

                if (currItem.name.Equals("yes"))
                {
                    // Set at once so no tap during the fade is judged again.
                    gameOver = true;
                    showResult(true,currItem.transform.position);
                }
                else
                {
                    // An item with an empty tips string shows only the wrong mark.
                    if (!currItem.tips.Equals(""))
                    {
                        tipsAnim.Play("showTips");
                        tipsText.text = currItem.tips;
                    }
                    showResult(false, currItem.transform.position);
                }
            }
        }
    }

    private float z;
    private Vector3 start, moveOffset;
    /// <summary>
    /// Both marks are shared objects moved to pos, so each call restarts the pop from zero scale
    /// and full transparency.
    /// </summary>
    private void showResult(bool isRight,Vector3 pos)
    {
        GameObject target;
        isShowResult = true;

        if (isRight)
        {
            target = right;
        }
        else
        {
            target = wrong;
        }

        target.transform.position = pos;

        SpriteRenderer sp = target.GetComponent<SpriteRenderer>();
        sp.color = new Color(1, 1, 1, 0);

        target.transform.localScale = Vector3.zero;

        target.transform.DOScale(Vector3.one, time);

        sp.DOColor(Color.white, time).onComplete = () =>
        {
            if (isRight)
            {
                // Victory is reported only after the right mark has fully faded in.
                StaticConstVariable.baseLevelMgr.GameResultAction(GameResult.Victory0);
            }
            else
            {
                // A wrong mark shrinks and fades out over the same time, leaving the level
                // playable.
                target.transform.DOScale(Vector3.zero, time);
                sp.DOColor(new Color(1, 1, 1, 0), time).onComplete = ()=>
                {
                    isShowResult = false;
                };
            }
        };
    }

}
}
