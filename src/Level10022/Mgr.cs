/*
 * Runs a drag puzzle where throwing the item named slough off screen draws the flies after it and
 * wins. Update keeps one selected Item: a press picks a collider tagged box, holding drags it
 * above other sprites, and release either throws the slough out or sends the item home. Dying
 * flies record their slot through addNewFly; when another item returns home, a new fly is spawned
 * into each recorded slot and the list is emptied.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

namespace Level10022
{
public class Mgr : MonoBehaviour
{
    public GameObject right;
    public GameObject wrong;
    public GameObject flyPre;
    public GameObject flys;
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

            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector3.forward);

            if(hit.collider != null)
            {
                if (!hit.collider.tag.Equals("box"))
                {
                    return;
                }

                currItem = hit.collider.transform.GetComponent<Item>();
                start = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                // The grab offset and original z keep the item under the same point of the finger
                // and at its depth while dragged.
                z = currItem.transform.position.z;
                moveOffset = currItem.transform.position - start;
            }
        }
        else if(currItem != null && Input.GetMouseButton(0))
        {
            Vector3 nowVector = Camera.main.ScreenToWorldPoint(Input.mousePosition);

            nowVector += moveOffset;


            nowVector.z = z;

            currItem.transform.position = nowVector;
            // Sorting order 2000 draws the dragged item over the scene; Item restores its own
            // order when a move ends.
            currItem.sp.sortingOrder = 2000;

        }
        else if(currItem != null && Input.GetMouseButtonUp(0))
        {

            
            // scale is both the edge margin and a factor on xMax; at 1920 by 1080 with
            // orthographic size 5, xMax is about 10.67, so the slough counts as thrown past x 9.47
            // or y 3.8 either way.
            float scale = 1.2f;
            if (currItem.name.Equals("slough"))
            {
                
                Vector3 localPos = currItem.transform.localPosition;

                float xMax = Screen.width * scale / Screen.height * Camera.main.orthographicSize;

                

                // The thrown spot is 1.5 times the extent on the crossed side, e.g. y 4 becomes
                // 7.5; across a corner both axes move.
                if(localPos.y > Camera.main.orthographicSize - scale || localPos.y < -Camera.main.orthographicSize + scale || localPos.x > xMax - scale || localPos.x < -xMax + scale)
                {
                    if (localPos.y > Camera.main.orthographicSize - scale || localPos.y < -Camera.main.orthographicSize + scale)
                    {
                        if(localPos.x <= xMax - scale && localPos.x >= -xMax + scale)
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
                        if(localPos.x > xMax - scale || localPos.x < -xMax + scale)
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

                    // Set at the throw so no press during the flight takes the item again.
                    gameOver = true;
                    // After the item lands, the flies' parent follows it to that world position in
                    // 0.5 seconds before the result is reported.
                    currItem.toPos(localPos, () =>
                    {
                        flys.transform.DOMove(currItem.transform.position, 0.5f).onComplete = () =>
                        {
                            StaticConstVariable.baseLevelMgr.GameResultAction(GameResult.Victory0);
                            
                            currItem = null;
                        };
                    });
                }
                else
                {
                    currItem.resetPos();
                    currItem = null;
                }
            }
            else
            {
                // Respawning runs in the return callback, so it happens only once the item is
                // home.
                currItem.resetPos(()=>
                {
                    for(int i=0;i<addFlyList.Count;i++)
                    {
                        GameObject flyCell = Instantiate(flyPre);
                        flyCell.transform.parent = addFlyList[i];
                        Vector3 newPos = Vector3.zero;
                        // Each new fly starts off the right side at twice the camera's horizontal
                        // half-extent, then slides to its slot's origin in 1 second.
                        newPos.x = Screen.width * 1.0f / Screen.height * Camera.main.orthographicSize * 2.0f;

                        flyCell.transform.position = newPos;
                        flyCell.SetActive(true);
                        flyCell.transform.DOLocalMove(Vector3.zero, 1.0f);
                    }
                    // Clearing the list means each dead fly is replaced once.
                    addFlyList.Clear();
                });
                currItem = null;
            }
        }
    }

    /// <summary>
    /// Slots of flies killed since the last respawn; filled by Fly, emptied by the release handler.
    /// </summary>
    public List<Transform> addFlyList = new List<Transform>();

    public void addNewFly(Transform parent)
    {
        addFlyList.Add(parent);
    }
    private float z;
    private Vector3 start, moveOffset;
    
}
}
