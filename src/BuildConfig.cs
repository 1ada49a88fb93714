/// <summary>
/// Values fixed for this build.
/// </summary>
public static class BuildConfig
{
    /// <summary>
    /// The distribution channel this build is for, used when the platform did not report one.
    /// </summary>
    private const string channelId = "official";

    public static string GetChannelId()
    {
        return channelId;
    }
}
