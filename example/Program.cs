// The host's part, in place of the Unity player: it builds the scenes (Scenes.cs), runs the frames
// and takes typed commands, one a line, from standard input.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Seed 1 makes each run's random values repeat. Lines are read until a command sets Host.quit
    /// or input ends.
    /// </summary>
    public static void Main()
    {
        Host.KeepPrefs("game.prefs");
        UnityEngine.Random.seed = 1;
        Start();
        string line;
        while (!Host.quit && (line = Console.ReadLine()) != null)
            Run(line);
    }

    /// <summary>
    /// Scenes must be registered before "menu" can be loaded. One frame then runs before the first
    /// command is read.
    /// </summary>
    public static void Start()
    {
        Scenes.Register();
        Host.Load("menu");
        Host.Frame();
    }

    /// <summary>
    /// Blank lines and lines starting with # are ignored. send finds an object by name and calls
    /// SendMessage with an optional typed argument. It then runs one frame, plus a second when
    /// timeSinceLevelLoad is still 0 after the first.
    /// </summary>
    public static void Run(string line)
    {
        string[] word = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (word.Length == 0 || word[0].StartsWith("#"))
            return;
        switch (word[0])
        {
            case "send":
                GameObject target = GameObject.Find(word[1]);
                if (target)
                    target.SendMessage(word[2], word.Length > 3 ? Arg(word[3]) : null);
                else
                    Console.WriteLine("no object " + word[1]);
                Host.Frame();
                if (Time.timeSinceLevelLoad == 0)
                    Host.Frame();
                break;
            case "wait":
                // Waits at 30 frames per second, so "wait 1.5" runs 45 frames, stopping early once
                // Host.quit is set.
                for (int i = (int)Math.Round(Number(word[1]) * 30); i > 0 && !Host.quit; i--)
                    Host.Frame();
                break;
            case "key":
                // Key names are matched ignoring case; an unknown name makes Enum.Parse throw.
                Host.Press(Enum.Parse<KeyCode>(word[1], true));
                break;
            case "stick":
                Host.Stick(Number(word[1]), Number(word[2]));
                break;
            case "look":
                if (word.Length > 1)
                    Look(word[1]);
                else
                    Look();
                break;
            default:
                Console.WriteLine("unknown command " + word[0]);
                break;
        }
    }

    /// <summary>
    /// Invariant culture makes "0.5" parse the same in every locale.
    /// </summary>
    static float Number(string s)
    {
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// The order decides the type: "3" becomes int 3, "3.5" float 3.5, "true" bool true, and
    /// anything else stays a string.
    /// </summary>
    static object Arg(string s)
    {
        int i;
        float f;
        bool b;
        if (int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
            return i;
        if (float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f))
            return f;
        if (bool.TryParse(s, out b))
            return b;
        return s;
    }

    static void Look()
    {
        Console.WriteLine("level " + Application.loadedLevelName);
        foreach (SpriteText t in UnityEngine.Object.FindObjectsOfType(typeof(SpriteText)))
            Console.WriteLine("  " + t.name + ": " + t.Text);
        foreach (GUIText t in UnityEngine.Object.FindObjectsOfType(typeof(GUIText)))
            Console.WriteLine("  " + t.name + ": " + t.text);
    }

    /// <summary>
    /// GameObject.Find returns only active objects, so a miss may still be an object that exists
    /// inactive.
    /// </summary>
    static void Look(string path)
    {
        GameObject g = GameObject.Find(path);
        if (!g)
        {
            Console.WriteLine(path + ": not found or inactive");
            return;
        }
        string said = path + ": at " + g.transform.position + (g.active ? " active" : " inactive");
        SpriteText text = g.GetComponent<SpriteText>();
        UIStateToggleBtn toggle = g.GetComponent<UIStateToggleBtn>();
        UIRadioBtn radio = g.GetComponent<UIRadioBtn>();
        if (text)
            said += " text \"" + text.Text + "\"";
        if (toggle)
            said += " state " + toggle.StateName + " text \"" + toggle.Text + "\"";
        if (radio)
            said += radio.Value ? " on" : " off";
        Renderer shown = g.GetComponent<Renderer>();
        if (shown)
            said += shown.enabled ? " shown" : " hidden";
        Console.WriteLine(said);
    }
}
