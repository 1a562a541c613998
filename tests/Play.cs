using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Boots the host as the player would and drives it as a player does.</summary>
static class Play
{
    public static List<string> Output = new List<string>();
    public static string PrefsFile;

    class Lines : TextWriter
    {
        public override System.Text.Encoding Encoding => System.Text.Encoding.UTF8;
        public override void WriteLine(string value) => Output.Add(value);
    }

    /// <summary>A new start with a saved prefs file holding the given keys (ints or strings).</summary>
    public static void Boot(params (string key, object value)[] prefs) => Boot(new HostOptions(), prefs);

    public static void Boot(HostOptions options, params (string key, object value)[] prefs)
    {
        PrefsFile = Path.Combine(Path.GetTempPath(), "flight-" + Guid.NewGuid().ToString("N") + ".prefs");
        File.WriteAllLines(PrefsFile, prefs.Select(p => p.key + "\t" + (p.value is int ? "int" : "string") + "\t" + p.value));
        Output = new List<string>();
        options.prefsFile = PrefsFile;
        options.output = new Lines();
        options.seed = options.seed == 0 ? 1 : options.seed;
        Host.Boot(options);
    }

    public static HostOptions Phone => new HostOptions { width = 1280, height = 720, dpi = 320 };

    public static void Tap(string name) => Assert.True(Host.Tap(name), "nothing to tap named " + name);

    public static T Find<T>(string name) where T : Component
    {
        var go = GameObject.Find(name);
        Assert.True(go != null, "no active object named " + name);
        return (T)go.GetComponent(typeof(T));
    }

    public static bool Active(string name) => GameObject.Find(name) != null;

    public static IEnumerable<string> Errors => Output.Where(l => l.StartsWith("error:"));

    public static void NoErrors() => Assert.Empty(Errors);

    public static string Level => Player.loadedLevel;

    public static Settings Settings => Find<Settings>("Settings");

    /// <summary>Main menu, an environment, a plane, then the map loader into the flight scene.</summary>
    public static void ToGame(string environment = "buttonDay", string plane = "buttonOCessna182")
    {
        Tap("Play");
        Tap(environment);
        Tap(plane);
        Assert.Equal("MenuMapLoader game LocationIslands", Level);
    }

    /// <summary>Full throttle down the runway, a pull on the stick, then level flight.</summary>
    public static void TakeOff()
    {
        Tap("StartMission");
        Host.SetThrottle(1);
        Host.Seconds(6);
        Host.SetStick(0, -0.5f);
        Host.Seconds(1.5f);
        Host.SetStick(0, 0.4f);
        Host.Seconds(1);
        Host.SetStick(0, 0);
    }

    public static PlaneMovement Plane => Host.Plane();
}
