using UnityEngine.Events;

/// <summary>
/// The game's front to the ad SDK (GromoreAdManager, a scene object). With no GromoreAdManager in
/// the scene no ad is loaded or shown and no callback runs.
/// The full-screen video between levels shows at most once per GlobalConfig.OpenNumber entered
/// levels, and after a result once per OpenNumber finished levels, and only when
/// InterstialTimerMgr says the gap since the last one is over. Each one shown is counted in the
/// day's InterstitialReward save.
/// </summary>
public class AdvManager : MonoSingleton<AdvManager>
{
    /// <summary>
    /// Levels entered and finished since the last full-screen video of each kind was shown.
    /// </summary>
    private int enterLevelTimes;
    private int finishLevelTimes;

    public void Init()
    {
        if (GromoreAdManager.Instance != null)
        {
            GromoreAdManager.Instance.Init();
        }
    }

    public void LoadBanner()
    {
        if (GromoreAdManager.Instance != null)
        {
            GromoreAdManager.Instance.LoadBanner();
        }
    }

    public void HideBanner()
    {
        if (GromoreAdManager.Instance != null)
        {
            GromoreAdManager.Instance.HideBanner();
        }
    }

    public void LoadFullVideo()
    {
        if (GromoreAdManager.Instance != null)
        {
            GromoreAdManager.Instance.LoadFullVideo();
        }
    }

    public void LoadVideo()
    {
        if (GromoreAdManager.Instance != null)
        {
            GromoreAdManager.Instance.LoadVideo();
        }
    }

    /// <summary>
    /// onReward runs when the video has earned its reward; onShowOrFail is the second callback the
    /// callers pass, run by the SDK when the video shows. GromoreAdManager takes them the other way
    /// round.
    /// </summary>
    public void ShowVideo(UnityAction onReward, UnityAction onShowOrFail)
    {
        if (GromoreAdManager.Instance == null)
        {
            Print.Log("AdvManager: no ad SDK, rewarded video not shown");
            return;
        }
        GromoreAdManager.Instance.ShowVideo(onShowOrFail, onReward);
    }

    public void AddEnterLevelTimes()
    {
        enterLevelTimes++;
    }

    public void AddFinishLevelTimes()
    {
        finishLevelTimes++;
    }

    /// <summary>
    /// Called on every level load.
    /// </summary>
    public void ShowFullVideo()
    {
        if (!CanShowFullVideo(enterLevelTimes))
        {
            return;
        }
        GromoreAdManager.Instance.ShowFullVideo(() =>
        {
            enterLevelTimes = 0;
            OnFullVideoShown();
        });
    }

    /// <summary>
    /// Called once a result window has opened.
    /// </summary>
    public void ShowGameOverFullVideo()
    {
        if (!CanShowFullVideo(finishLevelTimes))
        {
            return;
        }
        GromoreAdManager.Instance.ShowFullVideo(() =>
        {
            finishLevelTimes = 0;
            OnFullVideoShown();
        });
    }

    private bool CanShowFullVideo(int levelTimes)
    {
        return GromoreAdManager.Instance != null
            && levelTimes >= GlobalConfig.Instance.OpenNumber
            && InterstialTimerMgr.Instance.timeToShowInterstitialAd;
    }

    /// <summary>
    /// Restarts the gap timer and counts the video in today's record.
    /// </summary>
    private void OnFullVideoShown()
    {
        InterstialTimerMgr.Instance.ResetTimer();
        StaticConstVariable.interstitialReward.wathcInterstitial++;
        MonoSingleton<ModuleManager>.Instance.intersitialRewardMgr.Write();
    }
}
