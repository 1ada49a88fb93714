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
    /// Clears the flag, then sets it true again after adtime (60) seconds. Each call queues its own
    /// StartTimer.
    /// </summary>
    public void ResetTimer()
    {
        timeToShowNative = false;
        Invoke("StartTimer", adtime);
    }


    public void StartTimer()
    {
        timeToShowNative = true;
    }


}
