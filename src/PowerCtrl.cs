/*
 * Manages the player's stamina stored in StaticConstVariable.gameData.power, capped at maxPower. A
 * once-per-second countdown from timeCD restores one point each time it reaches zero. On start, it
 * also grants points for the whole cycles that passed since the timestamp saved in PlayerPrefs. A
 * gameData event listener keeps the count text and the green or red sprite in sync. Every change
 * is saved through gameDataMgr. Other windows call IsPowerEnough, DecreasePower and FullPower.
 */
using Helper;
using UnityEngine;
using UnityEngine.UI;

public class PowerCtrl : SingletonMono<PowerCtrl>
{
    /// <summary>
    /// 当前时间
    /// </summary>
    [SerializeField]
    private int time = 300;
    /// <summary>
    /// 恢复体力的CD
    /// </summary>
    public int timeCD = 300;
    /// <summary>
    /// 绿色的图片
    /// </summary>
    public Sprite greenPower;
    /// <summary>
    /// 红色的图片
    /// </summary>
    public Sprite redPower;
    /// <summary>
    /// 最大的体力
    /// </summary>
    public const int maxPower = 30;
    /// <summary>
    /// 展示的Image
    /// </summary>
    private Image image;
    /// <summary>
    /// 文本
    /// </summary>
    private Text powerText;
    /// <summary>
    /// 时间
    /// </summary>
    private Text TimeText;
    /// <summary>
    /// 上次体力补充的时间
    /// </summary>
    private const string lastPowerTime = "lastPowerTime";
    /// <summary>
    /// 计算倒计时的分钟
    /// </summary>
    private int minute;
    /// <summary>
    /// 计算倒计时的秒
    /// </summary>
    private int second;
    private void Start()
    {
        // The countdown restarts at a full cycle on each start, so progress toward the next point
        // is not carried over.
        time = timeCD;
        image = TransformHelper.FindChildByName(transform, "PowerImage").GetComponent<Image>();
        powerText = TransformHelper.FindChildByName(transform, "powerText").GetComponent<Text>();
        TimeText = TransformHelper.FindChildByName(transform, "TimeText").GetComponent<Text>();
        //更改该Image，Text
        MonoSingleton<ModuleManager>.Instance.gameDataEvent.AddEventListener(EventId.gameData, (string value) =>
        {
            powerText.text = "" + StaticConstVariable.gameData.power + "/" + maxPower;
            image.sprite = greenPower;
            if (StaticConstVariable.gameData.power >= maxPower)
            {
                StaticConstVariable.gameData.power = maxPower;
            }
            if (StaticConstVariable.gameData.power <= 0)
            {
                StaticConstVariable.gameData.power = 0;
                image.sprite = redPower;
            }
        });
        MonoSingleton<ModuleManager>.Instance.gameDataEvent.Dispatch(EventId.gameData);
        //每秒减少1秒倒计时
        InvokeRepeating("DeleteTime", 0, 1);
        //离线补充
        var powerTimeString = PlayerPrefs.GetString(lastPowerTime, System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
        var powerTime = System.DateTime.Parse(powerTimeString);
        System.TimeSpan offlineTime = System.DateTime.Now - powerTime;
        double totalSeconds = offlineTime.TotalSeconds;
        Print.Log("timeSpan  " + offlineTime.ToString());
        Print.Log("TotalSeconds  " + offlineTime.TotalSeconds.ToString());
        Print.Log("yyyy-MM-dd HH:mm:ss" + "  " + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
        // Integer division awards one point per full cycle spent offline. For example, 1000 s with
        // timeCD 300 gives 3 points and drops the 100 s remainder. The total is then capped at
        // maxPower.
        StaticConstVariable.gameData.power += (int)(totalSeconds / timeCD);
        if (StaticConstVariable.gameData.power >= maxPower)
        {
            StaticConstVariable.gameData.power = maxPower;
        }
        MonoSingleton<ModuleManager>.Instance.gameDataMgr.Write(true);
        // The timestamp is reset to now so the same offline period is not counted again on the
        // next start.
        PlayerPrefs.SetString(lastPowerTime, System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
        PlayerPrefs.Save();
    }

    private void OnApplicationQuit()
    {
        PlayerPrefs.SetString(lastPowerTime, System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
        PlayerPrefs.Save();
    }
    /// <summary>
    /// 减少倒计时
    /// </summary>
    void DeleteTime()
    {
        time--;
        TimeText.text = GetTime();
        // At zero the countdown wraps back to timeCD and one point is restored.
        if (time <= 0)
        {
            time = timeCD;
            ResumePower();
        }
    }
    /// <summary>
    /// 恢复体力
    /// </summary>
    void ResumePower()
    {
        // Increments and then caps, so power stays at 30 once full. The timestamp is refreshed so
        // offline gain is counted from this point.
        StaticConstVariable.gameData.power++;

        if (StaticConstVariable.gameData.power >= maxPower)
        {
            StaticConstVariable.gameData.power = maxPower;
        }
        MonoSingleton<ModuleManager>.Instance.gameDataMgr.Write(true);
        PlayerPrefs.SetString(lastPowerTime, System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
        PlayerPrefs.Save();


    }
    /// <summary>
    /// 填满体力
    /// </summary>
    public void FullPower()
    {
        StaticConstVariable.gameData.power = maxPower;
        MonoSingleton<ModuleManager>.Instance.gameDataMgr.Write(true);
    }
    /// <summary>
    /// 消耗体力
    /// </summary>
    public void DecreasePower()
    {
        // Floors at 0, so a decrement at 0 writes 0 back.
        StaticConstVariable.gameData.power--;
        if (StaticConstVariable.gameData.power <= 0)
        {
            StaticConstVariable.gameData.power = 0;
        }
        MonoSingleton<ModuleManager>.Instance.gameDataMgr.Write(true);
    }
    /// <summary>
    /// 是否有足够的power
    /// </summary>
    public bool IsPowerEnough
    {
        get
        {
            // Any positive power counts, so a single point is enough.
            return StaticConstVariable.gameData.power > 0;
        }
    }
    private string GetTime()
    {
        // Splits the seconds into mm:ss with two-digit padding. For example, 125 gives 02:05.
        minute = time / 60;
        second = time % 60;
        return string.Format("{0:D2}:{1:D2}", minute, second);
    }
}
