/*
 * Enforces play-time limits from the loaded real-name record. For a player flagged as a minor, it
 * opens the anti-addiction tips window outside the allowed hour, checked every 10 seconds. For
 * everyone else, it accumulates online seconds, saves them each tick and shows the long-time
 * window once seven hours are reached. Awake loads the holiday list from the Days config, and
 * StaticConstVariable.realName supplies the flags and the running total.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class PuzzlePreventionHelp : MonoSingleton<PuzzlePreventionHelp>
{
    List<string> dayList;
    /// <summary>
    /// One cached 10-second wait is shared by both loops, and each tick of AddLonginTime adds
    /// exactly these 10 seconds.
    /// </summary>
    WaitForSeconds wait = new WaitForSeconds(10);
    private void Awake()
    {
        string json = ModuleManager.Instance.resManager.LoadConfig("Days");
        dayList = ModuleManager.Instance.jsonManager.JsonToObject<List<string>>(json);
    }
    /// <summary>
    /// 检测是否打开防沉迷系统
    /// </summary>
    public void ChekOpenPuzzlePreventionTips()
    {
        if (StaticConstVariable.realName.isChild)
        {
            // The loop keeps re-checking every 10 seconds whichever branch follows. Each call
            // starts another coroutine, and earlier ones are not stopped here.
            StartCoroutine(LoppCheck());
            #region 节假日与周末
            // Friday, Saturday, Sunday and listed holidays get the hour check. On any other day
            // the tips window opens at once.
            if (System.DateTime.Now.DayOfWeek == System.DayOfWeek.Sunday || System.DateTime.Now.DayOfWeek == System.DayOfWeek.Friday || System.DateTime.Now.DayOfWeek == System.DayOfWeek.Saturday || TodayIsJiejiaRi())
            {
                ChekcTime();
                return;
            }
            #endregion
            ModuleManager.Instance.windowManager.OpenWindow(WindowType.PuzzlePreventionTipsWindow);
        }
        else
        {
            StartCoroutine(AddLonginTime());
        }
    }
    /// <summary>
    /// 节假日
    /// </summary>
    private bool TodayIsJiejiaRi()
    {
        // Entries in the Days config must use this same yyyy-MM-dd form to match.
        string dayStr = System.DateTime.Now.ToString("yyyy-MM-dd");
        for (int i = 0; i < dayList.Count; i++)
        {
            if (dayStr == dayList[i])
                return true;
        }
        return false;
    }
    /// <summary>
    /// 循环检测
    /// </summary>
    IEnumerator LoppCheck()
    {
        while (true)
        {
            yield return wait;
            ChekcTime();
        }
    }
    /// <summary>
    /// 检测时间
    /// </summary>
    void ChekcTime()
    {
        Print.Log("ChekcTime");
        int hour = System.DateTime.Now.Hour;
        // Minute never exceeds 59, so the following test opens the tips window whenever the local
        // hour is anything but 20. Only the 20:00–20:59 hour passes.
        int minute = System.DateTime.Now.Minute;
        //查看是否在禁止登陆中
        if (hour != 20 || minute > 59)
            ModuleManager.Instance.windowManager.OpenWindow(WindowType.PuzzlePreventionTipsWindow);
    }
    /// <summary>
    /// 可以登录时，增加在线时长
    /// </summary>
    /// <returns></returns>
    IEnumerator AddLonginTime()
    {
        while (true)
        {
            yield return wait;
            // longinTime counts seconds, so 25200 is 7 hours. The total is saved every tick, and
            // once the limit is reached the window is opened and initialised again on every later
            // tick.
            StaticConstVariable.realName.longinTime += 10;
            ModuleManager.Instance.realNameCertifcationMgr.Write(true);
            if (StaticConstVariable.realName.longinTime >= 25200)
            {
                (ModuleManager.Instance.windowManager.OpenWindow(WindowType.LongTimeTipsWindow) as LongTimeTipsWindow).Init();
            }
        }
    }
}
