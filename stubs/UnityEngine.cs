/*
 * Stand-in for the game engine's API (UnityEngine), not the engine: only the members the scripts in
 * src/ and the example call, kept plain. The run loop, physics and scene loading are in Engine.cs.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => !a || !b ? !a && !b : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && !this;
        public override int GetHashCode() => base.GetHashCode();

        public static T Instantiate<T>(T original) where T : Object => Engine.Clone(original, null);
        /// <summary>
        /// Places the clone at position but ignores rotation, which Unity applies to the new
        /// object.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Engine.Clone(original, position);
        public static void Destroy(Object obj) => Engine.Destroy(obj);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal bool active = true;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.roots.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            Engine.Wake(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            Engine.Wake(this);
            return component;
        }

        public bool CompareTag(string tag) => this.tag == tag;
        public static GameObject Find(string name) => Engine.ActiveObjects().FirstOrDefault(g => g.name == name);
        public static GameObject FindGameObjectWithTag(string tag) => Engine.ActiveObjects().FirstOrDefault(g => g.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        private Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            // World position is the parent's position plus localPosition, ignoring the parent's
            // rotation and scale, which Unity's Transform applies.
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        public Transform parent { get => parentTransform; set => SetParent(value); }
        public int childCount => children.Count;

        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            if (parentTransform == null) Engine.roots.Remove(gameObject);
            else parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (newParent == null) Engine.roots.Add(gameObject);
            else newParent.children.Add(this);
            position = world;
        }

        public Transform GetChild(int index) => children[index];
        public Transform FindChild(string name) => children.FirstOrDefault(c => c.gameObject.name == name);
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 one => new Vector2(1, 1);
        public float magnitude => (float)Math.Sqrt(x * x + y * y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static float Distance(Vector2 a, Vector2 b) => (a - b).magnitude;

        public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
        {
            float distance = Distance(current, target);
            if (distance <= maxDistanceDelta || distance == 0) return target;
            return new Vector2(current.x + (target.x - current.x) / distance * maxDistanceDelta, current.y + (target.y - current.y) / distance * maxDistanceDelta);
        }

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", x, y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 one => new Vector3(1, 1, 1);
        public float sqrMagnitude => x * x + y * y + z * z;
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public record struct Color(float r, float g, float b, float a)
    {
        public static Color red => new Color(1, 0, 0, 1);
        public static Color white => new Color(1, 1, 1, 1);
    }

    public struct Bounds
    {
        public Vector3 center, size;
    }

    public struct LayerMask { }

    public enum KeyCode { Space, Alpha1, H, R }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
        public static float Clamp(float value, float min, float max) => Math.Min(Math.Max(value, min), max);
    }

    public static class Random
    {
        private static System.Random random = new System.Random();
        public static float value => (float)random.NextDouble();
        public static float Range(float min, float max) => min + value * (max - min);
        public static void InitState(int seed) => random = new System.Random(seed);
    }

    public static class Time
    {
        /// <summary>The stand-in runs frames of a fixed step; deltaTime is that step scaled.</summary>
        public static float fixedStep = 1f / 60;
        public static float timeScale = 1;
        public static float time;
        public static float deltaTime => fixedStep * timeScale;
    }

    public static class Input
    {
        private static readonly HashSet<string> pressed = new HashSet<string>();
        public static Vector3 acceleration;

        /// <summary>Stand-in only: a key (KeyCode name) or button pressed for the coming frame.</summary>
        public static void Press(string key) => pressed.Add(key);
        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key.ToString());
        public static bool GetButtonDown(string buttonName) => pressed.Contains(buttonName);
        internal static void EndFrame() => pressed.Clear();
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed portrait size, where Unity reports the real screen or window.
        /// </summary>
        public static int width = 1080;
        public static int height = 1920;
    }

    public static class Application
    {
        /// <summary>
        /// The program's base directory, where Unity in the editor gives the project's Assets
        /// folder.
        /// </summary>
        public static string dataPath = Path.TrimEndingDirectorySeparator(AppContext.BaseDirectory);
        public static int loadedLevel => Engine.sceneIndex;
        public static void LoadLevel(int index) => Engine.pendingScene = index;
        public static void LoadLevel(string name) => Engine.pendingScene = Engine.SceneIndex(name);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>Saved in a plain file of key, tab, value lines; written by Save.</summary>
    public static class PlayerPrefs
    {
        private static string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        private static Dictionary<string, string> prefs;

        private static Dictionary<string, string> Prefs => prefs ??= File.Exists(path)
            ? File.ReadAllLines(path).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        /// <summary>Stand-in only: reads the saved values from another file, as a new start does.</summary>
        public static void Open(string file)
        {
            path = file;
            prefs = null;
        }

        public static int GetInt(string key, int defaultValue = 0) => Prefs.TryGetValue(key, out string v) ? int.Parse(v) : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => Prefs.TryGetValue(key, out string v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        public static void SetInt(string key, int value) => Prefs[key] = value.ToString();
        public static void SetFloat(string key, float value) => Prefs[key] = value.ToString(CultureInfo.InvariantCulture);
        public static void DeleteAll() => Prefs.Clear();
        public static void Save() => File.WriteAllLines(path, Prefs.Select(p => p.Key + "\t" + p.Value));
    }

    /// <summary>Prefabs registered by path; a sprite path gives a blank placeholder sprite, a text
    /// path the JSON file under the build's Resources folder.</summary>
    public static class Resources
    {
        private static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>
        /// Unity has no Register; there Load finds assets in the project's Resources folders.
        /// </summary>
        public static void Register(string path, GameObject prefab) => assets[path] = Engine.Prefab(prefab);

        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T) == typeof(Sprite)) return (T)(Object)new Sprite { name = path };
            // A missing file throws here, where Unity's Load returns null.
            if (typeof(T) == typeof(TextAsset)) return (T)(Object)new TextAsset { text = File.ReadAllText(Application.dataPath + "/Resources/" + path + ".json") };
            return assets.TryGetValue(path, out Object asset) ? asset as T : null;
        }
    }

    public class Sprite : Object { }

    public class TextAsset : Object
    {
        public string text;
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Vector2 size = Vector2.one;
        /// <summary>
        /// Bounds come from size times localScale, not from the sprite's own size as in Unity.
        /// </summary>
        public Bounds bounds => new Bounds { center = transform.position, size = new Vector3(size.x * transform.localScale.x, size.y * transform.localScale.y) };
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public float aspect => (float)Screen.width / Screen.height;
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public class Animator : Behaviour
    {
        public string lastTrigger;
        /// <summary>
        /// Only records the trigger name; no animation state changes, unlike Unity's Animator.
        /// </summary>
        public void SetTrigger(string name) => lastTrigger = name;
    }

    public class AudioSource : Behaviour
    {
        public float pitch = 1;
        /// <summary>
        /// Unlike Unity's read-only isPlaying, this field is set directly and stays true until
        /// Pause or Stop, since no clip ever plays out.
        /// </summary>
        public bool isPlaying;
        public void Play() => isPlaying = true;
        public void UnPause() => isPlaying = true;
        public void Pause() => isPlaying = false;
        public void Stop() => isPlaying = false;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool isKinematic;
        public float gravityScale = 1;
        internal readonly HashSet<Collider2D> contacts = new HashSet<Collider2D>();
        internal readonly HashSet<Collider2D> triggers = new HashSet<Collider2D>();
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }
}
