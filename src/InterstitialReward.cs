/// <summary>
/// Daily ad-view counters, with today holding the local date as yyyy-MM-dd, taken when the object
/// is created.
/// </summary>
public class InterstitialReward
{
    public int wathchRewardVideo;//每日看激励视频次数

    public int wathcInterstitial;//每日观看插屏视频次数

    public string today = System.DateTime.Now.ToString("yyyy-MM-dd");
}
