/*
 * Drives a tower-stacking puzzle from left clicks, using a 2D raycast to find a collider tagged
 * "tower". The first tap on a non-empty tower lifts its top piece, a second tap on the same tower
 * lowers it again, and a tap on a different tower asks the lifted tower to move its piece there.
 * canHandle is cleared before each animation and set again in that animation's callback, so clicks
 * are ignored while a piece is moving. currTower is cleared only when a put-down or transfer
 * finishes, and after a transfer the receiving tower's win check decides whether winResult is
 * reported to the level manager.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class HanoiGame : MonoBehaviour
{
    public List<TowerNode> towers = new List<TowerNode>();
    /// <summary>
    /// Tower whose top piece is currently lifted, or null when nothing is held.
    /// </summary>
    TowerNode currTower;
    bool canHandle = true;
    public GameResult winResult = GameResult.Victory0;
    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        if(UIRoot.CheckGuiRaycastObjects())
        {
            return;
        }
        if(!canHandle)
        {
            return;
        }
        if(Input.GetMouseButtonDown(0))
        {
            // The ray starts at the pointer's world position and points along +z, so it hits
            // whatever collider lies under the cursor.
            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector3.forward);
            if(hit.collider == null)
            {
                return;
            }
            if (hit.collider.gameObject.tag.Equals("tower"))
            {
                var tappedTower = hit.collider.gameObject.GetComponent<TowerNode>();
                if (currTower == null)
                {
                    // Tapping an empty tower with nothing held does nothing, because there is no
                    // piece to lift.
                    if(tappedTower.getSize() > 0)
                    {
                        currTower = tappedTower;
                        canHandle = false;
                        currTower.pickUp(() =>
                        {
                            canHandle = true;
                        });
                    }
                }
                else
                {
                    if(tappedTower == currTower)
                    {                        
                        canHandle = false;
                        currTower.putDown(() =>
                        {
                            canHandle = true;
                            currTower = null;
                        });
                        return;
                    }
                    else
                    {
                        canHandle = false;
                        // putNodeInOther falls back to putting the piece down when the move is not
                        // allowed, so the callback runs in both cases.
                        currTower.putNodeInOther(tappedTower, () =>
                        {
                            canHandle = true;
                            currTower = null;
                            // Only the tower that received the piece is checked, because the move
                            // that completes it is the last one.
                            if(tappedTower.checkIsWin())
                            {
                                StaticConstVariable.baseLevelMgr.GameResultAction(winResult);
                            }
                        });
                    }                   
                   
                }
            }            
        }
	}

}
