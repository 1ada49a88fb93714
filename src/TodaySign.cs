/*
 * Serializable daily sign-in state: the date as text captured at creation, sign and double flags,
 * a day count starting at 1, new-user and guide flags, and daily ad counters.
 */
using System;
[Serializable]
public class TodaySign
{
    public string today = System.DateTime.Now.ToString("yyyy-MM-dd");

    public bool todayIsSign = false;//今天已经签到了

    public int signDays = 1;//签到天数

    public bool todayTwice = false;//今天翻倍

    public bool isNewUser = true;//是否是新用户

    public bool isGuide = false;

    public bool isTodayLucky;//今日是否有幸运

    public int wathchRewardVideo;//每日看激励视频次数

    public int wathcInterstitial;//每日观看插屏视频次数

}
