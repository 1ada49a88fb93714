using UnityEngine;

public class NativeAdTimerManager : MonoSingleton<NativeAdTimerManager>
{
    public bool timeToShowNative { get; private set; }

    private float adtime;
    void Awake()
    {
        timeToShowNative = false;
        adtime = 60;
        ResetTimer();
    }

    /// <summary>
    /// Clears the flag, then sets it true again after adtime (60) seconds. A pending StartTimer from an
    /// earlier call is dropped.
    /// </summary>
    public void ResetTimer()
    {
        timeToShowNative = false;
        CancelInvoke("StartTimer");
        Invoke("StartTimer", adtime);
    }


    public void StartTimer()
    {
        timeToShowNative = true;
    }


}
