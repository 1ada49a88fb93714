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
        _ajc.Call("Shake");
    }
    void Awake()
    {
        _ajc = new AndroidJavaObject("com.unity3d.player.Unity2Android");
    }

    /// <summary>
    /// The Android side's answer to the request in Start, sent to this object by name.
    /// </summary>
    public void GetChannelId(string channelId)
    {
        ChannelId = channelId;
    }

    void Start()
    {
        _ajc.Call("GetChannelId", gameObject.name);
    }
}
