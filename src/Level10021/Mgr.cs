/*
 * Runs a drag puzzle where throwing the item named sun off screen turns the scene to night and
 * wins. Update keeps one selected Item: a press on a collider tagged box picks it, holding drags
 * it, and release either throws the sun past the screen edge or sends the item home under a wrong
 * mark. The throw plays toNight, a chain of tweens whose last step schedules the victory and sets
 * gameOver, which stops all later input.
 */
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;

namespace Level10021
{
public class Mgr : MonoBehaviour
{
    public GameObject right;
    public GameObject wrong;
    public GameObject moon;
    public SpriteRenderer star;
    public GameObject bat;
    private float time = 0.5f;

    void Start()
    {
        
    }
    Item currItem;
    bool gameOver = false;

    bool isShowResult = false;
    bool isDrag = false;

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
                // The offset from pointer to item keeps the grab point under the finger instead of
                // snapping the item's center to it.
                moveOffset = currItem.transform.position - start;
            }
        }
        else if(currItem != null && Input.GetMouseButton(0))
        {
            Vector3 nowVector = Camera.main.ScreenToWorldPoint(Input.mousePosition);

            nowVector += moveOffset;


            nowVector.z = z;

            currItem.transform.position = nowVector;
        }
        else if(currItem != null && Input.GetMouseButtonUp(0))
        {

            if (currItem.name.Equals("sun"))
            {
                float scale = 1;
                Vector3 localPos = currItem.transform.localPosition;

                // xMax is the camera's horizontal half-extent: aspect ratio times the vertical
                // half-extent, e.g. 1920 by 1080 with orthographic size 5 gives about 8.89.
                float xMax = Screen.width * scale / Screen.height * Camera.main.orthographicSize;



                // The sun counts as thrown when released within scale (1 unit) of any screen edge;
                // in that example, beyond y 4 or x 7.89 either way, in its local coordinates.
                if (localPos.y > Camera.main.orthographicSize - scale || localPos.y < -Camera.main.orthographicSize + scale || localPos.x > xMax - scale || localPos.x < -xMax + scale)
                {
                    // The off-screen spot is 1.5 times the half-extent on the crossed side, e.g. y
                    // 4.5 becomes 7.5; near a corner both axes are pushed.
                    if (localPos.y > Camera.main.orthographicSize - scale || localPos.y < -Camera.main.orthographicSize + scale)
                    {
                        if (localPos.x <= xMax - scale && localPos.x >= -xMax + scale)
                        {
                            localPos.y = Camera.main.orthographicSize * 1.5f * Mathf.Sign(localPos.y);
                        }
                        else
                        {
                            localPos.x = xMax * 1.5f * Mathf.Sign(localPos.x);
                            localPos.y = Camera.main.orthographicSize * 1.5f * Mathf.Sign(localPos.y);
                        }

                    }
                    else
                    {
                        if (localPos.x > xMax - scale || localPos.x < -xMax + scale)
                        {
                            if (localPos.y <= Camera.main.orthographicSize - scale && localPos.y >= -Camera.main.orthographicSize + scale)
                            {
                                localPos.x = xMax * 1.5f * Mathf.Sign(localPos.x);
                            }
                        }
                        else
                        {
                            localPos.x = xMax * 1.5f * Mathf.Sign(localPos.x);
                            localPos.y = Camera.main.orthographicSize * 1.5f * Mathf.Sign(localPos.y);
                        }

                    }

                    // toPos also makes this spot the sun's new home, and night begins only when
                    // the tween ends.
                    currItem.toPos(localPos,()=> 
                    {
                        toNight();
                    });
                }
                else
                {
                    // A release inside the screen counts as a wrong move: the sun slides home and
                    // a cross appears where it was dropped.
                    currItem.resetPos();
                    showResult(false, currItem.transform.position);
                }
            }
            else
            {
                currItem.resetPos();
                showResult(false, currItem.transform.position);
            }
            currItem = null;
            
            
        }
    }

    private void toNight()
    {
        Vector3 moonPos = moon.transform.localPosition ;
        float realY = moonPos.y;

        moon.SetActive(true);

        // The moon starts 5 units above the top of the view and falls back to its scene-placed y.
        moonPos.y = Camera.main.orthographicSize + 5;
        moon.transform.localPosition = moonPos;

        Camera.main.DOColor(new Color(39f / 255f, 36f / 255f, 79f / 255f, 0f), 0.3f);
        moon.transform.DOLocalMoveY(realY, 1.0f).SetEase(Ease.InOutBounce).onComplete = () =>
        {
            star.DOColor(new Color(1, 1, 1, 1), 0.2f).onComplete = () =>
            {

                bat.transform.GetChild(0).gameObject.SetActive(false);
                bat.transform.GetChild(1).gameObject.SetActive(true);

                // Victory fires after a delay of 200 through the time manager, and gameOver is set
                // in the same step to end input.
                MonoSingleton<ModuleManager>.Instance.timeManager.AddSchedule(() =>
                {
                    gameOver = true;
                    StaticConstVariable.baseLevelMgr.GameResultAction(GameResult.Victory0);
                }, 200);
            };
        };
    }

    /// <summary>
    /// Pops a right or wrong mark at pos: it scales from zero and fades in over time (0.5 s); a
    /// right mark then reports victory, a wrong one shrinks and fades out again.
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
                StaticConstVariable.baseLevelMgr.GameResultAction(GameResult.Victory0);
            }
            else
            {
                target.transform.DOScale(Vector3.zero, time);
                sp.DOColor(new Color(1, 1, 1, 0), time).onComplete = ()=>
                {
                    isShowResult = false;
                };
            }
        };
    }

    private float z;
    private Vector3 start, moveOffset;
    
}
}
