// The host: plays the Unity player's part for the game's scripts. It boots the first level, builds
// each level the scripts load (Levels.cs), runs the frame loop, delivers touches and joystick
// positions from a touch script, and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class HostOptions
{
    public RuntimePlatform platform = RuntimePlatform.Android;
    public SystemLanguage language = SystemLanguage.English;
    public int width = 1280, height = 800, seed;
    public float dpi = 160;
    public string prefsFile;
    public TextWriter output = Console.Out;

    public static HostOptions Parse(string[] args)
    {
        var o = new HostOptions();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            string v = args[i + 1];
            switch (args[i])
            {
                case "--platform": o.platform = v.ToLowerInvariant() == "ios" ? RuntimePlatform.IPhonePlayer : RuntimePlatform.Android; break;
                case "--screen": var wh = v.Split('x'); o.width = int.Parse(wh[0]); o.height = int.Parse(wh[1]); break;
                case "--dpi": o.dpi = float.Parse(v, CultureInfo.InvariantCulture); break;
                case "--language": o.language = Enum.Parse<SystemLanguage>(v, true); break;
                case "--prefs": o.prefsFile = v; break;
                case "--seed": o.seed = int.Parse(v); break;
                default: throw new ArgumentException("unknown option " + args[i]);
            }
        }
        return o;
    }
}

public static class Host
{
    static Touch? held;
    static TextWriter output = Console.Out;

    /// <summary>A new start of the player on the given device: every static of the scripts and of
    /// the stand-in begins again, the saved prefs are read, and the first level is built.</summary>
    public static void Boot(HostOptions o)
    {
        RestoreStatics();
        held = null;
        output = o.output;
        Player.output = (kind, text) => output.WriteLine(kind + ": " + text?.Replace("\n", "\\n"));
        Player.levelBuilder = Levels.Build;
        Player.resourceLoader = Levels.Load;
        Player.prefsFile = o.prefsFile;
        PlayerPrefs.Load(o.prefsFile);
        Application.platform = o.platform;
        Application.systemLanguage = o.language;
        Screen.width = o.width;
        Screen.height = o.height;
        Screen.dpi = o.dpi;
        UnityEngine.Random.InitState(o.seed);
        Player.LoadNow("Start");
        Frames(1);
    }

    static Dictionary<FieldInfo, object> initialStatics;

    /// <summary>Every static of the scripts and of the stand-in goes back to its value at the first
    /// boot of this process: arrays as copies, collections empty again.</summary>
    static void RestoreStatics()
    {
        if (initialStatics == null)
            initialStatics = typeof(Locks).Assembly.GetTypes().Concat(typeof(Player).Assembly.GetTypes())
                .Where(t => !t.ContainsGenericParameters)
                .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                .Where(f => !f.IsLiteral && !f.IsInitOnly)
                .ToDictionary(f => f, f => Copy(f.GetValue(null)));
        else
            foreach (var initial in initialStatics) initial.Key.SetValue(null, Copy(initial.Value));
    }

    static object Copy(object value) =>
        value is System.Array array ? array.Clone()
        : value is System.Collections.IEnumerable && !(value is string) ? Activator.CreateInstance(value.GetType())
        : value;

    /// <summary>Runs frames; a held finger stays on the screen. A level loaded in the last frame
    /// gets one more, and so on, so that it has started when the command ends, as a player sees it.</summary>
    public static void Frames(int count)
    {
        bool loaded = false;
        for (int i = 0; i < count || loaded; i++)
        {
            int loads = Player.loadCount;
            Player.touches = held.HasValue ? new[] { held.Value } : new Touch[0];
            Player.Frame();
            if (held.HasValue) held = new Touch { position = held.Value.position, phase = TouchPhase.Stationary };
            loaded = Player.loadCount != loads;
        }
        Player.touches = new Touch[0];
    }

    public static void Seconds(float seconds) => Frames((int)Math.Ceiling(seconds / Player.frameTime));

    public static void Hold(float x, float y)
    {
        held = new Touch { position = new Vector2(x, y), phase = TouchPhase.Began };
        Frames(1);
    }

    public static void Release()
    {
        if (!held.HasValue) return;
        held = new Touch { position = held.Value.position, phase = TouchPhase.Ended };
        Frames(1);
        held = null;
    }

    /// <summary>A finger down and up at a pixel.</summary>
    public static void Touch(float x, float y)
    {
        Hold(x, y);
        Release();
    }

    /// <summary>An NGUI button runs its click; a legacy GUI element is touched at its centre.</summary>
    public static bool Tap(string name)
    {
        var go = GameObject.Find(name);
        if (go == null) return false;
        if (go.GetComponent<UIButton>() is UIButton button)
        {
            button.OnClick();
            Frames(1);
            return true;
        }
        if (!(go.GetComponent(typeof(GUIElement)) is GUIElement element)) return false;
        Rect r = element.screenRect;
        Touch(r.x + r.width / 2, r.y + r.height / 2);
        return true;
    }

    static Joystick Stick(string name) => (Joystick)GameObject.Find(name)?.GetComponent(typeof(Joystick));

    public static void SetStick(float x, float y) { if (Stick("Stick") is Joystick j) j.position = new Vector2(x, y); }

    public static void SetThrottle(float y) { if (Stick("Throttle") is Joystick j) j.position = new Vector2(0, y); }

    static string Quote(string s) => "\"" + (s ?? "").Replace("\n", "\\n") + "\"";

    public static PlaneMovement Plane()
    {
        var s = GameObject.Find("Settings");
        Settings settings = s ? (Settings)s.GetComponent(typeof(Settings)) : null;
        return settings && settings.target ? settings.planeMovement : null;
    }

    /// <summary>What the screen shows, a line an item.</summary>
    public static List<string> Show()
    {
        var lines = new List<string> { "level: " + Player.loadedLevel, "coins: " + Locks.coins };
        foreach (var g in Player.Objects)
            foreach (var c in g.GetComponents(typeof(Component)))
            {
                if (c is GUITexture t && t.enabled)
                {
                    Rect r = t.screenRect;
                    lines.Add(string.Format(CultureInfo.InvariantCulture, "gui {0} {1:0} {2:0} {3:0} {4:0}", g.name, r.x, r.y, r.width, r.height));
                }
                else if (c is GUIText text && text.enabled) lines.Add("text " + g.name + " " + Quote(text.text));
                else if (c is UILabel label && label.enabled) lines.Add("text " + g.name + " " + Quote(label.text));
                else if (c is Camera camera && camera.enabled) lines.Add("camera " + g.name);
            }
        var plane = Plane();
        if (plane)
        {
            Vector3 p = plane.transform.position;
            lines.Add(string.Format(CultureInfo.InvariantCulture, "plane: {0:0.0} {1:0.0} {2:0.0} speed {3:0} grounded {4} crashed {5}",
                p.x, p.y, p.z, plane.speed, plane.grounded, plane.crashed));
        }
        return lines;
    }

    static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>Reads a touch script, one command a line, until quit or the end.</summary>
    public static void Run(TextReader input)
    {
        string line;
        while ((line = input.ReadLine()) != null)
        {
            var w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0 || w[0].StartsWith("#")) continue;
            switch (w[0])
            {
                case "tap": if (!Tap(w[1])) output.WriteLine("host: nothing to tap named " + w[1]); break;
                case "touch": Touch(F(w[1]), F(w[2])); break;
                case "hold": Hold(F(w[1]), F(w[2])); break;
                case "release": Release(); break;
                case "stick": SetStick(F(w[1]), F(w[2])); break;
                case "throttle": SetThrottle(F(w[1])); break;
                case "frames": Frames(int.Parse(w[1])); break;
                case "seconds": Seconds(F(w[1])); break;
                case "load": Application.LoadLevel(w[1]); Frames(1); break;
                case "show": foreach (var l in Show()) output.WriteLine(l); break;
                case "background": case "foreground": Player.ApplicationPause(w[0] == "background"); Frames(1); break;
                case "prefs": foreach (var k in PlayerPrefs.Keys) output.WriteLine(k + "=" + PlayerPrefs.Describe(k)); break;
                case "quit": return;
                default: output.WriteLine("host: unknown command " + w[0]); break;
            }
        }
    }

    public static int Main(string[] args)
    {
        Boot(HostOptions.Parse(args));
        Run(Console.In);
        return 0;
    }
}
