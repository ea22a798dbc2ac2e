using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a clean engine and its own saved data, and builds the game through the host.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected int loadOvers;
    readonly string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");

    protected GameTest()
    {
        Engine.Reset();
        PlayerPrefs.path = prefs;
    }

    public void Dispose()
    {
        Engine.Reset();
        File.Delete(prefs);
    }

    protected static T Find<T>() where T : Component { return (T)UnityEngine.Object.FindObjectOfType(typeof(T)); }

    protected static Player player { get { return PlayerInfo.inst.player; } }

    protected static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.Frame(Host.FrameTime);
    }

    /// <summary>Starts the host's first scene: the managers come alive.</summary>
    protected static void Boot()
    {
        Host.Start();
        Frames(1);
    }

    /// <summary>Starts the game through the host and runs it until the main menu has loaded.</summary>
    protected void StartGame()
    {
        Messenger.AddListener("LoadOver", () => loadOvers++);
        Host.Start();
        WaitForLoad();
    }

    protected void WaitForLoad()
    {
        int before = loadOvers;
        Host.RunUntil(() => loadOvers > before, 600);
        Assert.Equal(before + 1, loadOvers);
    }

    /// <summary>From the main menu, with the tutorial done or not, into the game.</summary>
    protected MainGameLogic PlayGame(bool tutorialDone = true)
    {
        if (tutorialDone) player.FinishTutorial = 1;
        Find<MainPanel>().Context.OnClick_Play();
        WaitForLoad();
        Frames(1);
        return MainGameLogic.inst;
    }
}
