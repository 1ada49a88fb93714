/*
 * Applies experience to the shared game data. Progress builds toward the amount the current level
 * needs; reaching that amount raises the level by one, carries the remainder over and caps the
 * level at 120.
 */
using UnityEngine;

public class PlayerLevelManager : MonoSingleton<PlayerLevelManager>
{
    private void Awake()
    {
        
    }


    /// <summary>
    /// 增加一定的经验值
    /// </summary>
    /// <param name="exp"></param>
    public bool AddLevel(int exp)
    {
        var needExp= int.Parse(GetCurrentPlayerLevel().NeedExperience);
        // Example: with 80 progress, 30 gained and 100 needed, 110 ≥ 100, so progress becomes 10
        // and the level rises by one. A negative amount can pull progress down only as far as 0.
        if(StaticConstVariable.gameData.currentLevelProgress+exp>= needExp)
        {
            StaticConstVariable.gameData.currentLevelProgress =StaticConstVariable.gameData.currentLevelProgress + exp- needExp;
            StaticConstVariable.gameData.playerLevel++;
            if(StaticConstVariable.gameData.playerLevel>=120)
            {
                StaticConstVariable.gameData.playerLevel = 120;
            }
            return true;
        }
        else
        {
            StaticConstVariable.gameData.currentLevelProgress += exp;
            if(StaticConstVariable.gameData.currentLevelProgress<=0)
            {
                StaticConstVariable.gameData.currentLevelProgress = 0;
            }
            return false;
        }
    }


    public PlayerLevel GetCurrentPlayerLevel()
    {
        return null;
    }



}
