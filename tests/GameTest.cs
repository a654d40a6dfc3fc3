using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the program fresh at a level, with its own saved preferences and a fixed seed,
/// and plays it through the example's device.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string prefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
    readonly StringWriter console = new StringWriter();
    readonly TextWriter realConsole = Console.Out;

    protected GameTest()
    {
        Console.SetOut(console);
        PlayerPrefs.FilePath = prefsFile;
    }

    /// <summary>Starts (or restarts) the program at a level, as a player launching it.</summary>
    protected void Launch(int level = 1, int seed = 1)
    {
        Host.Clear();
        UnityEngine.Random.InitState(seed);
        Levels.Register();
        Host.LoadLevel(level);
        Frames(2);
    }

    protected static void Frames(int n)
    {
        Device.Run("frames " + n);
    }

    protected static void Do(string line)
    {
        string answer = Device.Run(line);
        Assert.True(answer == null, answer);
    }

    protected static string Screen()
    {
        return Device.Screen();
    }

    protected static bool OnScreen(string item)
    {
        return UIToolkit.ScreenItems().Any(i => i.name == item);
    }

    protected static PlayerScript Rider
    {
        get { return SuperManager.sp.playerManager.players.playerScript[GameConst.activePlayerIndex]; }
    }

    /// <summary>What the program printed so far (the Java bridge's calls among it).</summary>
    protected string Printed
    {
        get { return console.ToString(); }
    }

    protected void Play()
    {
        Do("tap playButtonSelect");
    }

    public void Dispose()
    {
        Console.SetOut(realConsole);
        Assert.Empty(Host.Errors);
        Host.Clear();
        File.Delete(prefsFile);
    }
}
