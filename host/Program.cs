// The start: builds the game's scenes (Scenes.cs), then runs frames as the typed commands say.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Commands
{
    // One command line; false when the player quits.
    public static bool Run(string line)
    {
        // Splitting into at most two parts keeps everything after the command as one argument, so
        // "type hello world" passes "hello world".
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        string arg = words.Length > 1 ? words[1] : "";
        switch (words.Length == 0 ? "" : words[0])
        {
            case "": break;
            // At 60 frames a second, "wait 0.5" runs 30 frames; a number that does not parse falls
            // to default and prints the usage.
            case "wait": if (!Seconds(arg, out float wait)) goto default; Frames(wait); break;
            case "tap": Tap(arg, 0); break;
            // The last word is the time and the first is the button, so "hold fire 1.5" taps fire
            // and keeps the finger down for 90 frames.
            case "hold": if (!Seconds(arg.Split(' ').Last(), out float held)) goto default; Tap(arg.Split(' ')[0], held); break;
            case "click": Engine.Press(); Engine.Frame(); Engine.Release(); Engine.Frame(); break;
            case "key": if (!Enum.TryParse(arg, true, out KeyCode key)) goto default; Engine.Key(key); Engine.Frame(); break;
            case "type": Engine.Type(arg); Engine.Frame(); break;
            case "pause": Engine.Pause(); break;
            case "look": Look(); break;
            case "quit": Engine.Quit(); return false;
            default: Console.WriteLine("commands: wait SECONDS, tap NAME, hold NAME SECONDS, click, key KEYCODE, type TEXT, pause, look, quit"); break;
        }
        return true;
    }

    static bool Seconds(string s, out float seconds) => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds);
    /// <summary>
    /// Time is rounded to whole frames, so 0.01 seconds gives 1 frame, 0.008 gives 0 frames, and a
    /// negative time gives none.
    /// </summary>
    static void Frames(float seconds) { for (int i = 0; i < (int)Math.Round(seconds * 60); i++) Engine.Frame(); }

    // The finger goes down on the button (its onClick runs) and stays for the given time.
    static void Tap(string name, float seconds)
    {
        // Of the active objects with that name, the last one in Engine.Live's order that has an
        // enabled UIButton is used.
        var button = Engine.Live.Where(g => g.name == name && g.activeInHierarchy)
            .Select(g => g.GetComponent<UIButton>()).LastOrDefault(b => b != null && b.enabled);
        if (button == null) { Console.WriteLine("no button to tap: " + name); return; }
        Engine.Press();
        // Handlers run over a copy of the list, so a handler that changes onClick does not break
        // the loop; a handler that throws is logged, and the rest still run.
        foreach (var d in button.onClick.ToList())
            try { d.Execute(); } catch (Exception e) { Debug.LogException(e); }
        Engine.Frame();
        Frames(seconds);
        Engine.Release();
        Engine.Frame();
    }

    static void Look()
    {
        Console.WriteLine("scene: " + Engine.Scene);
        foreach (var line in Engine.Look()) Console.WriteLine("  " + line);
    }

    static void Main(string[] args)
    {
        Scenes.Register();
        Engine.Load(args.Length > 0 ? args[0] : "logo");
        string line;
        while ((line = Console.ReadLine()) != null)
            if (!Run(line)) return;
        Engine.Quit();
    }
}
