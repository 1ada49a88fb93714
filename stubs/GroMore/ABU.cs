// Stand-in for the GroMore (ByteDance.Union) Unity ad SDK: every ad loads at once and reports through the SDK's callbacks;
// a loaded video plays at once, to the end, and reports so through its interaction callbacks. Not the real SDK.
using UnityEngine;

namespace ByteDance.Union
{
    public enum ABUAdnType
    {
        ABUAdnPangle
    }

    public enum ABUDownloadType
    {
        DOWNLOAD_TYPE_POPUP = 0
    }

    public static class ABUAdSDK
    {
        public static bool IsInitialized { get; private set; }

        public static void initialize()
        {
            IsInitialized = true;
        }

        // The Android-side ad manager, reached through the Android bridge stand-in.
        public static AndroidJavaObject GetAdManager()
        {
            return new AndroidJavaObject("ABUAdManager");
        }
    }

    // The settings of one ad request, as its Builder recorded them.
    public sealed class ABUAdUnit
    {
        public string CodeId { get; private set; }
        public int AutoRefreshTime { get; private set; }
        public int ImageWidth { get; private set; }
        public int ImageHeight { get; private set; }
        public float ExpressViewWidth { get; private set; }
        public float ExpressViewHeight { get; private set; }
        public bool ExpressIfCan { get; private set; }
        public bool UseExpress2IfCanForGDT { get; private set; }
        public AndroidJavaObject TTVideoOption { get; private set; }
        public ABUDownloadType DownloadType { get; private set; }
        public ABUSplashButtonType SplashButtonType { get; private set; }

        public sealed class Builder
        {
            private readonly ABUAdUnit unit = new ABUAdUnit();

            public Builder SetCodeId(string id)
            {
                unit.CodeId = id;
                return this;
            }

            public Builder SetAutoRefreshTime(int seconds)
            {
                unit.AutoRefreshTime = seconds;
                return this;
            }

            public Builder SetImageAcceptedSize(int width, int height)
            {
                unit.ImageWidth = width;
                unit.ImageHeight = height;
                return this;
            }

            public Builder SetExpressViewAcceptedSize(float width, float height)
            {
                unit.ExpressViewWidth = width;
                unit.ExpressViewHeight = height;
                return this;
            }

            public Builder SetExpressIfCan(bool value)
            {
                unit.ExpressIfCan = value;
                return this;
            }

            public Builder SetUseExpress2IfCanForGDT(bool value)
            {
                unit.UseExpress2IfCanForGDT = value;
                return this;
            }

            public Builder SetTTVideoOption(AndroidJavaObject option)
            {
                unit.TTVideoOption = option;
                return this;
            }

            public Builder setDownloadType(ABUDownloadType type)
            {
                unit.DownloadType = type;
                return this;
            }

            public Builder setSplashButtonType(ABUSplashButtonType type)
            {
                unit.SplashButtonType = type;
                return this;
            }

            public ABUAdUnit Build()
            {
                return unit;
            }
        }
    }

    public interface ABUBannerAdCallback
    {
        void OnError(int code, string message);
        void OnBannerAdLoad(ABUBannerAd ad);
    }

    // The game makes no show call for a banner, interstitial or splash ad, so the stand-in calls none of these interaction callbacks.
    public interface ABUBannerAdInteractionCallback
    {
    }

    public interface ABUFullScreenVideoAdCallback
    {
        void OnError(int code, string message);
        void OnFullScreenVideoAdLoad(object ad);
        void OnFullScreenVideoAdCached();
    }

    public interface ABUFullScreenVideoAdInteractionCallback
    {
        void OnAdShow();
        void OnVideoComplete();
        void OnAdClose();
        void OnAdShowFailed(int errcode, string errorMsg);
    }

    public interface ABUInterstitialAdCallback
    {
        void OnError(int code, string message);
        void OnInterstitialAdLoad(object ad);
    }

    public interface ABUInterstitialAdInteractionCallback
    {
    }

    public interface ABURewardVideoAdCallback
    {
        void OnError(int code, string message);
        void OnRewardVideoAdLoad(object ad);
        void OnRewardVideoAdCached();
    }

    public interface ABURewardAdInteractionCallback
    {
        void OnAdShow();
        void OnVideoComplete();
        void OnRewardVerify(bool rewardVerify);
        void OnAdClose();
        void OnAdShowFailed(int errcode, string errorMsg);
    }

    public interface ABUSplashAdListener
    {
        void OnError(int code, string message);
        void OnSplashAdLoad(ABUSplashAd ad);
    }

    public interface ABUSplashAdInteractionListener
    {
    }

    // The banner stays loaded (Current) until removeBannerAd.
    public class ABUBannerAd
    {
        public ABUAdUnit AdUnit { get; }
        public ABUBannerAdInteractionCallback InteractionCallback { get; }
        public static ABUBannerAd Current { get; private set; }

        private ABUBannerAd(ABUAdUnit unit, ABUBannerAdInteractionCallback interactionCallback)
        {
            AdUnit = unit;
            InteractionCallback = interactionCallback;
        }

        public static void LoadBannerAd(ABUAdUnit unit, ABUBannerAdCallback callback, ABUBannerAdInteractionCallback interactionCallback)
        {
            // OnBannerAdLoad runs inside this call, before it returns, and OnError is never
            // called, whereas the SDK answers after a network request that can fail, for example
            // with no fill.
            Current = new ABUBannerAd(unit, interactionCallback);
            callback.OnBannerAdLoad(Current);
        }

        public static void removeBannerAd()
        {
            Current = null;
        }

        /// <summary>
        /// These values are fixed here, while the SDK reports the network and placement that
        /// actually filled the loaded ad and its price, which vary from ad to ad.
        /// </summary>
        public static ABUAdnType GetAdNetworkPlaformId() => ABUAdnType.ABUAdnPangle;
        public static string GetAdNetworkRitId() => "stand-in banner rit";
        public static string GetPreEcpm() => "stand-in ecpm 0";
    }

    public class ABUFullScreenVideoAd
    {
        public ABUAdUnit AdUnit { get; }
        // The video loaded and not yet shown, if any.
        private static ABUFullScreenVideoAd loaded;

        private ABUFullScreenVideoAd(ABUAdUnit unit)
        {
            AdUnit = unit;
        }

        public static void LoadFullScreenVideoAd(ABUAdUnit unit, ABUFullScreenVideoAdCallback callback)
        {
            // Both load callbacks run before this call returns and OnError is never called,
            // whereas in the SDK they arrive later and the load may fail.
            loaded = new ABUFullScreenVideoAd(unit);
            callback.OnFullScreenVideoAdLoad(loaded);
            callback.OnFullScreenVideoAdCached();
        }

        // Plays the loaded video to the end; with none loaded the show fails.
        public static void ShowFullScreenVideoAd(ABUFullScreenVideoAdInteractionCallback callback)
        {
            if (loaded == null)
            {
                callback.OnAdShowFailed(-1, "no full screen video loaded");
                return;
            }
            loaded = null;
            // All three callbacks run in order before this call returns, whereas the SDK sends
            // them over time as the user watches, and the user may close the ad early.
            callback.OnAdShow();
            callback.OnVideoComplete();
            callback.OnAdClose();
        }

        public static ABUAdnType GetAdNetworkPlaformId() => ABUAdnType.ABUAdnPangle;
        public static string GetAdNetworkRitId() => "stand-in full screen video rit";
        public static string GetPreEcpm() => "stand-in ecpm 0";
    }

    public class ABUInterstitialAd
    {
        public ABUAdUnit AdUnit { get; }

        private ABUInterstitialAd(ABUAdUnit unit)
        {
            AdUnit = unit;
        }

        public static void LoadInterstitialAd(ABUAdUnit unit, ABUInterstitialAdCallback callback)
        {
            callback.OnInterstitialAdLoad(new ABUInterstitialAd(unit));
        }

        public static ABUAdnType GetAdNetworkPlaformId() => ABUAdnType.ABUAdnPangle;
        public static string GetAdNetworkRitId() => "stand-in interstitial rit";
        public static string GetPreEcpm() => "stand-in ecpm 0";
    }

    public class ABURewardVideoAd
    {
        public ABUAdUnit AdUnit { get; }
        // The video loaded and not yet shown, if any.
        private static ABURewardVideoAd loaded;

        private ABURewardVideoAd(ABUAdUnit unit)
        {
            AdUnit = unit;
        }

        public static void LoadRewardVideoAd(ABUAdUnit unit, ABURewardVideoAdCallback callback)
        {
            loaded = new ABURewardVideoAd(unit);
            callback.OnRewardVideoAdLoad(loaded);
            callback.OnRewardVideoAdCached();
        }

        // Plays the loaded video to the end, so the reward is verified; with none loaded the show fails.
        public static void ShowRewardVideoAd(ABURewardAdInteractionCallback callback)
        {
            if (loaded == null)
            {
                callback.OnAdShowFailed(-1, "no reward video loaded");
                return;
            }
            loaded = null;
            // Every callback runs before this call returns, whereas the SDK reports the reward
            // only after playback and may report it as not verified.
            callback.OnAdShow();
            callback.OnVideoComplete();
            callback.OnRewardVerify(true);
            callback.OnAdClose();
        }

        public static ABUAdnType GetAdNetworkPlaformId() => ABUAdnType.ABUAdnPangle;
        public static string GetAdNetworkRitId() => "stand-in reward video rit";
        public static string GetPreEcpm() => "stand-in ecpm 0";
    }

    public class ABUSplashAd
    {
        public ABUAdUnit AdUnit { get; }

        private ABUSplashAd(ABUAdUnit unit)
        {
            AdUnit = unit;
        }

        // Loads at once, so the timeout (seconds) never runs out.
        public static void LoadSplashAd(ABUAdUnit unit, ABUSplashAdListener listener, int timeout)
        {
            listener.OnSplashAdLoad(new ABUSplashAd(unit));
        }

        public static ABUAdnType GetAdNetworkPlaformId() => ABUAdnType.ABUAdnPangle;
        public static string GetAdNetworkRitId() => "stand-in splash rit";
        public static string GetPreEcpm() => "stand-in ecpm 0";
    }
}
