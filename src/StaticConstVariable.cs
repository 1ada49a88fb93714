/*
 * Global static slots shared by the windows and managers: game data, settings, the active level
 * manager, game type, real-name data and ad counters. None is initialised here, so each is null,
 * or the enum default, until something assigns it. The file also holds the serializable AI tuning
 * records and a player-level record.
 */
using System;

/// <summary>
/// 静态常量类
/// </summary>
public class StaticConstVariable
{
    /// <summary>
    /// 游戏数据
    /// </summary>
    public static GameData gameData;
    public static Settings settings;
    /// <summary>
    /// Read by the windows for LevelName, Target, TipsData and GameState; GameWindow checks it for
    /// null before using it.
    /// </summary>
    public static IBaseLevelMgr baseLevelMgr;
    public static ILeftRightScreen leftRightScreen;
    public static GameType gameType;
    public static RealName realName;
    /// <summary>
    /// Incremented by the defeat and game windows when a rewarded video fails, then saved with
    /// Write.
    /// </summary>
    public static InterstitialReward interstitialReward;

}
[Serializable]
public class AIBehaviour
{
    public int Level;
    public int Attack;
    public int MoveChangeTime;
}
[Serializable]
public class AIAction
{
    public int Level;
    public float IdleMinTime;
    public float IdleMaxTime;
    public float AttackMinTime;
    public float AttackMaxTime;
    public float AttackToward;
}
public class PlayerLevel
{
    public int Level;
    public string LevelCN;
    public string LevelEn;
    public string NeedExperience;
    public string TotalExeprience;
    public string PlayCount;
}
