using UnityEngine;

/// <summary>
/// Saved player progress. Defaults apply when no save exists.
/// </summary>
public class GameData
{
    public int currentLevelProgress;
    public int openGameTimes;
    /// <summary>
    /// int Random.Range excludes the maximum, giving a suffix from 100000 to 999998.
    /// </summary>
    public string name = "玩家#" + Random.Range(100000, 999999);  //玩家名称，若获取不到，是一个随机的名称，可以从输入框修改一次名字

    public int coin = 100;

    public int playerLevel = 1;  //当前玩家等级

    public int tipsCount = 3;  //提示的真实次数

    public int power = 30 ;//当前体力

    public int  springSceneLevel= 1; //当前关卡等级

    /// <summary>
    /// Each mode pairs a current level with the highest unlocked level.
    /// </summary>
    public int springUnlockLevel = 1;   //当前解锁第几关，解锁之后，才可以去进行下一关了 主要是为了首次体验游戏的玩家



    public int normalSceneLevel = 1; //当前关卡等级

    public int normalUnlockLevel = 1;   //当前解锁第几关，解锁之后，才可以去进行下一关了 主要是为了首次体验游戏的玩家


    public int safeBoxSceneLevel = 1; //当前关卡等级

    public int safeBoxUnlockLevel = 1;   //当前解锁第几关，解锁之后，才可以去进行下一关了 主要是为了首次体验游戏的玩家


    public int  drawLineSceneLevel = 1; //当前关卡等级

    public int drawLineUnlockLevel = 1;   //当前解锁第几关，解锁之后，才可以去进行下一关了 主要是为了首次体验游戏的玩家



    public int  huaRoadSceneLevel = 1; //当前关卡等级

    public int huaRoadUnlockLevel = 1;   //当前解锁第几关，解锁之后，才可以去进行下一关了 主要是为了首次体验游戏的玩家 




    public int  fishPuzzleSceneLevel = 1; //当前关卡等级

    public int fishPuzzleUnlockLevel = 1;   //当前解锁第几关，解锁之后，才可以去进行下一关了 主要是为了首次体验游戏的玩家


    public int  brainMasterLevel = 1; //当前关卡等级

    public int brainMasterUnlockLevel = 1;   //当前解锁第几关，解锁之后，才可以去进行下一关了 主要是为了首次体验游戏的玩家

    public int gridColorLevel = 1; //当前关卡等级

    public int gridColorUnlockLevel = 1;   //当前解锁第几关，解锁之后，才可以去进行下一关了 主要是为了首次体验游戏的玩家



    public int pourWaterLevel = 1; //当前关卡等级

    public int pourWaterUnlockLevel = 1;   //当前解锁第几关，解锁之后，才可以去进行下一关了 主要是为了首次体验游戏的玩家
}
