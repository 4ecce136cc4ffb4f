// Test helper: starts the game as host/ does (its scenes, its commands) on a fresh engine and a fresh save.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Game
{
    static StringWriter output = new StringWriter();
    public static string Output => output.ToString();
    public static string NoServer = "http://127.0.0.1:9";

    // A new start of the game; `save` makes the save file first, through the game's own save code.
    public static void Start(string scene, Action save = null, string prefs = null, string proxy = null)
    {
        // Each start gets its own temporary prefs file unless one is passed, so no save carries
        // over from an earlier test.
        Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", prefs ?? Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json"));
        // Web requests go to NoServer unless a proxy is given, so no test reaches a ranking server
        // by accident.
        Environment.SetEnvironmentVariable("http_proxy", proxy ?? NoServer);
        Engine.Reset();
        Library.FirstOpenOk = false;
        samuraiLib.setVoiceFeaver(false);
        if (save != null)
        {
            SaveLoad._InitializeSaveData();
            save();
            SaveLoad.SaveAll();
        }
        // Resets SaveLoad's private static Initialized flag after save() has written the file, so
        // the scene starts from the saved file.
        typeof(SaveLoad).GetField("Initialized", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        // A new writer on each start, so Output holds only this start's text.
        Console.SetOut(output = new StringWriter());
        Scenes.Register();
        Engine.Load(scene);
    }

    public static void Run(params string[] commands)
    {
        foreach (var c in commands) Commands.Run(c);
    }

    // Runs frames until the condition holds; fails after the given seconds of game time.
    public static void Until(Func<bool> done, float seconds)
    {
        // 60 frames per second of game time, so 20 s gives at most 1200 frames; done() is checked
        // once more for the assert.
        for (int i = 0; i < seconds * 60 && !done(); i++) Engine.Frame();
        Assert.True(done(), "not reached in " + seconds + " s");
    }

    // An object by the end of its path (active or not).
    public static GameObject Obj(string path) =>
        Engine.Live.FirstOrDefault(g => ("/" + Engine.Path(g.transform)).EndsWith("/" + path)) ?? throw new Exception("no object " + path);
    /// <summary>
    /// Obj throws when no object matches, but a missing component gives null here.
    /// </summary>
    public static T Get<T>(string path) where T : class => Obj(path).GetComponent<T>();
    public static string SpriteOf(string path) => Get<UISprite>(path).spriteName;

    // The battle scene up to the first lit stance button.
    public static string Battle(Action save = null)
    {
        Start("title", save);
        string lit = null;
        // The lambda stores the lit button in lit on the frame it is found.
        Until(() => (lit = Lit()) != null, 20);
        return lit;
    }

    /// <summary>
    /// A stance button counts as lit when its sprite name ends in "_on"; null while none is.
    /// </summary>
    public static string Lit() => new[] { "Zan", "Tuki", "Harai" }.FirstOrDefault(b => SpriteOf("GameUI/" + b).EndsWith("_on"));
}
