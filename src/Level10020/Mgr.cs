/*
 * Ends the level in victory as soon as the scratch component raises its erase-finished event.
 */
using MyTools;
using UnityEngine;
using DG.Tweening;

namespace Level10020
{
public class Mgr : MonoBehaviour
{
    public ScratchTest scratch;
    void Start()
    {
        scratch.eraserEndEvent += () =>  
        {
            StaticConstVariable.baseLevelMgr.GameResultAction(GameResult.Victory0);
        };
    }
}
}
