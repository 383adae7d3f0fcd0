using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game afresh as the example does, with settings in memory, and drives it with the
/// example's typed commands.
/// </summary>
public abstract class Game
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test begins from this reset.
    /// </summary>
    protected Game()
    {
        PlayerPrefs.DeleteAll();
        MenuControl.isInitial = false;
        MenuControl.isShop = false;
        MenuControl.isAdventure = true;
        MapSelect.mapID = 1;
        MapSelect.currentRank = 1;
        MapSelect.isAutoAim = false;
        MapSelect.isShowRateOnce = 0;
        PPYSocial.isPPYinit = false;
        PPY.calls.Clear();
        PPY.answerPaid = false;
        Time.timeScale = 1;
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        UnityEngine.Random.seed = 7;
        Host.exceptions = 0;
        Host.Stick(0, 0);
        UnityEngine.Scene.quit = false;
        Program.Start();
    }

    protected static void Run(params string[] lines)
    {
        foreach (string line in lines)
            Program.Run(line);
    }

    protected static string Said(params string[] lines)
    {
        TextWriter was = Console.Out;
        StringWriter said = new StringWriter();
        Console.SetOut(said);
        try
        {
            Run(lines);
        }
        finally
        {
            // Console output is restored even when a command throws, so later tests still print
            // normally.
            Console.SetOut(was);
        }
        return said.ToString();
    }

    protected static T Get<T>(string path) where T : Component
    {
        return GameObject.Find(path).GetComponent<T>();
    }

    protected static string Saved(string key)
    {
        return new SecurityCode().Decrypt(PlayerPrefs.GetString(key));
    }

    /// <summary>From the menu into a level: adventure rank 1 of map 1 unless said otherwise.</summary>
    protected static PlayerCollision Play(string mode = "ClickCircle", string start = "TapRank1")
    {
        Run("send MenuControl " + mode, "send MapSelect " + start);
        // Fails at once if the two taps did not end in a scene whose name starts with level.
        Assert.StartsWith("level", Application.loadedLevelName);
        return Get<PlayerCollision>("Player");
    }

    protected static int Count(string name)
    {
        int n = 0;
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType(typeof(Transform)))
            if (t.name == name)
                n++;
        return n;
    }
}
