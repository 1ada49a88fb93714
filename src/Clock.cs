/*
 * Drives a two-hand clock: Start resets it to 8:00, and AddTime advances the stored time, plays a
 * tick sound, tweens both hands through GotoTime and ends the level with a victory at exactly
 * 12:00.
 */
using DG.Tweening;
using UnityEngine;

public class Clock : MonoBehaviour
{
    public Transform hourTransform;
    public Transform minuteTransform;

    public int hour = 8;
    public int minute;

    void Start()
    {
        hour = 8;
        minute = 0;
        GotoTime(hour, minute);
    }


    public void GotoTime(int hour, int minute)
    {
        // Integer division snaps the minute hand to 5-minute steps; for example, 30 gives 6 * -30
        // = -180 degrees.
        var minuteAngle = minute / 5 * -30;
        var hourFraction = (float) minute / 60;

        var hourAngle = (hour + hourFraction) * -30;
        hourTransform.transform.DOLocalRotate(new Vector3(0, 0, hourAngle), 0.5f);
        minuteTransform.transform.DOLocalRotate(new Vector3(0, 0, minuteAngle), 0.5f);
    }

    public void AddTime(int minute=30)
    {
        this.minute += minute;
        ModuleManager.Instance.audioManger.Play_didadia(); 
        if (this.minute >= 60)
        {
            this.minute -= 60;
            hour += 1;
        }
        GotoTime(hour,this.minute);
        
        if (hour == 12&&this.minute==0)
        {
            Level29.Mgr.Instance.Victory();
        }
    }
}
