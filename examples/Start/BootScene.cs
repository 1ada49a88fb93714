/*
 * Builds the boot scene in code: a camera, the long-lived managers, a GameManager and the splash
 * UI. Build runs Services before the splash exists, and it hooks scene loads so the home scene
 * gets a camera too. Add creates a component on an inactive object, so the values set on it are in
 * place before it wakes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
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
        // The handler stays subscribed for the whole run, so each load of "Home" adds a new
        // camera; no other scene gets one from here.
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
        // The children exist before SplashWindowUi is added to the active object, so its Awake,
        // which runs inside AddComponent, can already find them.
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
        Add<GromoreAdManager>(ads =>
        {
            GromoreAdConfigSO adConfig = ScriptableObject.CreateInstance<GromoreAdConfigSO>();
            adConfig.ExpressBannerAdId = "banner";
            adConfig.ExpressFullscreenId = "fullscreen";
            adConfig.ExpressInterstitalAdId = "interstitial";
            adConfig.ExpressRewardAdId = "reward";
            adConfig.SplashAdId = "splash";
            ads.androidAdConfig = adConfig;
        });
        Add<ThemeManager>(themes =>
        {
            // Ids and colors are matched by index: in "Dark", Background is black and Text is
            // white.
            themes.ids = new List<string> { ThemeColorId.Background.ToString(), ThemeColorId.Text.ToString() };
            themes.themes = new List<Theme>
            {
                new Theme { name = "Light", colors = new List<Color> { Color.white, Color.black } },
                new Theme { name = "Middle", colors = new List<Color> { Color.gray, Color.white } },
                new Theme { name = "Dark", colors = new List<Color> { Color.black, Color.white } }
            };
        });
        // Thirty default entries; only their count is set here.
        Add<GameTipsWindowManager>(tips => tips.tipsDatas = Enumerable.Range(1, 30).Select(i => new TipsData()).ToList());
        // Runs last, after the managers above are in the scene.
        ModuleManager.Instance.Init();
    }

    /// <summary>A scene object whose inspector values are set before it wakes.</summary>
    static void Add<T>(Action<T> inspector) where T : Component
    {
        GameObject go = new GameObject(typeof(T).Name);
        go.SetActive(false);
        inspector(go.AddComponent<T>());
        go.SetActive(true);
    }

    /// <summary>The boot and home scenes' camera.</summary>
    static void Camera()
    {
        GameObject camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        // At z -10, looking along +z, the camera sees objects placed at z 0.
        camera.AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
    }
}
