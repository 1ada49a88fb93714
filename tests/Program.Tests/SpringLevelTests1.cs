using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static LevelScene;

/// <summary>
/// Spring levels 1 to 15 (first half), each built as its scene would hold it and played to its results.
/// </summary>
public class SpringLevelTests1 : GameTest
{
    /// <summary>The services, and level n picked from the saved progress that reached it.</summary>
    static void Open(int n)
    {
        Services(GameType.Spring, n);
        StaticConstVariable.gameData.springUnlockLevel = n;
    }

    static string Message()
    {
        return Find("InfoText").GetComponent<Text>().text;
    }

    static void Won(int level)
    {
        Assert.Equal(GameResult.Victory0, Result);
        Run(1.2f);
        Assert.True(Shown(WindowType.VictoryWindow));
        Assert.Equal("victory 0", Message());
        Assert.Equal(level + 1, StaticConstVariable.gameData.springUnlockLevel);
        Assert.True(ModuleManager.Instance.selectLevelMgr.isFinishByLevelName("Level" + level));
    }

    static void Lost(GameResult result, int index)
    {
        Assert.Equal(result, Result);
        Assert.True(Shown(WindowType.DefeatWindow));
        Assert.Equal("defeat " + index, Message());
    }

    [Fact]
    public void Level5SteersRoundTheCarsToTheRoadsEnd()
    {
        Level5.Me Build()
        {
            Open(5);
            Level("Level5");
            GameObject me = Sprite("me", 0, -3);
            me.AddComponent<Rigidbody2D>().gravityScale = 0;
            Level5.Me player = me.AddComponent<Level5.Me>();
            Add<Level5.Mgr>(new GameObject("Mgr"), m => m.me = player);
            GameObject road = new GameObject("road");
            road.AddComponent<Level5.RoadCtrl>();
            Sprite("car", 0, -8, 1, road.transform).GetComponent<Collider2D>().isTrigger = true;
            return player;
        }

        Build();
        Run(2);
        Lost(GameResult.GameDefeat0, 0);

        Restart();
        Level5.Me me = Build();
        Vector3 at = ScreenOf(me.transform.position);
        Input.SetMousePosition(at);
        Input.PressMouse();
        for (int i = 1; i <= 10; i++)
        {
            Input.SetMousePosition(at + new Vector3(i * 3, 0, 0));
            Engine.Step(Frame);
        }
        Input.ReleaseMouse();
        Run(3);
        Assert.Equal(GameResult.Playing, Result);
        Run(1.2f);
        Assert.Equal(-5.27f, me.transform.position.y, 2);
        Won(5);
    }
}
