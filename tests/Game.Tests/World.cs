using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using Assets.Scripts.GDK;
using SDK.Scripts.App;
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
    /// <summary>The platform stand-in that the last Boot handed in, as a new process gets a new one.</summary>
    public static PhonePlatform Platform;

    static string FindSrc()
    {
        for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
            if (File.Exists(Path.Combine(d.FullName, "src", "Game.csproj"))) return Path.Combine(d.FullName, "src");
        throw new DirectoryNotFoundException("src/Game.csproj");
    }

    /// <summary>
    /// As the host does: the platform stand-in is handed in, and the switch request never leaves this machine: until a test
    /// serves its own switch file, it goes to a closed local port.
    /// </summary>
    [ModuleInitializer]
    internal static void HandInThePlatform()
    {
        GameSDK.GamePlat.plat = new PhonePlatform();
        SDKManager.GmPath = "http://127.0.0.1:9/";
    }

    /// <summary>A new player: an empty PlayerPrefs file.</summary>
    public static void Fresh()
    {
        prefs = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N") + ".prefs");
        Restart();
    }

    /// <summary>A new player's first start: the boot scene runs until the start scene shows.</summary>
    public static void Boot()
    {
        GameSDK.GamePlat.plat = Platform = new PhonePlatform();
        Fresh();
        SceneManager.LoadScene(0);
        Engine.Run(2);
    }

    /// <summary>The same player after the game is closed and started again.</summary>
    public static void Restart()
    {
        Engine.Init(Src, prefs);
        // A new process starts with no scene history to go back through.
        ((List<string>)typeof(gdk_scene_manager).GetField("sceneList", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
    }
}
