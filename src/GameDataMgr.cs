/*
 * Loads the saved game data on Awake into StaticConstVariable.gameData, using defaults when the
 * read returns null, and writes it straight back so the file exists after the first run. Write
 * saves the shared object and, unless told not to, dispatches EventId.gameData so the UI can
 * refresh.
 */
using UnityEngine;

public class GameDataMgr : MonoSingleton<GameDataMgr>
{
    const string gameDataFile = "gameData";


    private void Awake()
    {
        Read();
    }
    /// <summary>
    /// 读取数据
    /// </summary>
    public void Read()
    {
        var gameData = MonoSingleton<ModuleManager>.Instance.iOManager.ReadToObjectFromFile<GameData>(gameDataFile);
        if (gameData == null)
        {
            gameData = new GameData();
        }
        StaticConstVariable.gameData = gameData;

        Write();

    }
    /// <summary>
    /// 修改数据
    /// </summary>
    /// <param name="isUpdate">是否派发更新事件</param>
    public void Write(bool isUpdate=true)
    {
        //保存文件
        MonoSingleton<ModuleManager>.Instance.iOManager.WriteToJsonAndSave(StaticConstVariable.gameData, gameDataFile);

        if (isUpdate)
        {
            //更新数据显示事件 放到对应的ui界面中实现
            MonoSingleton<ModuleManager>.Instance.gameDataEvent.Dispatch(EventId.gameData);

        }


    }
}
