// Starts the game as the program does, in a fresh data folder, for one test.
using System;
using System.IO;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

public static class Play
{
    public static string Start(string scene)
    {
        string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Host.Setup(dir);
        Engine.Echo = false;
        Assert.True(Host.Start(scene));
        return dir;
    }

    /// <summary>The scene with its cutscenes switched off before their first frame: the player is free.</summary>
    public static string StartFree(string scene)
    {
        string dir = Start(scene);
        Free();
        return dir;
    }

    /// <summary>Switches off the loaded scene's cutscenes before their first frame.</summary>
    public static void Free()
    {
        foreach (SankofaCutscene c in Object.FindObjectsOfType<SankofaCutscene>()) c.enabled = false;
    }

    public static void Click(string path) => Assert.True(Engine.Click(Host.Find(path)), "nothing to click at " + path);

    /// <summary>Runs frames until the condition holds, or fails after the given seconds.</summary>
    public static void Until(Func<bool> condition, float seconds, string what)
    {
        for (int i = 0; i < seconds * 60 && !condition(); i++) Engine.Frame();
        Assert.True(condition(), "still waiting for: " + what);
    }

    public static string Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
}

[CollectionDefinition("engine", DisableParallelization = true)]
public class EngineCollection { }
