// Stand-in for the Unity engine's services (UnityEngine): clocks, touches, screen, application,
// device facts, quality and render settings, PlayerPrefs kept in memory and saved to a plain file,
// and Resources served by the host. The host sets what a device would report.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time, deltaTime, realtimeSinceStartup, levelLoadTime;
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1;
        public static int frameCount;
        public static float timeSinceLevelLoad => time - levelLoadTime;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public enum KeyCode { None, Space, L, P }

    public static class Input
    {
        public static Vector3 acceleration;
        public static HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
        public static Touch[] touches => Player.touches;
        public static bool GetKey(KeyCode key) => keysHeld.Contains(key);
        /// <summary>
        /// Always 0 in this stub, whatever the axis name; Unity returns the current value of the
        /// named input axis.
        /// </summary>
        public static float GetAxis(string axis) => 0;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int width = 1280, height = 800, sleepTimeout;
        public static float dpi = 160;
        public static bool autorotateToLandscapeLeft = true, autorotateToLandscapeRight = true;
    }

    public enum RuntimePlatform { Android, IPhonePlayer }

    public enum SystemLanguage { English, French, German, Italian, Spanish, Japanese, Unknown }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static SystemLanguage systemLanguage = SystemLanguage.English;
        public static void LoadLevel(string level) => Player.RequestLoad(level, false);
        public static void LoadLevelAdditive(string level) => Player.RequestLoad(level, true);
        public static void OpenURL(string url) => Player.Output("url", url);
        /// <summary>
        /// Only writes a log line here, and the program keeps running; in a Unity player this quits
        /// the application.
        /// </summary>
        public static void Quit() => Player.Output("log", "Application.Quit");
    }

    public static class SystemInfo
    {
        public static string deviceModel = "", graphicsDeviceName = "";
        public static int graphicsMemorySize = 1024, graphicsShaderLevel = 30;
    }

    public static class QualitySettings
    {
        public static string[] names = { "Low", "Medium", "AndroidHigh", "iOSHigh" };
        static int level;
        public static int GetQualityLevel() => level;
        /// <summary>
        /// The second argument is ignored here; in Unity it decides whether expensive changes such
        /// as anti-aliasing are applied.
        /// </summary>
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = index; }
    }

    public enum FogMode { Linear = 1, Exponential, ExponentialSquared }

    public static class RenderSettings
    {
        public static Color ambientLight, fogColor;
        public static float ambientIntensity, fogStartDistance, fogEndDistance;
        public static bool fog;
        public static FogMode fogMode;
        public static Material skybox;

        static RenderSettings() => Reset();

        /// <summary>The settings a level starts from when it replaces the scene.</summary>
        internal static void Reset()
        {
            ambientLight = new Color(0.2f, 0.2f, 0.2f, 1);
            fogColor = new Color(0.5f, 0.5f, 0.5f, 1);
            ambientIntensity = 1;
            fogStartDistance = 0;
            fogEndDistance = 300;
            fog = false;
            fogMode = FogMode.ExponentialSquared;
            skybox = null;
        }
    }

    /// <summary>In memory; Save writes every key to the host's prefs file, one "key TAB type TAB value" a line.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values = new Dictionary<string, object>();

        public static void Load(string file)
        {
            values = new Dictionary<string, object>();
            if (file == null || !File.Exists(file)) return;
            foreach (var parts in File.ReadAllLines(file).Select(l => l.Split('\t')).Where(p => p.Length == 3))
                values[parts[0]] = parts[1] == "int" ? int.Parse(parts[2], CultureInfo.InvariantCulture) : (object)parts[2];
        }

        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static void SetString(string key, string value) { values[key] = value ?? ""; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteAll() { values.Clear(); }
        public static IEnumerable<string> Keys => values.Keys.OrderBy(k => k, StringComparer.Ordinal);
        public static string Describe(string key) => values[key] is int i ? i.ToString(CultureInfo.InvariantCulture) : "\"" + values[key] + "\"";

        public static void Save()
        {
            if (Player.prefsFile == null) return;
            File.WriteAllLines(Player.prefsFile, Keys.Select(k => k + "\t" + (values[k] is int ? "int" : "string") + "\t" + Convert.ToString(values[k], CultureInfo.InvariantCulture)));
        }
    }

    public static class Resources
    {
        public static Object Load(string path) => Player.Load(path);
        public static Object Load(string path, Type type) { var o = Player.Load(path); return type.IsInstanceOfType(o) ? o : null; }
        /// <summary>
        /// Empty body here, so nothing is unloaded; in Unity this unloads assets that are no longer
        /// referenced.
        /// </summary>
        public static void UnloadUnusedAssets() { }
    }
}
