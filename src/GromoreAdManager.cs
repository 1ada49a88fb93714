using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using ByteDance.Union;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Timers;
using UnityEngine.Networking;
using System.Net.NetworkInformation;
public class GromoreAdManager : SingletonMono<GromoreAdManager>, BaseAdv
{
    private AndroidJavaObject mAdManager;

    public GromoreAdConfigSO androidAdConfig;
    public GromoreAdConfigSO iOSAdConfig;
    private GromoreAdConfigSO adConfig;
    private ABUBannerAd bannerAd;
    private bool isShowBanner = false;
    private static bool rewardVideoAdLoadSuccess = false;
    private static bool fullVideoAdLoadSuccess = false;
    private static bool interstitialAdLoadSuccess = false;
    private static bool splashAdLoadSuccess = false;
    private static UnityAction rewardVideoAdCallback;
    private static UnityAction splashAdCallback;
    private static UnityAction fullVideoAdShowCallback;
    private static UnityAction rewardVideoAdShowCallback;

    private static bool canGetReward = false;

    public override void Awake()
    {
        base.Awake();
        DontDestroyOnLoad(gameObject);
#if UNITY_ANDROID
        adConfig = androidAdConfig;
#elif UNITY_IOS
        adConfig = androidAdConfig;
#endif
    }

    public void Init()
    {
        ABUAdSDK.initialize();
        LauchVisiableTestTool();
    }

    public void LauchVisiableTestTool()
    {
    }

    public void LoadBanner()
    {
        Debug.Log("LoadBanner:"+ isShowBanner.ToString());
        if(isShowBanner)
        {
            return;
        }

        // banner广告已加载成功后，加载失败不会消失，
        // 如调用ShowBanner前自行加载，onError失败回调时调用hideBanner,
        // OnBannerAdLoad成功回调时调用showBanner
        ABUBannerAd.LoadBannerAd(
            //ABUAdUnit.Builder(必选）
            new ABUAdUnit.Builder()
            .SetCodeId(adConfig.ExpressBannerAdId) //必选，注意：该id需代码位类型为banner的广告id
            .SetAutoRefreshTime(15) //开启自动刷新，轮询时间建议大于30s
            .SetImageAcceptedSize(Screen.width, 50)
            .Build(),
            new BannerAdCallback(this),
            new BannerAdInteractionCallback(this));
    }

    public void ShowBanner()
    {
    }

    public void HideBanner()
    {
        Debug.Log("HideBanner:" + isShowBanner.ToString());
        if(!isShowBanner)
        {
            return;
        }
        Debug.Log("hide banner ad");
        ABUBannerAd.removeBannerAd();
        isShowBanner = false;
    }

    public void ReShowBanner()
    {
    }

    /// <summary>
    /// 全屏视频
    /// </summary>
    public void LoadFullVideo()
    {
        if (fullVideoAdLoadSuccess)
        {
            return;
        }

        // 可用listener 接口 方式加载API
        ABUFullScreenVideoAd.LoadFullScreenVideoAd(
            new ABUAdUnit.Builder()
            .SetCodeId(adConfig.ExpressFullscreenId)//填写正确ID
            .SetUseExpress2IfCanForGDT(true)
            .SetImageAcceptedSize(Screen.width, Screen.height)
            .SetTTVideoOption(getFullVideoOrFeedTTVideoOption(true, false))//个性化设置, 详见文档6.2.1穿山甲sdk接入文档.md
            .Build(),
        new FullScreenVideoAdCallback(this)
        ); // 可以不设置
    }

    public void ShowFullVideo(UnityAction showCallback)
    {
        fullVideoAdShowCallback = showCallback;
        ShowFullVideo();
    }

    public void ShowFullVideo()
    {
        ABUFullScreenVideoAd.ShowFullScreenVideoAd(new FullScreenVideoAdInteractionCallback(this));
    }

    /// <summary>
    /// 插屏
    /// </summary>
    public void LoadInters()
    {
        if(interstitialAdLoadSuccess)
        {
            return;
        }
        ABUInterstitialAd.LoadInterstitialAd(
            new ABUAdUnit.Builder()
            .SetCodeId(adConfig.ExpressInterstitalAdId)
            .SetImageAcceptedSize(414, 300)
            .SetExpressIfCan(true)
            .SetTTVideoOption(getFullVideoOrFeedTTVideoOption(true, false))//个性化设置, 详见文档6.2.1穿山甲sdk接入文档.md
            .SetUseExpress2IfCanForGDT(true) // 优量汇模板2.0
            .Build(),
            new InterstitialAdCallback(this));
    }
    public void ShowInters()
    {
    }

    /// <summary>
    /// 再看一个
    /// </summary>
    public void LoadVideo()
    {
        if(rewardVideoAdLoadSuccess)
        {
            return;
        }
        ABUAdUnit mVideoAdUnit = new ABUAdUnit.Builder()
            .SetCodeId(adConfig.ExpressRewardAdId)
            .SetImageAcceptedSize(Screen.width, Screen.height)
            .SetExpressIfCan(true)
            .SetTTVideoOption(getRewardVideoTTVideoOption())
            .Build();
        Print.Log("<Unity Log>...LoadVideo end");
        ABURewardVideoAd.LoadRewardVideoAd(mVideoAdUnit, new RewardVideoAdListener(this));
    }
    public void ShowVideo()
    {
        rewardVideoAdShowCallback = null;
        ShowVideo(()=> { });
    }
    public void ShowVideo(UnityAction showCallback, UnityAction action)
    {
        rewardVideoAdShowCallback = showCallback;
        ShowVideo(action);
    }
    public void ShowVideo(UnityAction action)
    {
        rewardVideoAdCallback = action;
        LoadVideo();
        ABURewardVideoAd.ShowRewardVideoAd(new RewardAdInteractionListener(this));
    }

    public void LoadNative()
    {
    }

    public void CleanNativeView()
    {
    }

    public void ShowNative()
    {
    }

    public void ClickNative()
    {
    }

    public void GotoSplashActivity()
    {
    }

    /// <summary>
    /// 开屏
    /// </summary>
    public void LoadAndShowSplashAd()
    {
        LoadAndShowSplashAd(() => { });
    }

    public void LoadAndShowSplashAd(UnityAction callback)
    {
        splashAdCallback = callback;
        LoadSplashAd();
    }
    public void LoadSplashAd()
    {
        if (splashAdLoadSuccess)
        {
            return;
        }
        Print.Log("adConfig.SplashAdId"+ adConfig.SplashAdId);
        ABUSplashAd.LoadSplashAd(
            new ABUAdUnit.Builder()
            .SetCodeId(adConfig.SplashAdId) //必选	广告位ID	注意：该id需代码位类型为开屏的广告id
            .setSplashButtonType(ABUSplashButtonType.ABUSplashButtonTypeDownloadBar) //可选	设置开屏底部View的按钮样式	OPEN_APP：显示"打开"按钮DOWNLOAD_BAR：显示"下载"条
            .setDownloadType(ABUDownloadType.DOWNLOAD_TYPE_POPUP)//可选, 设置应用下载弹框展示类型，仅SDK版本<4530时生效
            .SetExpressIfCan(true)//模板广告
            .SetExpressViewAcceptedSize(Screen.width, Screen.height)//期望模板广告view的size,,单位dp
            .setSplashButtonType(ABUSplashButtonType.ABUSplashButtonTypeDownloadBar)//可选属性, 激励视频底部布局类型为ABUSplashButtonTypeDownloadBar(下载进度条样式),ABUSplashButtonTypeFullScreen（点击样式）
            .Build(),
            new SplashAdListener(this), 3);
    }

    public void SetSplashUserData()
    {
    }

    public void ShowSplashAd(UnityAction callback)
    {
    }

    public void ShowSplashAd()
    {
    }

    private AndroidJavaObject getRewardVideoTTVideoOption()
    {
        if (mAdManager == null)
        {
            mAdManager = ABUAdSDK.GetAdManager();
        }

        return mAdManager.Call<AndroidJavaObject>("getRewardTTVideoOption");
    }

    private AndroidJavaObject getFullVideoOrFeedTTVideoOption(bool useExpress2IfCanForGDT, bool muted)
    {
        if (mAdManager == null)
        {
            mAdManager = ABUAdSDK.GetAdManager();
        }

        return mAdManager.Call<AndroidJavaObject>("getTTVideoOption", new object[] { useExpress2IfCanForGDT, muted });
    }

    #region 广告回调
    private class RewardVideoAdListener : ABURewardVideoAdCallback
    {
        private GromoreAdManager adManager;

        public RewardVideoAdListener(GromoreAdManager adManager)
        {
            this.adManager = adManager;
        }

        public void OnError(int code, string message)
        {
            string errMsg = "OnRewardVideoAdLoadError-- code : " + code + "--message : " + message;
            Print.Log("<Unity Log>..." + errMsg);
        }

        public void OnRewardVideoAdLoad(System.Object ad)
        {
            Print.Log("<Unity Log>...OnRewardVideoAdLoad");
        }

        public void OnRewardVideoAdCached()
        {
            Print.Log("<Unity Log>...OnRewardVideoCached");
            rewardVideoAdLoadSuccess = true;
        }
    }

    private class RewardAdInteractionListener : ABURewardAdInteractionCallback
    {
        private GromoreAdManager adManager;

        public RewardAdInteractionListener(GromoreAdManager adManager)
        {
            this.adManager = adManager;
        }

        public void OnAdShow()
        {
            //先调回调
            if (rewardVideoAdShowCallback != null)
            {
                rewardVideoAdShowCallback.Invoke();
                rewardVideoAdShowCallback = null;
            }

            Print.Log("<Unity Log>...expressRewardAd show");
            rewardVideoAdLoadSuccess = false;

            //获取准入类型
            string Ecpm = ABURewardVideoAd.GetPreEcpm();
            string ritId = ABURewardVideoAd.GetAdNetworkRitId();
            ABUAdnType type = ABURewardVideoAd.GetAdNetworkPlaformId();
            Print.Log($"<Unity Log>...Best RewardVideoAd adnType:{type}, ecpm:{Ecpm},  ritID:{ritId}");
        }

        public void OnViewRenderFail(int code, string message)
        {
            string errMsg = "code : " + code + "--message = " + message;
            Print.Log("<Unity Log>..." + errMsg);
            rewardVideoAdShowCallback = null;
        }

        public void OnRewardVerifyFail()
        {
            Print.Log("<Unity Log>...OnRewardVerifyFail");
            rewardVideoAdShowCallback = null;
        }

        public void OnAdVideoBarClick()
        {
            Print.Log("<Unity Log>...expressRewardAd bar click");
        }

        public void OnAdClose()
        {
            Print.Log("<Unity Log>...expressRewardAd close");
            rewardVideoAdLoadSuccess = false;
            if (canGetReward)
            {
                canGetReward = false;
                if (rewardVideoAdCallback != null)
                {
                    rewardVideoAdCallback.Invoke();
                    rewardVideoAdCallback = null;
                }
            }
            rewardVideoAdShowCallback = null;
            adManager.LoadVideo();
        }

        public void OnVideoComplete()
        {
            Print.Log("<Unity Log>...expressRewardAd complete");
        }

        public void OnVideoError(int errCode, string errMsg)
        {
            Print.Log(" < Unity Log > ...play error code:" + errCode + ",errMsg:" + errMsg);
            rewardVideoAdShowCallback = null;
        }

        public void OnRewardVerify(bool rewardVerify)
        {
            string log = "verify:" + rewardVerify.ToString();
            Print.Log("<Unity Log>..." + log);
            canGetReward = rewardVerify;
        }

        public void OnSkippedVideo()
        {
            string info = "expressrewardAd OnSkippedVideo for Android";
            Print.Log("<Unity Log>..." + info);
        }

        public void OnWaterfallRitFillFail(string fillFailMessageInfo)
        {
            Print.Log("<Unity Log>...fillFailMessageInfo:" + fillFailMessageInfo);
        }

        public void OnAdShowFailed(int errcode, string errorMsg)
        {
            Print.Log("<Unity Log>...OnAdShowFailed Errcode:" + errcode + ", errMsg:" + errorMsg);
            rewardVideoAdShowCallback = null;
        }
    }

    private class BannerAdCallback : ABUBannerAdCallback
    {
        private GromoreAdManager adManager;

        public BannerAdCallback(GromoreAdManager adManager)
        {
            this.adManager = adManager;
        }

        public void OnError(int code, string message)
        {
            adManager.isShowBanner = false;
            string errMsg = "OnError-- code : " + code + "--message : " + message;
            Print.Log("<Unity Log>..." + errMsg);
        }

        public void OnBannerAdLoad(ABUBannerAd ad)
        {
            adManager.isShowBanner = true;
            Print.Log("<Unity Log>...OnBannerAdLoad");
        }

        public void OnWaterfallRitFillFail(string fillFailMessageInfo)
        {
            //网盟filluserinfo无法显示
            adManager.isShowBanner = false;
            Print.Log("<Unity Log>...fillFailMessageInfo:" + fillFailMessageInfo);
        }
    }

    private class BannerAdInteractionCallback : ABUBannerAdInteractionCallback
    {
        private GromoreAdManager adManager;

        public BannerAdInteractionCallback(GromoreAdManager adManager)
        {
            this.adManager = adManager;
        }

        public void OnAdClicked()
        {
            Print.Log("<Unity Log>...BannerAd OnAdClicked");
        }

        public void OnAdShow()
        {
            Print.Log("<Unity Log>...BannerAd OnAdShow");
            adManager.isShowBanner = true;

            string Ecpm = ABUBannerAd.GetPreEcpm();
            string ritId = ABUBannerAd.GetAdNetworkRitId();
            ABUAdnType type = ABUBannerAd.GetAdNetworkPlaformId();
            Print.Log($"<Unity Log>...Best BannerAd adnType:{type}, ecpm:{Ecpm},  ritID:{ritId}");
        }

        public void OnAdDismiss()
        {
            Print.Log("<Unity Log>...BannerAd OnAdDismiss");
            adManager.bannerAd = null;
            adManager.isShowBanner = false;
        }
    }

    private class FullScreenVideoAdCallback : ABUFullScreenVideoAdCallback
    {
        private GromoreAdManager adManager;

        public FullScreenVideoAdCallback(GromoreAdManager adManager)
        {
            this.adManager = adManager;
        }

        public void OnError(int code, string message)
        {
            string errMsg = "OnFullScreenError-- code : " + code + "--message : " + message;
            Print.Log("<Unity Log>..." + errMsg);
        }

        public void OnFullScreenVideoAdLoad(System.Object ad)
        {
            Print.Log("<Unity Log>...OnFullScreenVideoAdLoad");

        }

        public void OnFullScreenVideoAdCached()
        {
            Print.Log("<Unity Log>...OnFullScreenVideoAdCached");
            fullVideoAdLoadSuccess = true;
        }
    }

    private class FullScreenVideoAdInteractionCallback : ABUFullScreenVideoAdInteractionCallback
    {
        private GromoreAdManager adManager;

        public FullScreenVideoAdInteractionCallback(GromoreAdManager adManager)
        {
            this.adManager = adManager;
        }

        public void OnViewRenderFail(int code, string message)
        {
            string errMsg = "code : " + code + "--message = " + message;
            Print.Log("<Unity Log>..." + errMsg);
            fullVideoAdShowCallback = null;
        }

        public void OnAdShow()
        {
            Print.Log("<Unity Log>...FullScreenVideoAd show");
            fullVideoAdLoadSuccess = false;
            if (fullVideoAdShowCallback != null)
            {
                fullVideoAdShowCallback.Invoke();
                fullVideoAdShowCallback = null;
            }

            string Ecpm = ABUFullScreenVideoAd.GetPreEcpm();
            string ritId = ABUFullScreenVideoAd.GetAdNetworkRitId();
            ABUAdnType type = ABUFullScreenVideoAd.GetAdNetworkPlaformId();
            Print.Log($"<Unity Log>...Best FullScreenVideoAd adnType:{type}, ecpm:{Ecpm},  ritID:{ritId}");

        }

        public void OnAdVideoBarClick()
        {
            Print.Log("<Unity Log>...FullScreenVideoAd bar click");
        }

        public void OnAdClose()
        {
            Print.Log("<Unity Log>...FullScreenVideoAd close");
            fullVideoAdLoadSuccess = false;
            fullVideoAdShowCallback = null;
            adManager.LoadFullVideo();
        }

        public void OnVideoComplete()
        {
            Print.Log("<Unity Log>...FullScreenVideoAd complete");
        }

        public void OnVideoError(int errCode, string errMsg)
        {
            Print.Log(" < Unity Log > ...play error code:" + errCode + ",errMsg:" + errMsg);
            fullVideoAdShowCallback = null;
        }

        public void OnSkippedVideo()
        {
            string info = "FullScreenVideoAd OnSkippedVideo for Android";
            Print.Log(" <Unity Log> ..."+ info);
        }

        public void OnWaterfallRitFillFail(string fillFailMessageInfo)
        {
            Print.Log("<Unity Log>...fillFailMessageInfo:" + fillFailMessageInfo);
        }

        public void OnAdShowFailed(int errcode, string errorMsg)
        {
            Print.Log("<Unity Log>...OnAdShowFailed Errcode:" + errcode + ", errMsg:" + errorMsg);
            fullVideoAdShowCallback = null;
        }
    }

    private class SplashAdListener : ABUSplashAdListener
    {
        private GromoreAdManager adManager;

        public SplashAdListener(GromoreAdManager adManager)
        {
            this.adManager = adManager;
        }

        public void OnError(int code, string message)
        {
            string errMsg = "OnError-- code : " + code + "--message : " + message;
            Print.Log("<Unity Log>..." + errMsg);
            if (splashAdCallback != null)
            {
                splashAdCallback.Invoke();
                splashAdCallback = null;
            }
        }

        public void OnSplashAdLoad(ABUSplashAd ad)
        {
            Print.Log("<Unity Log>...OnSplashAdLoad");
            splashAdLoadSuccess = true;
            adManager.ShowSplashAd();
        }

        public void OnAdLoadTimeout()
        {
            Print.Log("<Unity Log>...OnAdLoadTimeout");
            if (splashAdCallback != null)
            {
                splashAdCallback.Invoke();
                splashAdCallback = null;
            }
        }
    }

    private class SplashAdInteractionListener : ABUSplashAdInteractionListener
    {
        private GromoreAdManager adManager;

        public SplashAdInteractionListener(GromoreAdManager adManager)
        {
            this.adManager = adManager;
        }

        public void OnAdClicked(int clickType)
        {
            Print.Log("<Unity Log>...SplashAd click");
        }

        public void OnAdShow(int showType)
        {
            Print.Log("<Unity Log>...SplashAd show");
            splashAdLoadSuccess = false;
            string Ecpm = ABUSplashAd.GetPreEcpm();
            string ritId = ABUSplashAd.GetAdNetworkRitId();
            ABUAdnType type = ABUSplashAd.GetAdNetworkPlaformId();
            Print.Log($"<Unity Log>...Best SplashAd adnType:{type}, ecpm:{Ecpm},  ritID:{ritId}");
        }

        public void OnAdSkip()
        {
            Print.Log("<Unity Log>...SplashAd skip");
            if (splashAdCallback != null)
            {
                splashAdCallback.Invoke();
                splashAdCallback = null;
            }

            splashAdLoadSuccess = false;
        }
        public void OnAdTimeOver()
        {
            Print.Log("<Unity Log>...SplashAd OnAdTimeOver");
        }
        public void OnAdClose()
        {
            Print.Log("<Unity Log>...SplashAd CLOSE");
            if (splashAdCallback != null)
            {
                splashAdCallback.Invoke();
                splashAdCallback = null;
            }

            splashAdLoadSuccess = false;
        }

        public void OnWaterfallRitFillFail(string fillFailMessageInfo)
        {
            Print.Log("<Unity Log>...fillFailMessageInfo:" + fillFailMessageInfo);
        }

        public void OnAdShowFailed(int errcode, string errorMsg)
        {
            Print.Log("<Unity Log>...OnAdShowFailed Errcode:" + errcode + ", errMsg:" + errorMsg);
        }
    }


    private class InterstitialAdCallback : ABUInterstitialAdCallback
    {
        private GromoreAdManager adManager;

        public InterstitialAdCallback(GromoreAdManager adManager)
        {
            this.adManager = adManager;
        }

        public void OnError(int code, string message)
        {
            string errMsg = "OnError-- code : " + code + "--message : " + message;
            Print.Log("<Unity Log>..." + errMsg);
        }

        public void OnInterstitialAdLoad(System.Object ad)
        {
            Print.Log("<Unity Log>...OnInterstitialAdLoad");
            interstitialAdLoadSuccess = true;
        }
    }

    private class InterstitialAdInteractionCallback : ABUInterstitialAdInteractionCallback
    {
        private GromoreAdManager adManager;

        public InterstitialAdInteractionCallback(GromoreAdManager adManager)
        {
            this.adManager = adManager;
        }

        public void OnAdClicked()
        {
            Print.Log("<Unity Log>...InterstitialAd click");
        }

        public void OnAdShow()
        {
            Print.Log("<Unity Log>...InterstitialAd OnAdShow");
            interstitialAdLoadSuccess = false;
            string Ecpm = ABUInterstitialAd.GetPreEcpm();
            string ritId = ABUInterstitialAd.GetAdNetworkRitId();
            ABUAdnType type = ABUInterstitialAd.GetAdNetworkPlaformId();
            Print.Log($"<Unity Log>...Best InterstitialAd adnType:{type}, ecpm:{Ecpm},  ritID:{ritId}");
        }

        public void OnAdDismiss()
        {
            Print.Log("<Unity Log>...InterstitialAd OnAdDismiss");
            interstitialAdLoadSuccess = false;
            adManager.LoadInters();
        }

        public void OnWaterfallRitFillFail(string fillFailMessageInfo)
        {
            Print.Log("<Unity Log>...fillFailMessageInfo:" + fillFailMessageInfo);
        }

        public void OnAdShowFailed(int errcode, string errorMsg)
        {
            Print.Log("<Unity Log>...OnAdShowFailed Errcode:" + errcode + ", errMsg:" + errorMsg);
        }

    }
    #endregion 回调设置
}
