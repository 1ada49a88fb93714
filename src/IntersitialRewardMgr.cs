/*
 * Loads the interstitial reward record on Awake into StaticConstVariable.interstitialReward,
 * starting a new one when nothing is stored, and writes the result back on every path.
 */
using System;
using UnityEngine;

public class IntersitialRewardMgr : MonoSingleton<IntersitialRewardMgr>
{
    const string InterstitialReward = "InterstitialReward";
    private void Awake()
    {
        Read();
    }
    /// <summary>
    /// 读取数据
    /// </summary>
    public void Read()
    {
        var data = MonoSingleton<ModuleManager>.Instance.iOManager.ReadToObjectFromFile<InterstitialReward>(InterstitialReward);
        if (data == null)
        {
            data = new InterstitialReward();
            StaticConstVariable.interstitialReward= data;
        }
        else
        {
            StaticConstVariable.interstitialReward = data;
            // A stored record is kept only when its today string equals the current local date as
            // yyyy-MM-dd; any other value is replaced by a fresh record.
            if (StaticConstVariable.interstitialReward.today != DateTime.Now.ToString("yyyy-MM-dd"))
            {
                Print.Log("1111111");
                data = new InterstitialReward();
                StaticConstVariable.interstitialReward = data;
            }
            else
            {
                Print.Log("2222222");

            }
        }

        Write();

    }
    /// <summary>
    /// 修改数据
    /// </summary>
    public void Write()
    {
        //保存文件
        MonoSingleton<ModuleManager>.Instance.iOManager.WriteToJsonAndSave(StaticConstVariable.interstitialReward, InterstitialReward);
    }


}
