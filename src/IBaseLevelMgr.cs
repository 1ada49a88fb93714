/// <summary>
/// The running level as other scripts see it (StaticConstVariable.baseLevelMgr).
/// </summary>
public interface IBaseLevelMgr
{
    GameState GameState { get; set; }
    string LevelName { get; }
    string Target { get; }
    TipsData TipsData { get; }

    /// <summary>
    /// Reports how the level ended; only the first result counts.
    /// </summary>
    void GameResultAction(GameResult result);
}
