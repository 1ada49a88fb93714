/*
 * Holds a private flag that starts true and can be set directly; SetisTimeToShowSplashTrue clears
 * it, and Unity's Invoke sets it back to true two seconds later.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

public class SplashTimerMgr : MonoSingleton<SplashTimerMgr>
{
    public void SetisTimeToShowSplash(bool isTimeToShowSplash)
    {
        this.isTimeToShowSplash = isTimeToShowSplash;
    }

    public void SetisTimeToShowSplashTrue()
    {
        isTimeToShowSplash = false;
        Invoke("SetisTimeToShowSplashTrue1", 2);
    }
    void SetisTimeToShowSplashTrue1()
    {
        isTimeToShowSplash = true;
    }


    private bool isTimeToShowSplash = true;


    private DateTime shiTime = DateTime.Now ;
    void OnApplicationFocus(bool focus)
    {
    }

}
