using System;
using System.IO;
using UnityEngine.SceneManagement;
using UnityStandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The host's part for the tests: a fresh engine world over the game's src/ folder, with its own PlayerPrefs file.
/// </summary>
static class World
{
    public static readonly string Src = FindSrc();
    static string prefs;

    static string FindSrc()
    {
        for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
            if (File.Exists(Path.Combine(d.FullName, "src", "Game.csproj"))) return Path.Combine(d.FullName, "src");
        throw new DirectoryNotFoundException("src/Game.csproj");
    }

    /// <summary>A new player: an empty PlayerPrefs file.</summary>
    public static void Fresh()
    {
        prefs = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N") + ".prefs");
        Engine.Init(Src, prefs);
    }

    /// <summary>A new player's first start: the boot scene runs until the start scene shows.</summary>
    public static void Boot()
    {
        Fresh();
        SceneManager.LoadScene(0);
        Engine.Run(2);
    }

    /// <summary>The same player after the game is closed and started again.</summary>
    public static void Restart()
    {
        Engine.Init(Src, prefs);
    }
}
