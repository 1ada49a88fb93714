/*
 * Loads the player's real-name record from the RealName file into StaticConstVariable.realName on
 * Awake, substituting a default record when none is read. It writes the record back whenever
 * asked.
 */
using UnityEngine;
using UnityEngine.Networking;

public class RealNameCertifcationMgr : MonoSingleton<RealNameCertifcationMgr>
{
    const string RealNameFile = "RealName";
    private void Awake()
    {
        Read();
    }
    /// <summary>
    /// 读取数据
    /// </summary>
    public void Read()
    {
        RealName realName = ModuleManager.Instance.iOManager.ReadToObjectFromFile<RealName>(RealNameFile);
        realName = realName == null ? new RealName() : realName;
        StaticConstVariable.realName = realName;
        // Saving straight after reading means the file exists from the first run on.
        Write();
    }
    public void Write(bool isUpdate = true)
    {
        ModuleManager.Instance.iOManager.WriteToJsonAndSave(StaticConstVariable.realName, RealNameFile);
    }
}
/// <summary>
/// Serialized as JSON. isChild starts true, so a player without verification counts as a minor, and
/// longinTime holds seconds.
/// </summary>
public class RealName
{
    public bool isRealNameCertification = false;
    public string realName;
    public string idCard;
    /// <summary>
    /// 是否为未成年
    /// </summary>
    public bool isChild = true;
    /// <summary>
    /// 累计在线时长
    /// </summary>
    public int longinTime;
}
