using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh data folder, a reset engine and cleared game statics.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected const float Frame = 1f / 30f;
    protected readonly string dataDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir);
        // No test reaches the ID-check service's own address: unless a test starts the stand-in, it is a closed local port.
        Environment.SetEnvironmentVariable("ID_CHECK_URL", "http://127.0.0.1:9/");
        Environment.SetEnvironmentVariable("GAME_RESOURCES", null);
        Restart();
        StaticConstVariable.gameType = GameType.Spring;
    }

    /// <summary>A new run of the program on the same data folder.</summary>
    protected static void Restart()
    {
        Engine.Reset();
        StaticConstVariable.baseLevelMgr = null;
        StaticConstVariable.leftRightScreen = null;
    }

    /// <summary>Builds the boot scene as the start does and lets it run.</summary>
    protected static void Boot(float seconds = 0.2f)
    {
        BootScene.Build();
        Engine.Run(seconds, Frame);
    }

    protected static void Run(float seconds)
    {
        Engine.Run(seconds, Frame);
    }

    public void Dispose()
    {
        Assert.Empty(Engine.exceptions);
        try
        {
            Directory.Delete(dataDir, true);
        }
        catch (IOException)
        {
        }
    }
}
