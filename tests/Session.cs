// Drives a scene of the example as a player would, and keeps what it printed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Session
{
    public static readonly string Prefs = Path.Combine(Path.GetTempPath(), "example-tests-prefs-" + Environment.ProcessId + ".txt");
    public readonly List<string> Printed = new List<string>();

    /// <summary>A fresh start of the program on the scene, with no saved preferences unless keepPrefs, and the same draws for the same seed.</summary>
    public Session(string scene, bool keepPrefs = false, int seed = 1)
    {
        UnityEngine.Random.seed = seed;
        Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", Prefs);
        if (!keepPrefs) File.Delete(Prefs);
        Host.Print = Printed.Add;
        Assert.True(Player.Start(scene));
    }

    /// <summary>Runs the commands and returns what they printed.</summary>
    public List<string> Do(params string[] commands)
    {
        int from = Printed.Count;
        foreach (string c in commands) Player.Do(c);
        return Printed.Skip(from).ToList();
    }

    public List<string> Touchables() => Player.Touchables().Select(kv => kv.Key).ToList();

    public static T One<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectsOfType<T>().Single();
}
