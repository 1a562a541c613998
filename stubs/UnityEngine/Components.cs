// Stand-in for Unity's built-in components (UnityEngine): legacy GUITexture/GUIText with hit
// tests on their screen rectangles, immediate-mode GUI that records what was drawn, cameras,
// audio, lights, renderers, materials and particles as plain state holders, and plain box-collider
// physics: raycasts and trigger enter/exit on overlap.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class AudioClip : Object { }

    public class Shader : Object
    {
        /// <summary>
        /// This stub always returns a new shader, even for an unknown name. Unity returns null when
        /// no shader has that name.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        public Shader shader;
        public Color color = Color.white;
    }

    public class GUIElement : Behaviour
    {
        /// <summary>The element's rectangle in screen pixels.</summary>
        public virtual Rect screenRect => new Rect(transform.position.x * Screen.width, transform.position.y * Screen.height, 0, 0);
        public bool HitTest(Vector2 p) => screenRect.Contains(p);
    }

    /// <summary>Placed by its pixel inset from the viewport point of its position (scale taken as zero).</summary>
    public class GUITexture : GUIElement
    {
        public Rect pixelInset;
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        public override Rect screenRect
        {
            get { Rect b = base.screenRect; return new Rect(b.x + pixelInset.x, b.y + pixelInset.y, pixelInset.width, pixelInset.height); }
        }
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

    /// <summary>Its rectangle is estimated from the text: 0.6 of the font size a character wide.</summary>
    public class GUIText : GUIElement
    {
        public string text = "";
        public Material material = new Material();
        public int fontSize = 16;
        public TextAnchor anchor = TextAnchor.UpperLeft;
        public Vector2 pixelOffset;
        public FontStyle fontStyle;
        public override Rect screenRect
        {
            get
            {
                Rect b = base.screenRect;
                float w = (text ?? "").Length * fontSize * 0.6f, h = fontSize;
                int a = (int)anchor;
                return new Rect(b.x + pixelOffset.x - w * (a % 3) / 2, b.y + pixelOffset.y - h * (2 - a / 3) / 2, w, h);
            }
        }
    }

    public class GUIStyle { }

    public static class GUI
    {
        public static void Box(Rect r, Texture image, GUIStyle style) => Player.guiDrawn.Add($"box {r.x:0} {r.y:0} {r.width:0} {r.height:0}");
    }

    public static class GUIUtility
    {
        public static void RotateAroundPivot(float angle, Vector2 pivot) => Player.guiDrawn.Add($"rotate {angle:0.#} {pivot.x:0} {pivot.y:0}");
    }

    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

    public class Camera : Behaviour
    {
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public Matrix4x4 projectionMatrix = Matrix4x4.Perspective(60, 1.6f, 0.3f, 1000);
        public Matrix4x4 worldToCameraMatrix
        {
            get { var flip = Matrix4x4.identity; flip.m22 = -1; return flip * transform.worldToLocalMatrix; }
        }
    }

    public class Skybox : Behaviour
    {
        public Material material;
    }

    public class AudioListener : Behaviour
    {
        public static bool pause;
    }

    public enum AudioRolloffMode { Logarithmic, Linear, Custom }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1, panStereo, spatialBlend, dopplerLevel = 1;
        public bool loop, playOnAwake = true, isPlaying;
        public AudioRolloffMode rolloffMode;
        public AudioClip lastOneShot;
        /// <summary>
        /// Once Play is called, isPlaying stays true in this stub. In Unity it turns false when a
        /// clip that does not loop ends.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void PlayOneShot(AudioClip c) => PlayOneShot(c, 1);
        public void PlayOneShot(AudioClip c, float volumeScale) { lastOneShot = c; }
    }

    public class Light : Behaviour { }
    public class LensFlare : Behaviour { }

    public class Renderer : Component
    {
        Material shared;
        bool instanced;
        public bool enabled = true;
        /// <summary>Size around the object's position.</summary>
        public Vector3 size = Vector3.one;
        public Bounds bounds => new Bounds(transform.position, size);
        public Material sharedMaterial { get => shared; set { shared = value; instanced = false; } }
        /// <summary>Reading it gives this renderer its own copy, as in Unity.</summary>
        public Material material
        {
            get
            {
                if (!instanced && shared) { shared = (Material)Player.Clone(shared); instanced = true; }
                return shared;
            }
            set { shared = value; instanced = true; }
        }
    }

    public class MeshRenderer : Renderer { }

    public enum RigidbodyInterpolation { None, Interpolate, Extrapolate }

    public class Rigidbody : Component
    {
        public RigidbodyInterpolation interpolation;
    }

    public class ParticleEmitter : Component { public Vector3 localVelocity; }
    public class ParticleSystem : Component { }
    public class ParticleAnimator : Component
    {
        public Color[] colorAnimation = new Color[5];
        public Vector3 force;
    }

    public class Collider : Component
    {
        public bool enabled = true, isTrigger;
        internal virtual Bounds worldBounds => new Bounds(transform.position, Vector3.zero);
    }

    /// <summary>Its world box is the axis-aligned box around the rotated local box.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
        internal override Bounds worldBounds
        {
            get
            {
                Vector3 min = Vector3.one * float.MaxValue, max = Vector3.one * float.MinValue;
                for (int i = 0; i < 8; i++)
                {
                    var corner = transform.TransformPoint(center + Vector3.Scale(size * 0.5f, new Vector3(i % 2 * 2 - 1, i / 2 % 2 * 2 - 1, i / 4 * 2 - 1)));
                    min = new Vector3(Math.Min(min.x, corner.x), Math.Min(min.y, corner.y), Math.Min(min.z, corner.z));
                    max = new Vector3(Math.Max(max.x, corner.x), Math.Max(max.y, corner.y), Math.Max(max.z, corner.z));
                }
                return new Bounds((min + max) * 0.5f, max - min);
            }
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
    }

    public static class Physics
    {
        public const int IgnoreRaycastLayer = 2;
        static Dictionary<Collider, HashSet<Collider>> touching = new Dictionary<Collider, HashSet<Collider>>();

        static IEnumerable<Collider> Colliders() =>
            Player.Objects.SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled);

        static bool Inside(Bounds b, Vector3 p) => Enumerable.Range(0, 3).All(a => Math.Abs(p[a] - b.center[a]) <= b.extents[a]);

        /// <summary>The nearest collider box the ray enters; boxes it starts inside and the Ignore Raycast layer are skipped.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
        {
            hit = new RaycastHit();
            Vector3 d = direction.normalized;
            float best = float.MaxValue;
            foreach (var c in Colliders().Where(c => c.gameObject.layer != IgnoreRaycastLayer))
            {
                // The ray is tested against the axis-aligned box around the collider, not the
                // rotated box that Unity tests.
                Bounds b = c.worldBounds;
                if (Inside(b, origin)) continue;
                float near = 0, far = maxDistance;
                bool miss = false;
                for (int a = 0; a < 3 && !miss; a++)
                {
                    float lo = b.center[a] - b.extents[a], hi = b.center[a] + b.extents[a];
                    if (Math.Abs(d[a]) < 1e-9f) { miss = origin[a] < lo || origin[a] > hi; continue; }
                    float t1 = (lo - origin[a]) / d[a], t2 = (hi - origin[a]) / d[a];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                    miss = near > far;
                }
                if (!miss && near < best)
                {
                    best = near;
                    hit = new RaycastHit { point = origin + d * near, distance = near, collider = c };
                }
            }
            return hit.collider != null;
        }

        static bool Overlap(Bounds a, Bounds b) => Enumerable.Range(0, 3).All(i => Math.Abs(a.center[i] - b.center[i]) <= a.extents[i] + b.extents[i]);

        /// <summary>After each fixed step: a body's collider that starts or stops overlapping another, one of them a trigger.</summary>
        internal static void Step()
        {
            var all = Colliders().ToList();
            var bodies = all.Where(c => c.gameObject.GetComponent(typeof(Rigidbody))).ToList();
            foreach (var body in touching.Keys.Where(k => !bodies.Contains(k)).ToList()) touching.Remove(body);
            foreach (var body in bodies)
            {
                if (!touching.TryGetValue(body, out var before)) touching[body] = before = new HashSet<Collider>();
                var now = all.Where(o => o.gameObject != body.gameObject && (o.isTrigger || body.isTrigger) && Overlap(body.worldBounds, o.worldBounds)).ToList();
                foreach (var o in now.Where(o => !before.Contains(o)).ToList()) { before.Add(o); Send(body, o, "OnTriggerEnter"); }
                foreach (var o in before.Where(o => !now.Contains(o)).ToList()) { before.Remove(o); Send(body, o, "OnTriggerExit"); }
            }
        }

        static void Send(Collider body, Collider other, string message)
        {
            // In this stub, disabled behaviours get no trigger message. Unity sends trigger events
            // to disabled MonoBehaviours too.
            foreach (var b in body.gameObject.components.OfType<MonoBehaviour>().ToList())
                if (body.gameObject.activeInHierarchy && b.enabled) Player.Invoke(b, message, new object[] { other });
            foreach (var b in other.gameObject.components.OfType<MonoBehaviour>().ToList())
                if (other.gameObject.activeInHierarchy && b.enabled) Player.Invoke(b, message, new object[] { body });
        }
    }
}
