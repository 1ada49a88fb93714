/*
 * Runs a drag puzzle where the loaded gun must be dropped on the lock. Update holds one selected
 * Item from a press on a collider tagged box, drags it, and on release checks what lies under it:
 * a bullet on the gun loads it, the loaded gun on the lock wins, other items on the lock show
 * their tip, and anything else returns home. The item named openBtn only moves after a drag past a
 * threshold, and a plain tap on it shows its tip.
 */
using UnityEngine;
using DG.Tweening;

namespace Level10025
{
public class Mgr : MonoBehaviour
{
    public GameObject right;
    public GameObject wrong;
    public UnityEngine.UI.Text tipsText;
    public UnityEngine.Animation tipsAnim;
    public UnityEngine.Animation gunAnim;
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
        if(gameOver)
        {
            return;
        }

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

            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector3.forward);

            if(hit.collider != null)
            {
                if (!hit.collider.tag.Equals("box"))
                {
                    return;
                }

                currItem = hit.collider.transform.GetComponent<Item>();
                start = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                z = currItem.transform.position.z;
                moveOffset = currItem.transform.position - start;
            }
        }
        else if(currItem != null && Input.GetMouseButton(0))
        {
            // openBtn needs a move over 0.5 units on either axis before it drags; start and the
            // offset are then reset so the item follows from where the drag began instead of
            // jumping.
            if(!drag && currItem.name.Equals("openBtn"))
            {
                Vector3 offset = Camera.main.ScreenToWorldPoint(Input.mousePosition) - start;

                if(Mathf.Abs(offset.x) > 0.5f || Mathf.Abs( offset.y) > 0.5f)
                {
                    drag = true;
                    start = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                    moveOffset = currItem.transform.position - start;
                }
            }
            else
            {
                // Other items drag from the first held frame and are drawn at order 1000 over the
                // scene.
                drag = true;
                Vector3 nowVector = Camera.main.ScreenToWorldPoint(Input.mousePosition);

                nowVector += moveOffset;

                
                nowVector.z = z;

                currItem.transform.position = nowVector;
                currItem.sp.sortingOrder = 1000;

                
            }
        }
        else if(currItem != null && Input.GetMouseButtonUp(0))
        {
            if (drag)
            {
                // The overlap box uses the item's size at its drop point, and layer mask 512 (bit
                // 9) limits which colliders can be the target.
                Collider2D target = Physics2D.OverlapBox(currItem.transform.position, currItem.size, 0, 512);
                if (target != null)
                {
                    if (target.name.Equals("lock"))
                    {
                        if(currItem.name.Equals("gunLoad"))
                        {
                            gameOver = true;
                            currItem.resetPos();
                            StaticConstVariable.baseLevelMgr.GameResultAction(GameResult.Victory0);
                            //success
                        }
                        else
                        {
                            tipsText.text = currItem.tips;
                            tipsAnim.Play("showTips");
                            currItem.resetPos();
                        }
                    }
                    else if (currItem.name.Equals("bullet") && target.name.Equals("gun"))
                    {
                        Destroy(currItem.gameObject);

                        gunAnim.Play("gunLoad");
                        // Renaming the gun's object to gunLoad is what lets a later drop of that
                        // item on the lock win.
                        target.name = "gunLoad";                        
                    }
                    else
                    {
                        currItem.resetPos();
                    }
                }
                else if(!currItem.name.Equals("openBtn"))
                {
                    currItem.resetPos();
                }
            }
            else
            {
                if (currItem.name.Equals("openBtn"))
                {
                    tipsText.text = currItem.tips;
                    tipsAnim.Play("showTips");
                }
            }

            // Both are cleared on every release so the next press starts a new selection.
            drag = false;
            currItem = null;
        }
    }

    private float z;
    private Vector3 start,moveOffset;
    
}
}
