/*
 * Sends named analytics events through Umeng Analytics after Init starts the SDK with the app key
 * and Unity2AndroidManager's channel id; events sent before that are dropped.
 */
using UnityEngine;
using System.Collections.Generic;

public class UploadEventManager : MonoSingleton<UploadEventManager>
{
    public const string Home_Click = "Home_Click";
    public const string Game_Result = "Game_Result";
    public const string Show_Interstitial_Scene = "Show_Interstitial_Scene";
    public const string Level_Success = "Level_Success";
    public const string Show_Rewarded_Video_Scene = "Show_Rewarded_Video_Scene";
    private bool isInit;
    private const string umengKey = "YOUR_UMENG_APP_KEY";

    public void Init()
    {
        Umeng.Analytics.StartWithAppKeyAndChannelId(umengKey, Unity2AndroidManager.ChannelId);

        //开启测试log
        Umeng.Analytics.SetLogEnabled(Print.isDebug);
        isInit = true;
        Print.Log("Unity2AndroidManager.ChannelId---  "+ Unity2AndroidManager.ChannelId);
    }

    public void UploadEvent(string eventId, Dictionary<string, string> attributes = null)
    {
        // Until Init sets isInit, every event is silently discarded, so Init must run first.
        if(!isInit) { return; }
        //自定义时间json包
        if (attributes == null)
        {
            // A null attribute map sends the event by its id alone.
            Umeng.Analytics.Event(eventId);
            return;
        }
        Umeng.Analytics.Event(eventId, attributes);
    }
}
