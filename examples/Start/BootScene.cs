using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part for the boot scene, which is not written here: creates the objects that scene holds.
/// </summary>
public static class BootScene
{
    public static void Build()
    {
        GameObject camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);

        new GameObject("AudioManger").AddComponent<AudioManger>();
        new GameObject("EffectManager").AddComponent<EffectManager>();
        new GameObject("GromoreAdManager").AddComponent<GromoreAdManager>();
        new GameObject("GameManager").AddComponent<GameManager>();

        GameObject splash = new GameObject("SplashWindowUi", typeof(RectTransform));
        new GameObject("ProgressFront", typeof(RectTransform), typeof(Image)).transform.SetParent(splash.transform, false);
        new GameObject("OldsTipsBtn", typeof(RectTransform), typeof(Button)).transform.SetParent(splash.transform, false);
        splash.AddComponent<SplashWindowUi>();
    }
}
