// Stand-in for the Unity engine's built-in components and services (UnityEngine): camera,
// physics raycasts against box colliders, sprites, audio, particles, resources, input, player
// preferences, the application and the log. There is no renderer, audio device or GPU.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public static Camera main
        {
            get
            {
                GameObject g = Engine.Objects.FirstOrDefault(o => o.tag == "MainCamera" && o.activeInHierarchy);
                return g == null ? null : g.GetComponent<Camera>();
            }
        }
        public float aspect { get { return (float)Screen.width / Screen.height; } }
        float UnitsPerPixel { get { return 2f * orthographicSize / Screen.height; } }
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z + p.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 c = transform.position;
            return new Vector3((w.x - c.x) / UnitsPerPixel + Screen.width / 2f, (w.y - c.y) / UnitsPerPixel + Screen.height / 2f, w.z - c.z);
        }
        /// <summary>
        /// The ray always points along +z from the camera's plane, and the camera's rotation is
        /// ignored; Unity builds it from the camera's orientation.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 p)
        {
            Vector3 o = ScreenToWorldPoint(p);
            o.z = transform.position.z;
            return new Ray(o, Vector3.forward);
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        public Vector3 center;

        internal override void Added()
        {
            SpriteRenderer r = GetComponent<SpriteRenderer>();
            if (r != null && r.sprite != null)
            {
                size = r.sprite.bounds.size;
                center = r.sprite.bounds.center;
            }
        }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            return Raycast(ray.origin, ray.direction, out hit, maxDistance);
        }

        /// <summary>
        /// Only enabled BoxColliders are tested, as boxes aligned to the world axes whatever the
        /// object's rotation. Layers and other collider kinds are not considered.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
        {
            hit = new RaycastHit();
            bool found = false;
            foreach (GameObject g in Engine.Objects.Where(o => o.activeInHierarchy).ToList())
            {
                foreach (BoxCollider box in g.components.OfType<BoxCollider>())
                {
                    if (!box.enabled) continue;
                    Vector3 s = g.transform.lossyScale;
                    Vector3 c = g.transform.position + Vector3.Scale(s, box.center);
                    Vector3 half = Vector3.Scale(s, box.size) * 0.5f;
                    Vector3 min = c - Abs(half), max = c + Abs(half);
                    float t;
                    if (Inside(origin, min, max) || !Enter(origin, direction, min, max, out t) || t > maxDistance) continue;
                    if (found && t >= hit.distance) continue;
                    found = true;
                    hit.collider = box;
                    hit.distance = t;
                }
            }
            return found;
        }

        static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }

        static bool Inside(Vector3 p, Vector3 min, Vector3 max)
        {
            return p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y && p.z >= min.z && p.z <= max.z;
        }

        // Slab test: the distance along the ray at which it enters the box.
        static bool Enter(Vector3 o, Vector3 d, Vector3 min, Vector3 max, out float t)
        {
            float near = 0, far = float.MaxValue;
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, mins = { min.x, min.y, min.z }, maxs = { max.x, max.y, max.z };
            t = 0;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(ds[i]) < 1e-6f)
                {
                    if (os[i] < mins[i] || os[i] > maxs[i]) return false;
                    continue;
                }
                float a = (mins[i] - os[i]) / ds[i], b = (maxs[i] - os[i]) / ds[i];
                near = Math.Max(near, Math.Min(a, b));
                far = Math.Min(far, Math.Max(a, b));
                if (near > far) return false;
            }
            t = near;
            return true;
        }
    }

    public class Sprite : Object
    {
        public Bounds bounds;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class TextAsset : Object { }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop, whereas in Unity it turns false on its own when a
        /// non-looping clip ends.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    // There is no device: particles only keep their flag.
    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
    }

    public class ParticleEmitter : Component
    {
        public bool emit;
    }

    public static class Resources
    {
        static readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly Dictionary<GameObject, Func<GameObject>> builders = new Dictionary<GameObject, Func<GameObject>>();

        // The program that loads the game registers how each prefab is built.
        public static void RegisterPrefab(string path, Func<GameObject> builder)
        {
            GameObject prefab = new GameObject(path);
            Engine.Objects.Remove(prefab);
            prefabs[path] = prefab;
            builders[prefab] = builder;
        }

        internal static GameObject Build(GameObject prefab)
        {
            Engine.Building++;
            GameObject copy;
            try { copy = builders[prefab](); }
            finally { Engine.Building--; }
            Engine.Awaken(copy);
            return copy;
        }

        public static Object Load(string path)
        {
            GameObject prefab;
            return prefabs.TryGetValue(path, out prefab) ? prefab : null;
        }

        // Reads the PNG header for its size: 100 pixels a unit, pivot at the top-left corner.
        public static T Load<T>(string path) where T : Object
        {
            Sprite s;
            // Only sprites are made. Any T that is not Sprite gets null, and a missing file is
            // cached as null.
            if (!sprites.TryGetValue(path, out s))
            {
                string file = Path.Combine(Application.dataPath, "Resources", path + ".png");
                if (File.Exists(file))
                {
                    byte[] head = new byte[24];
                    using (FileStream f = File.OpenRead(file)) f.Read(head, 0, 24);
                    float w = (head[16] << 24 | head[17] << 16 | head[18] << 8 | head[19]) / 100f;
                    float h = (head[20] << 24 | head[21] << 16 | head[22] << 8 | head[23]) / 100f;
                    s = new Sprite { name = Path.GetFileName(path), bounds = new Bounds(new Vector3(w / 2, -h / 2, 0), new Vector3(w, h, 0)) };
                }
                sprites[path] = s;
            }
            return s as T;
        }

        public static void UnloadUnusedAssets() { }
    }

    public static class Screen
    {
        /// <summary>
        /// These are fixed, settable values here, where Unity's Screen gives the real display size
        /// as read-only properties.
        /// </summary>
        public static int width = 1080;
        public static int height = 1920;
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
        public static bool runInBackground;
        public static string dataPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Assets");
        public static string streamingAssetsPath { get { return Path.Combine(dataPath, "StreamingAssets"); } }
        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(dir))
                    dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "slidingblocks");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }
        /// <summary>
        /// This only prints the URL; Unity opens it on the device.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("open: " + url); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Input
    {
        public static readonly List<Touch> touches = new List<Touch>();
        public static readonly List<KeyCode> keysDown = new List<KeyCode>();
        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        internal static void EndFrame() { keysDown.Clear(); }
    }

    // Kept in a file in persistentDataPath: read at start, written by Save() and on quit.
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, string>();
                    if (File.Exists(FilePath))
                        foreach (string line in File.ReadAllLines(FilePath))
                        {
                            int tab = line.IndexOf('\t');
                            if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
                        }
                }
                return values;
            }
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static float GetFloat(string key, float defaultValue = 0)
        {
            string v;
            return Values.TryGetValue(key, out v) ? float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : defaultValue;
        }
        public static int GetInt(string key, int defaultValue = 0)
        {
            string v;
            // Every value is kept as text, so GetInt parses whatever was stored under the key and
            // throws if it is not a whole number. Unity returns the default for a key stored with
            // another type.
            return Values.TryGetValue(key, out v) ? int.Parse(v) : defaultValue;
        }
        public static string GetString(string key, string defaultValue = "")
        {
            string v;
            return Values.TryGetValue(key, out v) ? v : defaultValue;
        }
        public static void SetFloat(string key, float value) { Values[key] = value.ToString(System.Globalization.CultureInfo.InvariantCulture); }
        public static void SetInt(string key, int value) { Values[key] = value.ToString(); }
        public static void SetString(string key, string value) { Values[key] = value; }
        public static void Save()
        {
            File.WriteAllLines(FilePath, Values.Select(p => p.Key + "\t" + p.Value).ToArray());
        }
    }

    // The device's Java side: each call is printed and answered with a stand-in object.
    public class AndroidJavaObject : IDisposable
    {
        protected readonly string className;
        public AndroidJavaObject(string className) { this.className = className; }
        /// <summary>
        /// This only prints the call; no Java code runs.
        /// </summary>
        public void Call(string methodName, params object[] args)
        {
            Console.WriteLine("java: " + className + "." + methodName + "(" + string.Join(", ", args.Select(a => Convert.ToString(a)).ToArray()) + ")");
        }
        public void Dispose() { }
        public override string ToString() { return className; }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject
        {
            return (T)new AndroidJavaObject(className + "." + fieldName);
        }
        public void CallStatic(string methodName, params object[] args) { Call(methodName, args); }
        public T CallStatic<T>(string methodName, params object[] args) where T : AndroidJavaObject
        {
            Call(methodName, args);
            return (T)new AndroidJavaObject(className);
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILeaderboard { }
}
