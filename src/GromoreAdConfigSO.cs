using UnityEngine;

/// <summary>
/// The GroMore ad unit ids of one platform.
/// </summary>
public class GromoreAdConfigSO : ScriptableObject
{
    public string ExpressBannerAdId;
    public string ExpressFullscreenId;
    public string ExpressInterstitalAdId;
    public string ExpressRewardAdId;
    public string SplashAdId;
}
