// Stand-in for the Unity engine's object model (UnityEngine): Object with Unity's null rules,
// GameObject, Component, Transform, Behaviour, MonoBehaviour with coroutines, Instantiate as a
// deep copy of the object tree, Destroy and FindObjectsOfType. The frame loop is in Player.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static implicit operator bool(Object o) => !Dead(o);
        public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object u ? this == u : o == null && Dead(this);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        internal Object ShallowCopy() => (Object)MemberwiseClone();

        public static void Destroy(Object o) => Destroy(o, 0);
        public static void Destroy(Object o, float t) { if (o) Player.ScheduleDestroy(o, t); }
        public static void DontDestroyOnLoad(Object o)
        {
            GameObject go = o as GameObject ?? (o as Component)?.gameObject;
            // Marks the root of whatever tree the object sits in; Unity applies DontDestroyOnLoad
            // only to root objects and warns when it is given a child.
            if (go) go.transform.root.gameObject.keep = true;
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Player.Clone(original);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = (T)Player.Clone(original);
            Transform t = (copy as GameObject)?.transform ?? (copy as Component)?.transform;
            if (t) { t.position = position; t.rotation = rotation; }
            return copy;
        }

        /// <summary>Components of that type on active objects, as an array of that type.</summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = Player.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(type.IsInstanceOfType).ToList();
            var array = System.Array.CreateInstance(type, found.Count);
            for (int i = 0; i < found.Count; i++) array.SetValue(found[i], i);
            return (Object[])array;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true, keep, isAsset;
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            Player.Register(this);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => activeSelfFlag;
        public bool activeInHierarchy => activeSelfFlag && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (value != activeSelfFlag) Player.SetActive(this, value);
        }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            Player.ComponentAdded(c);
            return c;
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);
        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
        public Component[] GetComponents(Type type) => components.Where(type.IsInstanceOfType).ToArray();

        public void SendMessage(string method) => SendMessage(method, null);
        public void SendMessage(string method, object value)
        {
            if (!activeInHierarchy) return;
            bool received = false;
            foreach (var b in components.OfType<MonoBehaviour>().ToList())
                received |= Player.Invoke(b, method, value == null ? null : new[] { value });
            if (!received) Debug.LogError("SendMessage " + method + " has no receiver!");
        }

        public static GameObject Find(string name) => Player.scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public bool CompareTag(string t) => gameObject.tag == t;
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public Component GetComponent(string type) => gameObject.GetComponent(type);
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public void SendMessage(string method) => gameObject.SendMessage(method);
        public void SendMessage(string method, object value) => gameObject.SendMessage(method, value);
    }

    public enum Space { World, Self }

    public sealed class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (worldPositionStays) parent = p;
            else SetParentLocal(p);
        }

        internal void SetParentLocal(Transform p)
        {
            parentTransform?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);
        }

        public Transform root => parentTransform == null ? this : parentTransform.root;
        /// <summary>
        /// Walks a copy of the child list taken at the start, so children added or removed during
        /// the loop do not change it; Unity's enumerator reads the live children by index.
        /// </summary>
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
        /// <summary>
        /// Matches only direct children by exact name; Unity's Transform.Find also accepts a
        /// slash-separated path into deeper children.
        /// </summary>
        public Transform FindChild(string n) => children.FirstOrDefault(c => c.name == n);

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition);
            set => localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
        public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
        public Vector3 up => rotation * Vector3.up;

        public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale, l = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(l.x / s.x, l.y / s.y, l.z / s.z);
        }
        Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);
        public Matrix4x4 worldToLocalMatrix => Matrix4x4.TRS(position, rotation, lossyScale).inverse;

        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z), Space.Self);
        public void Rotate(float x, float y, float z, Space space) => Rotate(new Vector3(x, y, z), space);
        public void Rotate(Vector3 euler) => Rotate(euler, Space.Self);
        public void Rotate(Vector3 euler, Space space)
        {
            if (space == Space.Self) localRotation = localRotation * Quaternion.Euler(euler);
            else rotation = Quaternion.Euler(euler) * rotation;
        }
        public void Translate(float x, float y, float z) => Translate(x, y, z, Space.Self);
        public void Translate(float x, float y, float z, Space space)
        {
            Vector3 v = new Vector3(x, y, z);
            position += space == Space.Self ? rotation * v : v;
        }
        public void LookAt(Transform target) => LookAt(target.position, Vector3.up);
        public void LookAt(Vector3 target) => LookAt(target, Vector3.up);
        public void LookAt(Vector3 target, Vector3 up) { if ((target - position).sqrMagnitude > 0) rotation = Quaternion.LookRotation(target - position, up); }
    }

    public class Behaviour : Component
    {
        bool enabledFlag = true;
        public bool enabled
        {
            get => enabledFlag;
            set
            {
                if (value == enabledFlag) return;
                enabledFlag = value;
                Player.EnabledChanged(this);
            }
        }
        public bool isActiveAndEnabled => enabledFlag && gameObject.activeInHierarchy;
    }

    public class AddComponentMenu : Attribute
    {
        /// <summary>
        /// The menu path is ignored here; in Unity it places the script in the editor's Add
        /// Component menu.
        /// </summary>
        public AddComponentMenu(string menu) { }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal Coroutine waiting;
        internal float waitUntil;
        internal int lastFrame = -1;
        internal bool done;
    }

    public class MonoBehaviour : Behaviour
    {
        internal List<Coroutine> coroutines = new List<Coroutine>();
        internal bool awakened, started;

        public static void print(object message) => Debug.Log(message);

        /// <summary>Runs at once up to the first yield, like Unity.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine();
            c.stack.Push(routine);
            c.lastFrame = Time.frameCount;
            coroutines.Add(c);
            Player.Step(c);
            return c;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Player.Output("log", message?.ToString() ?? "Null");
        public static void LogError(object message) => Player.Output("error", message?.ToString() ?? "Null");
    }
}
