/*
 * Loads the settings file on Awake into StaticConstVariable.settings, using a default Settings
 * when the read returns null, then saves it back. Later changes to the shared object are stored by
 * calling Write.
 */
using UnityEngine;

public class SettingsManager : MonoSingleton<SettingsManager>
{
    const string settingsFile = "settings";


    private void Awake()
    {
        Read();
    }
    /// <summary>
    /// 读取数据
    /// </summary>
    public void Read()
    {
        var settings = MonoSingleton<ModuleManager>.Instance.iOManager.ReadToObjectFromFile<Settings>(settingsFile);
        if (settings == null)
        {
            settings = new Settings();
        }
        StaticConstVariable.settings = settings;

        Write();

    }
    /// <summary>
    /// 修改数据
    /// </summary>
    public void Write()
    {
        //保存文件
        MonoSingleton<ModuleManager>.Instance.iOManager.WriteToJsonAndSave(StaticConstVariable.settings, settingsFile);
    }
}
