// Stand-in for the Unity engine (not Unity itself): time, input, settings, physics queries, and
// components that only keep their state (audio, animation, particles, rendering) for the scripts
// and the host to read.
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime;
    }

    public enum KeyCode { E, Escape, S, Space, W }

    /// <summary>The host sets what is held; the Down and Up queries compare with the frame before.</summary>
    public static class Input
    {
        static readonly HashSet<string> held = new HashSet<string>(), before = new HashSet<string>(), now = new HashSet<string>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 mousePosition;

        public static void SetButton(string buttonName, bool down) { if (down) held.Add(buttonName); else held.Remove(buttonName); }
        public static void SetKey(KeyCode key, bool down) => SetButton("key " + key, down);
        public static void SetMouseButton(int button, bool down) => SetButton("mouse " + button, down);
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        internal static void NextFrame()
        {
            before.Clear();
            before.UnionWith(now);
            now.Clear();
            now.UnionWith(held);
        }

        internal static void Clear()
        {
            held.Clear(); before.Clear(); now.Clear(); axes.Clear();
            mousePosition = new Vector3(0, 0, 0);
        }

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0;
        public static bool GetButton(string buttonName) => now.Contains(buttonName);
        public static bool GetButtonDown(string buttonName) => now.Contains(buttonName) && !before.Contains(buttonName);
        public static bool GetButtonUp(string buttonName) => !now.Contains(buttonName) && before.Contains(buttonName);
        public static bool GetKeyDown(KeyCode key) => GetButtonDown("key " + key);
        public static bool GetMouseButtonDown(int button) => GetButtonDown("mouse " + button);
    }

    public static class Screen
    {
        public static int width = 1920, height = 1080;
    }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible = true;
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
        /// <summary>Set by Quit, for the host to read.</summary>
        public static bool hasQuit;
        public static void Quit() => hasQuit = true;
    }

    public static class QualitySettings
    {
        public static int vSyncCount = 1;
    }

    /// <summary>Values kept in one plain file, path, one "key type value" line each.</summary>
    public static class PlayerPrefs
    {
        public static string path = "PlayerPrefs.txt";
        static Dictionary<string, object> values;

        static Dictionary<string, object> Values()
        {
            if (values != null) return values;
            values = new Dictionary<string, object>();
            if (File.Exists(path))
                foreach (string line in File.ReadAllLines(path))
                {
                    string[] p = line.Split('\t');
                    values[p[0]] = p[1] == "int" ? int.Parse(p[2], CultureInfo.InvariantCulture) : (object)float.Parse(p[2], CultureInfo.InvariantCulture);
                }
            return values;
        }

        static void Save()
        {
            var lines = new List<string>();
            foreach (var kv in values)
                lines.Add(kv.Key + "\t" + (kv.Value is int ? "int" : "float") + "\t" + ((System.IFormattable)kv.Value).ToString(null, CultureInfo.InvariantCulture));
            File.WriteAllLines(path, lines);
        }

        public static int GetInt(string key) => Values().TryGetValue(key, out object v) && v is int i ? i : 0;
        public static float GetFloat(string key) => Values().TryGetValue(key, out object v) && v is float f ? f : 0;
        public static void SetInt(string key, int value) { Values()[key] = value; Save(); }
        public static void SetFloat(string key, float value) { Values()[key] = value; Save(); }
        public static bool HasKey(string key) => Values().ContainsKey(key);
        public static void DeleteKey(string key) { Values().Remove(key); Save(); }
        public static void DeleteAll() { values = new Dictionary<string, object>(); File.Delete(path); }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
    }

    public static class Physics
    {
        /// <summary>The nearest enabled collider box on an active object; a box holding the origin is not hit.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            direction = direction * (1 / direction.magnitude);
            float best = maxDistance;
            foreach (Collider c in Engine.Colliders())
            {
                Vector3 min = c.min, max = c.max;
                if (Inside(origin.x, min.x, max.x) && Inside(origin.y, min.y, max.y) && Inside(origin.z, min.z, max.z)) continue;
                float near = 0, far = float.MaxValue;
                if (!Slab(origin.x, direction.x, min.x, max.x, ref near, ref far)
                    || !Slab(origin.y, direction.y, min.y, max.y, ref near, ref far)
                    || !Slab(origin.z, direction.z, min.z, max.z, ref near, ref far)
                    || near > best) continue;
                best = near;
                hitInfo = new RaycastHit { collider = c, point = origin + direction * near };
            }
            return hitInfo.collider != null;
        }

        static bool Inside(float v, float min, float max) => v > min && v < max;

        static bool Slab(float o, float d, float min, float max, ref float near, ref float far)
        {
            if (d == 0) return o >= min && o <= max;
            float t1 = (min - o) / d, t2 = (max - o) / d;
            near = System.Math.Max(near, System.Math.Min(t1, t2));
            far = System.Math.Min(far, System.Math.Max(t1, t2));
            return near <= far;
        }
    }

    /// <summary>The axis-aligned box of its transform: centred on position, sized by the world scale.</summary>
    public class Collider : Component
    {
        public bool enabled = true;
        Vector3 half
        {
            get { Vector3 s = transform.lossyScale; return new Vector3(System.Math.Abs(s.x), System.Math.Abs(s.y), System.Math.Abs(s.z)) * 0.5f; }
        }
        internal Vector3 min => transform.position - half;
        internal Vector3 max => transform.position + half;
    }

    public class BoxCollider : Collider { }
    public class MeshCollider : Collider { }
    public class CharacterController : Collider { }

    public class Material : Object { }
    public class Texture : Object { }
    public class AudioClip : Object { }

    public class MeshRenderer : Component
    {
        public bool enabled = true;
        public Rendering.ShadowCastingMode shadowCastingMode = Rendering.ShadowCastingMode.On;
        Material[] shared = new Material[1];
        public Material[] materials { get => (Material[])shared.Clone(); set => shared = (Material[])value.Clone(); }
        public Material material { get => shared[0]; set => shared[0] = value; }
    }

    public class LineRenderer : Component
    {
        Vector3[] positions = new Vector3[0];
        public float startWidth, endWidth;
        public int positionCount { get => positions.Length; set => System.Array.Resize(ref positions, value); }
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];
    }

    public class Light : Behaviour
    {
        public float range = 10;
    }

    public class Camera : Behaviour { }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1;
        public bool isPlaying { get; private set; }
        /// <summary>The last clip given to PlayOneShot, for the host to read.</summary>
        public AudioClip lastOneShot;
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip shot) => lastOneShot = shot;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && (bool)v;
        public float GetFloat(string name) => parameters.TryGetValue(name, out object v) ? (float)v : 0;
    }
}
