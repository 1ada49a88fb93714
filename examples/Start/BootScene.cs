using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part for the boot scene, which is not written here: creates the objects that scene holds.
/// </summary>
public static class BootScene
{
    public static void Build()
    {
        Camera();
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (scene.name == "Home")
            {
                Camera();
            }
        };
        Services();
        new GameObject("GameManager").AddComponent<GameManager>();

        GameObject splash = new GameObject("SplashWindowUi", typeof(RectTransform));
        new GameObject("ProgressFront", typeof(RectTransform), typeof(Image)).transform.SetParent(splash.transform, false);
        new GameObject("OldsTipsBtn", typeof(RectTransform), typeof(Button)).transform.SetParent(splash.transform, false);
        splash.AddComponent<SplashWindowUi>();
    }

    /// <summary>
    /// The managers that the boot scene holds and keeps across scene loads.
    /// </summary>
    public static void Services()
    {
        new GameObject("AudioManger").AddComponent<AudioManger>();
        new GameObject("EffectManager").AddComponent<EffectManager>();
        // Its Awake copies the ad unit config, so the inspector value is set before it wakes.
        GameObject ads = new GameObject("GromoreAdManager");
        ads.SetActive(false);
        GromoreAdConfigSO adConfig = ScriptableObject.CreateInstance<GromoreAdConfigSO>();
        adConfig.ExpressBannerAdId = "banner";
        adConfig.ExpressFullscreenId = "fullscreen";
        adConfig.ExpressInterstitalAdId = "interstitial";
        adConfig.ExpressRewardAdId = "reward";
        adConfig.SplashAdId = "splash";
        ads.AddComponent<GromoreAdManager>().androidAdConfig = adConfig;
        ads.SetActive(true);
        ModuleManager.Instance.Init();
    }

    /// <summary>The boot and home scenes' camera.</summary>
    static void Camera()
    {
        GameObject camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
    }
}
