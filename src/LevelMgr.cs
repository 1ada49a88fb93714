/*
 * On Awake, registers itself as StaticConstVariable.baseLevelMgr, which other scripts read for
 * GameState and use to report results, and opens the game window. GameResultAction accepts only
 * the first result, maps each victory or defeat value to a fixed list index, sets GameOver and
 * opens the matching result window. Victories first unlock and save the next level. OnDestroy
 * closes the level's windows.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelMgr : SingletonMono<LevelMgr>, IBaseLevelMgr
{
    /// <summary>
    /// GameResultAction reads Victory0 to Victory2 as entries 0 to 2, so this list needs at least
    /// three entries.
    /// </summary>
    public List<GameResultMessageBody> victorys;
    /// <summary>
    /// GameDefeat0 to GameDefeat8 read entries 0 to 8, so this list needs at least nine entries.
    /// </summary>
    public List<GameResultMessageBody> defeats;

    [SerializeField]
    private GameState gameState;

    [SerializeField]
    private string levelName;
    [SerializeField]
    private string target = "";

    [SerializeField]
    private TipsData tipsData;

    /// <summary>
    /// This must be Playing when the level starts; any other value makes GameResultAction ignore
    /// every call.
    /// </summary>
    public GameResult gameResult;

    public GameState GameState
    {
        get
        {
            return gameState;
        }
        set
        {
            gameState = value;        
        }
    }

    public string LevelName
    {
        get
        {
            return levelName;
        }
        set
        {
            levelName = value;
        }
    }

    public string Target
    {
        get
        {
            return target;
        }
        set
        {
            target = value;
        }
    }

    public TipsData TipsData
    {
        get
        {
            return tipsData;
        }
        set
        {
            tipsData = value;
        }
    }

    public override void Awake()
    {
        base.Awake();
        StaticConstVariable.baseLevelMgr = this;
        ModuleManager.Instance.windowManager.OpenWindow(WindowType.GameWindow);
    }

    public void GameResultAction(GameResult gameResult)
    {
        // One-shot guard: once a result is stored, later reports are dropped, such as a defeat
        // arriving after Victory0.
        if (this.gameResult != GameResult.Playing) return;
        this.gameResult = gameResult;
        switch (gameResult)
        {
            case GameResult.Victory0:
                UnLockNextLevel();
                GameVictoryParse(victorys[0]);
             break;

            case GameResult.Victory1:
                UnLockNextLevel();
                GameVictoryParse(victorys[1]);
                break;

            case GameResult.Victory2:
                UnLockNextLevel();
                GameVictoryParse(victorys[2]);
                break;

            case GameResult.GameDefeat0:
                GameDefeatParse(defeats[0]);
                break;

            case GameResult.GameDefeat1:
                GameDefeatParse(defeats[1]);
                break;

            case GameResult.GmaeDefeat2:
                GameDefeatParse(defeats[2]);
                break;

            case GameResult.GameDefeat3:
                GameDefeatParse(defeats[3]);
                break;

            case GameResult.GameDefeat4:
                GameDefeatParse(defeats[4]);
                break;

            case GameResult.GameDefeat5:
                GameDefeatParse(defeats[5]);
                break;

            case GameResult.GameDefeat6:
                GameDefeatParse(defeats[6]);
                break;

            case GameResult.GameDefeat7:
                GameDefeatParse(defeats[7]);
                break;
            case GameResult.GameDefeat8:
                GameDefeatParse(defeats[8]);
                break;
        }
    }

    #region 游戏成功或者失败结果解析
    /// <summary>
    /// The level item is read after unlocking, and the finished check runs before SaveFinishLevel,
    /// so Level_Success is uploaded only for a level not yet saved as finished. Example: tag "A"
    /// with currentLevel 3 sends Level "A-L3" and Mode "A".
    /// </summary>
    private void UnLockNextLevel()
    {
        ModuleManager.Instance.selectLevelMgr.UnLockNextLevel();

        LevelItem levelItem = ModuleManager.Instance.selectLevelMgr.GetLevelItem();

        string levelName = levelItem.levelName;

        if (!ModuleManager.Instance.selectLevelMgr.isFinishByLevelName(levelName))
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();
            dict.Add("Level", levelItem.tag + "-L" + levelItem.currentLevel);
            dict.Add("Mode", levelItem.tag);
            ModuleManager.Instance.uploadEventManager.UploadEvent("Level_Success", dict);
        }

        ModuleManager.Instance.selectLevelMgr.SaveFinishLevel(levelName);
        ModuleManager.Instance.gameDataMgr.Write(true);
    }

    /// <summary>
    /// Setting GameOver here is what makes TwoDButton and UIBaseEquipt stop taking input. The
    /// window is cast to DefeatWindow and filled with the body's sprite and message.
    /// </summary>
    private void GameDefeatParse(GameResultMessageBody gameResultMessageBody)
    {
        GameState = GameState.GameOver;
        DefeatWindow defeatWindow = ModuleManager.Instance.windowManager.OpenWindow(WindowType.DefeatWindow) as DefeatWindow;
        defeatWindow.Init(gameResultMessageBody.Sprite, gameResultMessageBody.message);
    }

    private void GameVictoryParse(GameResultMessageBody gameResultMessageBody)
    {
        GameState = GameState.GameOver;
        VictoryWindow victoryWindow = ModuleManager.Instance.windowManager.OpenWindow(WindowType.VictoryWindow) as VictoryWindow;
        victoryWindow.Init(gameResultMessageBody.Sprite, gameResultMessageBody.message);
    }
    #endregion

    /// <summary>
    /// Calls the time manager's RemoveEvent and closes each window this level may have opened,
    /// including the result windows.
    /// </summary>
    private void OnDestroy()
    {
        ModuleManager.Instance.timeManager.RemoveEvent();
        ModuleManager.Instance.windowManager.CloseWindow(WindowType.EquitmentWindow);
        ModuleManager.Instance.windowManager.CloseWindow(WindowType.GameWindow);
        ModuleManager.Instance.windowManager.CloseWindow(WindowType.GameTipsWindow);
        ModuleManager.Instance.windowManager.CloseWindow(WindowType.PauseWindow);
        ModuleManager.Instance.windowManager.CloseWindow(WindowType.DefeatWindow);
        ModuleManager.Instance.windowManager.CloseWindow(WindowType.VictoryWindow);
    }
}
