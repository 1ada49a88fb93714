using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class InterstialTimerMgr : MonoSingleton<InterstialTimerMgr>
{
    public bool timeToShowInterstitialAd { get; private set; }

    private float adtime;
    void Awake()
    {
        timeToShowInterstitialAd = false;
        adtime = 60;
        ResetTimer();
    }

    /// <summary>
    /// Clears the flag, then sets it true again after adtime seconds (60). A pending StartTimer from an
    /// earlier call is dropped.
    /// </summary>
    public void ResetTimer()
    {
        timeToShowInterstitialAd = false;
        CancelInvoke("StartTimer");
        Invoke("StartTimer", adtime);
    }


    public void StartTimer()
    {
        timeToShowInterstitialAd = true;
    }


}
