using UnityEngine;

/// <summary>
/// Debug log that only writes when isDebug is set. isDebug is on in Debug builds and off in
/// release builds; UploadEventManager also hands it to the analytics SDK's own log switch.
/// </summary>
public static class Print
{
#if DEBUG
    public static bool isDebug = true;
#else
    public static bool isDebug = false;
#endif

    public static void Log(object message)
    {
        if (isDebug)
        {
            Debug.Log(message);
        }
    }
}
