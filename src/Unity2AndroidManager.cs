using UnityEngine;

public class Unity2AndroidManager : MonoSingleton<Unity2AndroidManager>
{
    private static string channelId;
    public static string ChannelId
    {
        get 
        {
            // A null or empty stored id falls back to BuildConfig on every read. The fallback is
            // never saved into channelId.
            if(string.IsNullOrEmpty(channelId))
            {
                return  BuildConfig.GetChannelId();
            }
            return channelId;
        }
        set { channelId = value; }
    }
    AndroidJavaObject _ajc;
    public void Shake()
    {
    }
    void Awake()
    {
    }

    public void GetChannelId(string channelId)
    {
    }

    void Start()
    {
    }
}
