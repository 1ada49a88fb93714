/*
 * Keeps the per-mode level tables and level progress for the level-select flow. On Awake, Read
 * restores the saved dictionary of finished levels, loads one id-to-level JSON config per game
 * mode, and then writes the finished set straight back. The lookup, count and progress methods all
 * switch on StaticConstVariable.gameType, so the mode must be set before they are called. Spring
 * mode uses a fixed naming pattern and a fixed count instead of a config. Progress lives in
 * StaticConstVariable.gameData as a scene level and an unlock level per mode: SetCurrentLevel,
 * NextLevel and UnLockNextLevel move those numbers, and GetLevelItem packs them into a LevelItem
 * for display.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Singleton component, so one instance holds the tables for all modes. The mode is never stored
/// here; each call reads the global gameType at the moment it runs.
/// </summary>
public class SelectLevelMgr : MonoSingleton<SelectLevelMgr>
{
    /// <summary>
    /// Finished flags keyed by whatever string callers pass to SaveFinishLevel. This is the only
    /// state persisted by this class; a missing key reads as not finished.
    /// </summary>
    Dictionary<string, bool> levelToFinish = new Dictionary<string, bool>();
    /// <summary>
    /// Config tables from level id to level name, one per non-Spring mode. The ids are the decimal
    /// text of a level number, because GetLevelItem looks them up with the scene level's ToString.
    /// Each table is replaced wholesale on every Read.
    /// </summary>
    Dictionary<string, string> normalIdToLevel = new Dictionary<string, string>();
    Dictionary<string, string> safeBoxIdToLevel = new Dictionary<string, string>();
    Dictionary<string, string> drawLineIdToLevel = new Dictionary<string, string>();
    Dictionary<string, string> huaRoadIdToLevel = new Dictionary<string, string>();
    Dictionary<string, string> fishPuzzleIdToLevel = new Dictionary<string, string>();
    Dictionary<string, string> brainMasterIdToLevel = new Dictionary<string, string>();
    Dictionary<string, string> gridColorIdToLevel = new Dictionary<string, string>();
    Dictionary<string, string> pourWaterIdToLevel = new Dictionary<string, string>();

    /// <summary>
    /// Level last chosen through SetCurrentLevel or NextLevel. It starts at -1, so GetLevelItem
    /// reports isLastLevel as false until one of those has run.
    /// </summary>
    int currentLevelIndex = -1;

    /// <summary>
    /// Storage name passed to iOManager for both reading and saving the finished flags.
    /// </summary>
    private const string selectLevel = "selectLevel";
    /// <summary>
    /// Config names handed to resManager.LoadConfig, one per mode table loaded in Read.
    /// </summary>
    const string NormalLevel = "NormalLevel";
    const string SafeBox = "SafeBox";
    const string DrawLine = "DrawLine";
    const string HuaRoad = "HuaRoad";
    const string FishPuzzle = "FishPuzzle";
    const string BrainMaster = "BrainMaster";
    const string GridColor = "GridColor";
    const string PourWater = "PourWater";


    /// <summary>
    /// Loading happens in Awake, so the tables are filled before other components' Start methods
    /// run.
    /// </summary>
    void Awake()
    {
        Read();
    }

    /// <summary>
    /// Public so the tables and finished flags can be reloaded later; each call discards the
    /// current in-memory finished flags in favour of the stored ones.
    /// </summary>
    public void Read()
    {
        levelToFinish = MonoSingleton<ModuleManager>.Instance.iOManager.ReadToObjectFromFile<Dictionary<string, bool>>(selectLevel);
        // A missing or unreadable save comes back as null; an empty dictionary stands in so later
        // lookups and writes work on a first run.
        if (levelToFinish == null)
        {
            levelToFinish = new Dictionary<string, bool>();
        }

        // Each mode follows the same two steps: fetch the raw config text, then deserialize it
        // into a string-to-string dictionary that replaces the previous table.
        string normalText = MonoSingleton<ModuleManager>.Instance.resManager.LoadConfig(NormalLevel);
        normalIdToLevel = MonoSingleton<ModuleManager>.Instance.jsonManager.JsonToObject<Dictionary<string, string>>(normalText);
        string safeBoxText = MonoSingleton<ModuleManager>.Instance.resManager.LoadConfig(SafeBox);
        safeBoxIdToLevel = MonoSingleton<ModuleManager>.Instance.jsonManager.JsonToObject<Dictionary<string, string>>(safeBoxText);
        string drawLineText = MonoSingleton<ModuleManager>.Instance.resManager.LoadConfig(DrawLine);
        drawLineIdToLevel = MonoSingleton<ModuleManager>.Instance.jsonManager.JsonToObject<Dictionary<string, string>>(drawLineText);
        string huaRoadText = MonoSingleton<ModuleManager>.Instance.resManager.LoadConfig(HuaRoad);
        huaRoadIdToLevel = MonoSingleton<ModuleManager>.Instance.jsonManager.JsonToObject<Dictionary<string, string>>(huaRoadText);
        string fishPuzzleText = MonoSingleton<ModuleManager>.Instance.resManager.LoadConfig(FishPuzzle);
        fishPuzzleIdToLevel = MonoSingleton<ModuleManager>.Instance.jsonManager.JsonToObject<Dictionary<string, string>>(fishPuzzleText);
        string brainMatserText = MonoSingleton<ModuleManager>.Instance.resManager.LoadConfig(BrainMaster);
        brainMasterIdToLevel = MonoSingleton<ModuleManager>.Instance.jsonManager.JsonToObject<Dictionary<string, string>>(brainMatserText);

        string gridColorText = MonoSingleton<ModuleManager>.Instance.resManager.LoadConfig(GridColor);
        gridColorIdToLevel = MonoSingleton<ModuleManager>.Instance.jsonManager.JsonToObject<Dictionary<string, string>>(gridColorText);

        string pourWaterText = MonoSingleton<ModuleManager>.Instance.resManager.LoadConfig(PourWater);
        pourWaterIdToLevel = MonoSingleton<ModuleManager>.Instance.jsonManager.JsonToObject<Dictionary<string, string>>(pourWaterText);

        // Saves the finished flags right after loading; on a first run this creates the stored
        // file from the empty dictionary.
        Write();
    }

    /// <summary>
    /// Maps a level id to its display name for the current mode. Spring builds the name directly,
    /// so index "7" gives "Level7". Every other mode looks the id up in its config table; an id not
    /// in the table, or a mode with no case here, falls through to the empty string.
    /// </summary>
    public string GetLevelName(string index)
    {
        switch (StaticConstVariable.gameType)
        {
            case GameType.Spring:
                return "Level" + index;
            case GameType.Normal:
                // ContainsKey is checked first so an unknown id leads to the empty-string fallback
                // rather than a KeyNotFoundException.
                if (normalIdToLevel.ContainsKey(index))
                {
                    return normalIdToLevel[index];
                }
                break;
            case GameType.SafeBox:
                if (safeBoxIdToLevel.ContainsKey(index))
                {
                    return safeBoxIdToLevel[index];
                }
                break;
            case GameType.DrawLine:
                if (drawLineIdToLevel.ContainsKey(index))
                {
                    return drawLineIdToLevel[index];
                }
                break;
            case GameType.HuaRoad:
                if (huaRoadIdToLevel.ContainsKey(index))
                {
                    return huaRoadIdToLevel[index];
                }
                break;
            case GameType.FishPuzzle:
                if (fishPuzzleIdToLevel.ContainsKey(index))
                {
                    return fishPuzzleIdToLevel[index];
                }
                break;
            case GameType.BrainMaster:
                if (brainMasterIdToLevel.ContainsKey(index))
                {
                    return brainMasterIdToLevel[index];
                }
                break;
            case GameType.GridColor:
                if (gridColorIdToLevel.ContainsKey(index))
                {
                    return gridColorIdToLevel[index];
                }
                break;
            case GameType.PourWater:
                if (pourWaterIdToLevel.ContainsKey(index))
                {
                    return pourWaterIdToLevel[index];
                }
                break;
        }
        // Empty string is the shared fallback for unknown ids and unhandled modes; callers get no
        // other signal of a miss.
        return "";
    }

    /// <summary>
    /// Marks a level as finished and saves at once. Passing the same key again simply sets true
    /// again, so repeated calls cause no duplicates.
    /// </summary>
    public void SaveFinishLevel(string key)
    {
        levelToFinish[key] = true;
        Write();
    }

    /// <summary>
    /// True only when the key exists and its flag is true; an unknown key counts as unfinished.
    /// </summary>
    public bool isFinishByLevelName(string key)
    {
        return levelToFinish.ContainsKey(key) && levelToFinish[key];
    }

    /// <summary>
    /// Serializes only the finished flags; the mode tables come from config and are never written
    /// back.
    /// </summary>
    public void Write()
    {
        MonoSingleton<ModuleManager>.Instance.iOManager.WriteToJsonAndSave<Dictionary<string, bool>>(levelToFinish, selectLevel);
    }
    /// <summary>
    /// 获取当前关卡数量
    /// </summary>
    public int GetLevelCount()
    {
        // The count for config modes equals the number of entries in that mode's table, so adding
        // an entry to a config adds a level.
        switch (StaticConstVariable.gameType)
        {
            case GameType.Spring:
                // Spring has no table, so its count is fixed at 30 and must stay in line with the
                // levels that "Level" + number can name.
                return 30;
            case GameType.Normal:
                return normalIdToLevel.Count;
            case GameType.SafeBox:
                return safeBoxIdToLevel.Count;
            case GameType.DrawLine:
                return drawLineIdToLevel.Count;
            case GameType.HuaRoad:
                return huaRoadIdToLevel.Count;
            case GameType.FishPuzzle:
                return fishPuzzleIdToLevel.Count;
            case GameType.BrainMaster:
                return brainMasterIdToLevel.Count;
            case GameType.GridColor:
                return gridColorIdToLevel.Count;
            case GameType.PourWater:
                return pourWaterIdToLevel.Count;
        
        }
        // Reached only for a mode with no case above.
        return 0;
    }
    /// <summary>
    /// 设置当前关卡
    /// </summary>
    public void SetCurrentLevel(int levelIndex,bool isWathcTv=false)
    {
        // Also kept in currentLevelIndex so GetLevelItem can tell whether the chosen level is the
        // last one.
        currentLevelIndex = levelIndex;
        Print.Log("currentLevelIndex  " + currentLevelIndex);

        switch (StaticConstVariable.gameType)
        {
            case GameType.Spring:
                // When the flag is set, the unlock level is also moved to the chosen index, which
                // unlocks that level even if it lies beyond the current unlock level. Without the
                // flag only the scene level changes.
                if (isWathcTv)
                {
                    StaticConstVariable.gameData.springUnlockLevel = levelIndex;
                }
                StaticConstVariable.gameData.springSceneLevel = levelIndex;
                break;
            case GameType.Normal:
                if (isWathcTv)
                {
                    StaticConstVariable.gameData.normalUnlockLevel = levelIndex;
                }
                StaticConstVariable.gameData.normalSceneLevel = levelIndex;
                break;
            case GameType.SafeBox:
                if (isWathcTv)
                {
                    StaticConstVariable.gameData.safeBoxUnlockLevel = levelIndex;
                }
                StaticConstVariable.gameData.safeBoxSceneLevel = levelIndex;
                break;
            case GameType.DrawLine:
                if (isWathcTv)
                {
                    StaticConstVariable.gameData.drawLineUnlockLevel = levelIndex;
                }
                StaticConstVariable.gameData.drawLineSceneLevel = levelIndex;
                break;
            case GameType.HuaRoad:
                if (isWathcTv)
                {
                    StaticConstVariable.gameData.huaRoadUnlockLevel = levelIndex;
                }
                StaticConstVariable.gameData.huaRoadSceneLevel = levelIndex;
                break;
            case GameType.FishPuzzle:
                if (isWathcTv)
                {
                    StaticConstVariable.gameData.fishPuzzleUnlockLevel = levelIndex;
                }
                StaticConstVariable.gameData.fishPuzzleSceneLevel = levelIndex;
                break;
            case GameType.BrainMaster:
                if (isWathcTv)
                {
                    StaticConstVariable.gameData.brainMasterUnlockLevel = levelIndex;
                }
                // For BrainMaster, GridColor and PourWater the gameData field holding the played
                // level has no "Scene" in its name; it plays the same role as the scene level of
                // the other modes.
                StaticConstVariable.gameData.brainMasterLevel = levelIndex;
                break;
            case GameType.GridColor:
                if (isWathcTv)
                {
                    StaticConstVariable.gameData.gridColorUnlockLevel = levelIndex;
                }
                StaticConstVariable.gameData.gridColorLevel = levelIndex;
                break;
            case GameType.PourWater:
                if (isWathcTv)
                {
                    StaticConstVariable.gameData.pourWaterUnlockLevel = levelIndex;
                }
                StaticConstVariable.gameData.pourWaterLevel = levelIndex;
                Print.Log("StaticConstVariable.gameData.pourWaterLevel  "+ StaticConstVariable.gameData.pourWaterLevel);
                break;
        }
    }


    /// <summary>
    /// Raises the unlock level by one only when the player is on the furthest unlocked level. For
    /// example, unlock 5 and scene 5 gives unlock 6, while unlock 5 and scene 3 leaves unlock at 5.
    /// No upper bound against the level count is applied here, and currentLevelIndex is not
    /// touched.
    /// </summary>
    public void UnLockNextLevel()
    {
        switch (StaticConstVariable.gameType)
        {
            case GameType.Spring:
                // The equality test keeps replays of earlier levels from pushing the unlock level
                // forward.
                if (StaticConstVariable.gameData.springUnlockLevel == StaticConstVariable.gameData.springSceneLevel)
                {
                    StaticConstVariable.gameData.springUnlockLevel = StaticConstVariable.gameData.springSceneLevel+1;
                }
                break;
            case GameType.Normal:
                if (StaticConstVariable.gameData.normalUnlockLevel == StaticConstVariable.gameData.normalSceneLevel)
                {
                    StaticConstVariable.gameData.normalUnlockLevel = StaticConstVariable.gameData.normalSceneLevel+1;
                }
                break;
            case GameType.SafeBox:
                if (StaticConstVariable.gameData.safeBoxUnlockLevel == StaticConstVariable.gameData.safeBoxSceneLevel)
                {
                    StaticConstVariable.gameData.safeBoxUnlockLevel = StaticConstVariable.gameData.safeBoxSceneLevel+1;
                }
                break;
            case GameType.DrawLine:
                if (StaticConstVariable.gameData.drawLineUnlockLevel == StaticConstVariable.gameData.drawLineSceneLevel)
                {
                    StaticConstVariable.gameData.drawLineUnlockLevel = StaticConstVariable.gameData.drawLineSceneLevel+1;
                }
                break;
            case GameType.HuaRoad:
                if (StaticConstVariable.gameData.huaRoadUnlockLevel == StaticConstVariable.gameData.huaRoadSceneLevel)
                {
                    StaticConstVariable.gameData.huaRoadUnlockLevel = StaticConstVariable.gameData.huaRoadSceneLevel+1;
                }
                break;
            case GameType.FishPuzzle:
                if (StaticConstVariable.gameData.fishPuzzleUnlockLevel == StaticConstVariable.gameData.fishPuzzleSceneLevel)
                {
                    StaticConstVariable.gameData.fishPuzzleUnlockLevel = StaticConstVariable.gameData.fishPuzzleSceneLevel+1;
                }
                break;
            case GameType.BrainMaster:
                if (StaticConstVariable.gameData.brainMasterUnlockLevel == StaticConstVariable.gameData.brainMasterLevel)
                {
                    StaticConstVariable.gameData.brainMasterUnlockLevel = StaticConstVariable.gameData.brainMasterLevel+1;
                }
                break;
            case GameType.GridColor:
                if (StaticConstVariable.gameData.gridColorUnlockLevel == StaticConstVariable.gameData.gridColorLevel)
                {
                    StaticConstVariable.gameData.gridColorUnlockLevel = StaticConstVariable.gameData.gridColorLevel+1;
                }
                break;
            case GameType.PourWater:
                if (StaticConstVariable.gameData.pourWaterUnlockLevel == StaticConstVariable.gameData.pourWaterLevel)
                {
                    StaticConstVariable.gameData.pourWaterUnlockLevel = StaticConstVariable.gameData.pourWaterLevel+1;
                }
                break;

        }
    }
    /// <summary>
    /// Moves the current mode to the following level. It increments the scene level, raises the
    /// unlock level to at least that value, and copies the new value into currentLevelIndex. For
    /// example, scene 5 and unlock 5 become 6 and 6; scene 2 and unlock 7 become 3 and 7.
    /// </summary>
    public void NextLevel()
    {
        switch (StaticConstVariable.gameType)
        {
            case GameType.Spring:
                StaticConstVariable.gameData.springSceneLevel++;
                // The unlock level only ever grows here, so stepping forward through old levels
                // never lowers it.
                if (StaticConstVariable.gameData.springUnlockLevel< StaticConstVariable.gameData.springSceneLevel) {
                    StaticConstVariable.gameData.springUnlockLevel = StaticConstVariable.gameData.springSceneLevel;
                }
                // Keeping currentLevelIndex in step means the isLastLevel check in GetLevelItem
                // reflects the level just moved to.
                currentLevelIndex = StaticConstVariable.gameData.springSceneLevel;
                break;
            case GameType.Normal:
                StaticConstVariable.gameData.normalSceneLevel++;
                if (StaticConstVariable.gameData.normalUnlockLevel < StaticConstVariable.gameData.normalSceneLevel)
                {
                    StaticConstVariable.gameData.normalUnlockLevel = StaticConstVariable.gameData.normalSceneLevel;
                }
                currentLevelIndex = StaticConstVariable.gameData.normalSceneLevel;
                break;
            case GameType.SafeBox:
                StaticConstVariable.gameData.safeBoxSceneLevel++;
                if (StaticConstVariable.gameData.safeBoxUnlockLevel < StaticConstVariable.gameData.safeBoxSceneLevel)
                {
                    StaticConstVariable.gameData.safeBoxUnlockLevel = StaticConstVariable.gameData.safeBoxSceneLevel;
                }
                currentLevelIndex = StaticConstVariable.gameData.safeBoxSceneLevel;
                break;
            case GameType.DrawLine:
                StaticConstVariable.gameData.drawLineSceneLevel++;
                if (StaticConstVariable.gameData.drawLineUnlockLevel < StaticConstVariable.gameData.drawLineSceneLevel)
                {
                    StaticConstVariable.gameData.drawLineUnlockLevel = StaticConstVariable.gameData.drawLineSceneLevel;
                }
                currentLevelIndex = StaticConstVariable.gameData.drawLineSceneLevel;
                break;
            case GameType.HuaRoad:
                StaticConstVariable.gameData.huaRoadSceneLevel++;
                if (StaticConstVariable.gameData.huaRoadUnlockLevel < StaticConstVariable.gameData.huaRoadSceneLevel)
                {
                    StaticConstVariable.gameData.huaRoadUnlockLevel = StaticConstVariable.gameData.huaRoadSceneLevel;
                }
                currentLevelIndex = StaticConstVariable.gameData.huaRoadSceneLevel;
                break;
            case GameType.FishPuzzle:
                StaticConstVariable.gameData.fishPuzzleSceneLevel++;
                if (StaticConstVariable.gameData.fishPuzzleUnlockLevel < StaticConstVariable.gameData.fishPuzzleSceneLevel)
                {
                    StaticConstVariable.gameData.fishPuzzleUnlockLevel = StaticConstVariable.gameData.fishPuzzleSceneLevel;
                }
                currentLevelIndex = StaticConstVariable.gameData.fishPuzzleSceneLevel;
                break;
            case GameType.BrainMaster:
                StaticConstVariable.gameData.brainMasterLevel++;
                if (StaticConstVariable.gameData.brainMasterUnlockLevel < StaticConstVariable.gameData.brainMasterLevel)
                {
                    StaticConstVariable.gameData.brainMasterUnlockLevel = StaticConstVariable.gameData.brainMasterLevel;
                }
                currentLevelIndex = StaticConstVariable.gameData.brainMasterLevel;
                break;
            case GameType.GridColor:
                StaticConstVariable.gameData.gridColorLevel++;
                if (StaticConstVariable.gameData.gridColorUnlockLevel < StaticConstVariable.gameData.gridColorLevel)
                {
                    StaticConstVariable.gameData.gridColorUnlockLevel = StaticConstVariable.gameData.gridColorLevel;
                }
                currentLevelIndex = StaticConstVariable.gameData.gridColorLevel;
                break;
            case GameType.PourWater:
                StaticConstVariable.gameData.pourWaterLevel++;
                if (StaticConstVariable.gameData.pourWaterUnlockLevel < StaticConstVariable.gameData.pourWaterLevel)
                {
                    StaticConstVariable.gameData.pourWaterUnlockLevel = StaticConstVariable.gameData.pourWaterLevel;
                }
                currentLevelIndex = StaticConstVariable.gameData.pourWaterLevel;
                break;
        }
    }

    /// <summary>
    /// Builds a fresh snapshot of the current mode's progress. It fills the display tag, the scene
    /// and unlock levels, the count from GetLevelCount and the name from GetLevelName. For a mode
    /// with no case, the LevelItem defaults are returned unchanged.
    /// </summary>
    public LevelItem GetLevelItem()
    {
        LevelItem levelItem = new LevelItem();

        switch (StaticConstVariable.gameType)
        {
            case GameType.Spring:
                levelItem.tag = "过大年";
                levelItem.currentLevel = StaticConstVariable.gameData.springSceneLevel;
                levelItem.unlockLevel = StaticConstVariable.gameData.springUnlockLevel;
                levelItem.levelCount = GetLevelCount();
                // The scene level is converted to text to serve as the config id. For example,
                // scene 12 looks up key "12", or for Spring yields "Level12".
                levelItem.levelName = GetLevelName(StaticConstVariable.gameData.springSceneLevel.ToString());
                // Compares currentLevelIndex rather than the scene level with the count, so the
                // last level is the one whose index equals the count, such as 30 of 30 for Spring.
                // It stays false while currentLevelIndex is still -1.
                levelItem.isLastLevel = currentLevelIndex == GetLevelCount();
                break;
            case GameType.Normal:
                levelItem.tag = "二狗的日常";
                levelItem.currentLevel = StaticConstVariable.gameData.normalSceneLevel;
                levelItem.unlockLevel = StaticConstVariable.gameData.normalUnlockLevel;
                levelItem.levelCount = GetLevelCount();
                levelItem.levelName = GetLevelName(StaticConstVariable.gameData.normalSceneLevel.ToString());
                levelItem.isLastLevel = currentLevelIndex == GetLevelCount();
                break;
            case GameType.SafeBox:
                levelItem.tag = "保险箱";
                levelItem.currentLevel = StaticConstVariable.gameData.safeBoxSceneLevel;
                levelItem.unlockLevel = StaticConstVariable.gameData.safeBoxUnlockLevel;
                levelItem.levelCount = GetLevelCount();
                levelItem.levelName = GetLevelName(StaticConstVariable.gameData.safeBoxSceneLevel.ToString());
                levelItem.isLastLevel = currentLevelIndex == GetLevelCount();
                break;
            case GameType.DrawLine:
                levelItem.tag = "画线";
                levelItem.currentLevel = StaticConstVariable.gameData.drawLineSceneLevel;
                levelItem.unlockLevel = StaticConstVariable.gameData.drawLineUnlockLevel;
                levelItem.levelCount = GetLevelCount();
                levelItem.levelName = GetLevelName(StaticConstVariable.gameData.drawLineSceneLevel.ToString());
                levelItem.isLastLevel = currentLevelIndex == GetLevelCount();
                break;
            case GameType.HuaRoad:
                levelItem.tag = "沙滩遭遇战";
                levelItem.currentLevel = StaticConstVariable.gameData.huaRoadSceneLevel;
                levelItem.unlockLevel = StaticConstVariable.gameData.huaRoadUnlockLevel;
                levelItem.levelCount = GetLevelCount();
                levelItem.levelName = GetLevelName(StaticConstVariable.gameData.huaRoadSceneLevel.ToString());
                levelItem.isLastLevel = currentLevelIndex == GetLevelCount();
                break;
            case GameType.FishPuzzle:
                levelItem.tag = "捕鱼大赛";
                levelItem.currentLevel = StaticConstVariable.gameData.fishPuzzleSceneLevel;
                levelItem.unlockLevel = StaticConstVariable.gameData.fishPuzzleUnlockLevel;
                levelItem.levelCount = GetLevelCount();
                levelItem.levelName = GetLevelName(StaticConstVariable.gameData.fishPuzzleSceneLevel.ToString());
                levelItem.isLastLevel = currentLevelIndex == GetLevelCount();
                break;
            case GameType.BrainMaster:
                levelItem.tag = "脑洞大师";
                levelItem.currentLevel = StaticConstVariable.gameData.brainMasterLevel;
                levelItem.unlockLevel = StaticConstVariable.gameData.brainMasterUnlockLevel;
                levelItem.levelCount = GetLevelCount();
                levelItem.levelName = GetLevelName(StaticConstVariable.gameData.brainMasterLevel.ToString());
                levelItem.isLastLevel = currentLevelIndex == GetLevelCount();
                break;
            case GameType.GridColor:
                levelItem.tag = "格子解密";
                levelItem.currentLevel = StaticConstVariable.gameData.gridColorLevel;
                levelItem.unlockLevel = StaticConstVariable.gameData.gridColorUnlockLevel;
                levelItem.levelCount = GetLevelCount();
                levelItem.levelName = GetLevelName(StaticConstVariable.gameData.gridColorLevel.ToString());
                levelItem.isLastLevel = currentLevelIndex == GetLevelCount();
                break;
            case GameType.PourWater:
                levelItem.tag = "倒水挑战";
                levelItem.currentLevel = StaticConstVariable.gameData.pourWaterLevel;
                levelItem.unlockLevel = StaticConstVariable.gameData.pourWaterUnlockLevel;
                levelItem.levelCount = GetLevelCount();
                levelItem.levelName = GetLevelName(StaticConstVariable.gameData.pourWaterLevel.ToString());
                levelItem.isLastLevel = currentLevelIndex == GetLevelCount();
                break;
        }
        return levelItem;
    }
}

/// <summary>
/// Plain data holder returned by GetLevelItem. Its field defaults are what a caller sees for a mode
/// the switch does not handle.
/// </summary>
public class LevelItem
{
    public bool isLastLevel = false;
    public int currentLevel = 1;
    public int unlockLevel = 1;
    public string tag = "";
    public int levelCount = 1;
    public string levelName = "";
}
