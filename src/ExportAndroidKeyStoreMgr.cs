#if UNITY_EDITOR && UNITY_ANDROID
using UnityEditor;
using UnityEngine;
using UnityEngine.UI;

public class ExportAndroidKeyStoreMgr
{
    public static void ExportKeyStore()
    {
    }
}
#endif
