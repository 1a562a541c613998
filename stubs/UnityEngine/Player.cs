// Stand-in for the Unity player's engine loop (UnityEngine): the scene's objects, the lifecycle
// calls with Unity's order and rules, coroutines, delayed destroys, level loads handed to builders
// the host registers, Resources from the host, and the frame loop whose clocks advance by fixed
// steps so runs repeat. Player itself is the stand-in's face towards the host; scripts never call it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Player
    {
        internal static List<GameObject> scene = new List<GameObject>();
        static List<GameObject> building;
        static int assetDepth;
        static List<(Object obj, float at)> destroys = new List<(Object, float)>();
        static List<(string level, bool additive)> loads = new List<(string, bool)>();
        static Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        static Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
        static float fixedAccumulator;

        /// <summary>Unscaled length of one frame of the loop.</summary>
        public static float frameTime = 1f / 30;
        public static Func<string, bool> levelBuilder = l => false;
        public static Func<string, Object> resourceLoader = p => null;
        public static Action<string, string> output = (kind, text) => Console.WriteLine(kind + ": " + text);
        public static Touch[] touches = new Touch[0];
        /// <summary>The level last loaded, followed by the levels loaded into it since.</summary>
        public static string loadedLevel = "";
        public static int loadCount;
        public static string prefsFile;
        public static List<string> guiDrawn = new List<string>();

        public static IEnumerable<GameObject> Objects => scene.Where(g => g.activeInHierarchy);

        internal static void Output(string kind, string text) => output(kind, text);

        internal static void Register(GameObject go)
        {
            if (assetDepth > 0) { go.isAsset = true; return; }
            scene.Add(go);
            building?.Add(go);
        }

        static bool Live(GameObject go) => building == null && !go.isAsset && !go.destroyed;

        internal static void ComponentAdded(Component c)
        {
            if (c is MonoBehaviour b && Live(c.gameObject) && c.gameObject.activeInHierarchy) Activate(b);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!(b is MonoBehaviour m) || !Live(b.gameObject) || !b.gameObject.activeInHierarchy || !m.awakened) return;
            Invoke(m, b.enabled ? "OnEnable" : "OnDisable", null);
        }

        static IEnumerable<GameObject> Tree(GameObject go) =>
            new[] { go }.Concat(go.transform.children.SelectMany(c => Tree(c.gameObject)));

        /// <summary>Objects that become active in the hierarchy wake and enable; those that stop being
        /// active disable and lose their coroutines.</summary>
        internal static void SetActive(GameObject go, bool value)
        {
            var before = Tree(go).Where(g => g.activeInHierarchy).ToList();
            go.activeSelfFlag = value;
            if (!Live(go)) return;
            var after = Tree(go).Where(g => g.activeInHierarchy).ToList();
            foreach (var g in after.Except(before)) foreach (var b in Behaviours(g)) Activate(b);
            foreach (var g in before.Except(after))
                foreach (var b in Behaviours(g))
                {
                    if (b.enabled && b.awakened) Invoke(b, "OnDisable", null);
                    b.coroutines.Clear();
                }
        }

        static List<MonoBehaviour> Behaviours(GameObject g) => g.components.OfType<MonoBehaviour>().ToList();

        /// <summary>Main (UnityScript's top-level code) and Awake once, then OnEnable while enabled.</summary>
        static void Activate(MonoBehaviour b)
        {
            if (!b.awakened)
            {
                b.awakened = true;
                Invoke(b, "Main", null);
                Invoke(b, "Awake", null);
            }
            if (b.enabled && b.gameObject.activeInHierarchy) Invoke(b, "OnEnable", null);
        }

        /// <summary>Calls a method by name as Unity's messages do; false when the script has none.</summary>
        internal static bool Invoke(MonoBehaviour b, string name, object[] args)
        {
            if (!methods.TryGetValue((b.GetType(), name), out var found))
                methods[(b.GetType(), name)] = found = b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1).OrderBy(m => m.GetParameters().Length).ToArray();
            int count = args == null ? 0 : 1;
            var method = found.FirstOrDefault(m => m.GetParameters().Length == count && (count == 0 || m.GetParameters()[0].ParameterType.IsInstanceOfType(args[0])))
                         ?? found.FirstOrDefault();
            if (method == null) return false;
            object[] pass = method.GetParameters().Length == 0 ? null : new[] { args?[0] };
            try
            {
                if (method.Invoke(b, pass) is IEnumerator routine) b.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException);
            }
            return true;
        }

        static void LogException(Exception e) =>
            Output("error", e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim());

        internal static void Step(Coroutine c)
        {
            while (true)
            {
                if (c.stack.Count == 0) { c.done = true; return; }
                var e = c.stack.Peek();
                bool more;
                try { more = e.MoveNext(); }
                catch (Exception ex) { LogException(ex); c.done = true; return; }
                if (!more) { c.stack.Pop(); continue; }
                c.waiting = null;
                c.waitUntil = 0;
                switch (e.Current)
                {
                    case WaitForSeconds w: c.waitUntil = Time.time + w.seconds; return;
                    case Coroutine inner: c.waiting = inner; return;
                    case IEnumerator nested: c.stack.Push(nested); continue;
                    default: return;
                }
            }
        }

        internal static void ScheduleDestroy(Object o, float t) => destroys.Add((o, Time.time + t));

        static void DestroyNow(Object o)
        {
            if (!o) return;
            if (o is GameObject go)
            {
                bool active = go.activeInHierarchy;
                foreach (var g in Tree(go).ToList())
                {
                    foreach (var b in Behaviours(g))
                    {
                        if (active && g.activeInHierarchy && b.enabled && b.awakened) Invoke(b, "OnDisable", null);
                        if (b.awakened) Invoke(b, "OnDestroy", null);
                        b.coroutines.Clear();
                    }
                    foreach (var c in g.components) c.destroyed = true;
                    g.destroyed = true;
                    scene.Remove(g);
                }
                go.transform.SetParentLocal(null);
            }
            else if (o is Component c)
            {
                if (c is MonoBehaviour b && b.awakened)
                {
                    if (b.isActiveAndEnabled) Invoke(b, "OnDisable", null);
                    Invoke(b, "OnDestroy", null);
                }
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else o.destroyed = true;
        }

        internal static Object Clone(Object original)
        {
            if (!(original is GameObject) && !(original is Component))
            {
                var copy = original.ShallowCopy();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var made = new List<GameObject>();
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            GameObject root = CopyTree(source, null, map, made);
            root.name = source.name + "(Clone)";
            foreach (var c in made.SelectMany(g => g.components.Skip(1))) Remap(c, map);
            foreach (var g in made.Where(g => Live(g) && g.activeInHierarchy)) foreach (var b in Behaviours(g)) Activate(b);
            return map[original];
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<GameObject> made)
        {
            var go = new GameObject(src.name) { tag = src.tag, layer = src.layer };
            go.activeSelfFlag = src.activeSelfFlag;
            made.Add(go);
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.SetParentLocal(parent);
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            foreach (var comp in src.components.Skip(1))
            {
                var c = (Component)comp.ShallowCopy();
                c.gameObject = go;
                if (c is MonoBehaviour b) { b.coroutines = new List<Coroutine>(); b.awakened = b.started = false; }
                go.components.Add(c);
                map[comp] = c;
            }
            foreach (var child in src.transform.children.ToList()) CopyTree(child.gameObject, go.transform, map, made);
            return go;
        }

        /// <summary>References into the copied tree point at the copies; arrays are copied as Unity serializes them.</summary>
        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    if (v is Object o && map.TryGetValue(o, out var n)) f.SetValue(c, n);
                    else if (v is System.Array a && f.FieldType.IsArray)
                    {
                        var copy = (System.Array)a.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy.GetValue(i) is Object e && map.TryGetValue(e, out var m)) copy.SetValue(m, i);
                        f.SetValue(c, copy);
                    }
                }
        }

        /// <summary>Objects made by the callback are assets: outside the scene and its lifecycle.</summary>
        public static T MakeAsset<T>(Func<T> make)
        {
            assetDepth++;
            try { return make(); }
            finally { assetDepth--; }
        }

        internal static Object Load(string path)
        {
            if (!loaded.TryGetValue(path, out var o)) loaded[path] = o = MakeAsset(() => resourceLoader(path));
            return o;
        }

        internal static void RequestLoad(string level, bool additive) => loads.Add((level, additive));

        /// <summary>Builds a level at once, as the first level is when the player starts.</summary>
        public static void LoadNow(string level, bool additive = false)
        {
            if (!additive)
            {
                foreach (var g in scene.Where(g => g.transform.parent == null && !g.keep).ToList()) DestroyNow(g);
                Time.levelLoadTime = Time.time;
                RenderSettings.Reset();
                loadedLevel = level;
            }
            else loadedLevel += " " + level;
            Output("load", level);
            loadCount++;
            var made = building = new List<GameObject>();
            bool known;
            try { known = levelBuilder(level); }
            finally { building = null; }
            if (!known) Debug.LogError("Level '" + level + "' couldn't be loaded because it has not been added to the build settings.");
            foreach (var g in made.Where(g => !g.destroyed && g.activeInHierarchy)) foreach (var b in Behaviours(g)) Activate(b);
        }

        static bool Runs(MonoBehaviour b) => b.started && b.enabled && b.gameObject.activeInHierarchy && !b.destroyed;

        /// <summary>A pass reaches the scripts that run when it begins and still run at their turn: one
        /// switched on during the pass waits for the next.</summary>
        static void Each(string message)
        {
            foreach (var b in scene.SelectMany(g => Behaviours(g)).Where(Runs).ToList())
                if (Runs(b)) Invoke(b, message, null);
        }

        static void RunStarts()
        {
            bool again = true;
            while (again)
            {
                again = false;
                foreach (var g in scene.ToList())
                    foreach (var b in Behaviours(g))
                        if (!b.started && b.awakened && b.enabled && g.activeInHierarchy && !b.destroyed)
                        {
                            b.started = again = true;
                            Invoke(b, "Start", null);
                        }
            }
        }

        static void RunCoroutines()
        {
            foreach (var g in scene.ToList())
                foreach (var b in Behaviours(g))
                    foreach (var c in b.coroutines.ToList())
                    {
                        if (!g.activeInHierarchy || c.done || c.lastFrame == Time.frameCount) continue;
                        if ((c.waiting != null && !c.waiting.done) || Time.time < c.waitUntil) continue;
                        c.lastFrame = Time.frameCount;
                        Step(c);
                        if (c.done) b.coroutines.Remove(c);
                    }
        }

        /// <summary>Destroys that are due take effect after each loop over the scripts, as in Unity.</summary>
        static void RunDestroys()
        {
            foreach (var d in destroys.Where(d => d.at <= Time.time).ToList())
            {
                destroys.Remove(d);
                DestroyNow(d.obj);
            }
        }

        /// <summary>One frame: Start, FixedUpdate steps with physics, Update, coroutines, LateUpdate,
        /// camera and GUI calls, then destroys and level loads.</summary>
        public static void Frame()
        {
            Time.frameCount++;
            Time.realtimeSinceStartup += frameTime;
            // Delta time is always the fixed frameTime scaled by timeScale, unlike Unity, which
            // measures the real length of each frame. Time.time, realtimeSinceStartup and the
            // number of FixedUpdate steps per frame therefore repeat exactly between runs.
            Time.deltaTime = frameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            RunDestroys();
            RunStarts();
            RunDestroys();
            fixedAccumulator += Time.deltaTime;
            float frameDelta = Time.deltaTime;
            // The number of fixed steps per frame is not limited here, unlike Unity, which caps
            // catch-up with Time.maximumDeltaTime.
            while (fixedAccumulator >= Time.fixedDeltaTime - 1e-6f)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Each("FixedUpdate");
                Physics.Step();
                RunDestroys();
            }
            Time.deltaTime = frameDelta;
            Each("Update");
            RunDestroys();
            RunCoroutines();
            Each("LateUpdate");
            RunDestroys();
            foreach (var cam in Object.FindObjectsOfType(typeof(Camera)).Cast<Camera>().Where(c => c.enabled).ToList())
                foreach (var b in Behaviours(cam.gameObject)) if (b.enabled) Invoke(b, "OnPreCull", null);
            guiDrawn.Clear();
            Each("OnGUI");
            RunDestroys();
            while (loads.Count > 0)
            {
                var (level, additive) = loads[0];
                loads.RemoveAt(0);
                LoadNow(level, additive);
            }
        }

        /// <summary>Sends OnApplicationPause to every active script, as when the app leaves the screen.</summary>
        public static void ApplicationPause(bool paused)
        {
            foreach (var g in scene.ToList())
                foreach (var b in Behaviours(g))
                    if (g.activeInHierarchy && b.awakened) Invoke(b, "OnApplicationPause", new object[] { paused });
        }
    }
}
