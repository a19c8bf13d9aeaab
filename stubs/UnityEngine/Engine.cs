// Stand-in for the Unity engine's player loop (UnityEngine): the scene's objects, the lifecycle
// messages sent by reflection, coroutines, InvokeRepeating, end-of-frame destroys and the clock.
// The example program drives it one frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<GameObject> Objects = new List<GameObject>();
        public static float time;
        public static int frameCount;
        /// <summary>
        /// The clock moves by this fixed step every frame, 1/targetFrameRate or 1/60 when none is
        /// set, whereas Unity measures real frame time.
        /// </summary>
        public static float deltaTime { get { return 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60); } }
        // Above zero while the scene or a prefab is being built: components then start as the
        // engine's serializer leaves them and no Awake is sent until the build ends.
        public static int Building;

        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<Action> nextFrame = new List<Action>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float resumeAt;
            public int resumeFrame;
            public string method;
            public float rate;
        }

        public static MethodInfo Method(Type type, string name)
        {
            string key = type.FullName + "." + name;
            MethodInfo m;
            if (!methods.TryGetValue(key, out m))
            {
                for (Type t = type; t != null && m == null; t = t.BaseType)
                {
                    m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                }
                methods[key] = m;
            }
            return m;
        }

        // Sends a message the way the engine does: a missing method is skipped and an exception is
        // logged without stopping the frame.
        public static void Send(MonoBehaviour b, string message, params object[] args)
        {
            MethodInfo m = Method(b.GetType(), message);
            if (m == null || m.GetParameters().Length != args.Length) return;
            Guard(() => m.Invoke(b, args));
        }

        public static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                Console.WriteLine("Exception: " + inner);
            }
        }

        static IEnumerable<GameObject> Tree(GameObject root)
        {
            yield return root;
            foreach (Transform child in root.transform)
                foreach (GameObject g in Tree(child.gameObject)) yield return g;
        }

        static IEnumerable<MonoBehaviour> Behaviours(IEnumerable<GameObject> objects)
        {
            return objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        }

        internal static void Awaken(GameObject root)
        {
            if (Building > 0 || !root.activeInHierarchy) return;
            foreach (MonoBehaviour b in Behaviours(Tree(root).Where(g => g.activeInHierarchy)))
            {
                if (b.awoken) continue;
                b.awoken = true;
                Send(b, "Awake");
            }
        }

        internal static void Disable(GameObject root)
        {
            if (!root.activeInHierarchy) return;
            foreach (MonoBehaviour b in Behaviours(Tree(root).Where(g => g.activeInHierarchy)))
                if (b.awoken && b.enabled) Send(b, "OnDisable");
        }

        internal static void Serialize(Component c)
        {
            // Only public fields are filled, and a null array stays null; Unity also fills private
            // fields marked SerializeField and gives a serialized array an empty one.
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (f.GetValue(c) != null || f.IsInitOnly) continue;
                Type t = f.FieldType;
                if (t == typeof(string)) f.SetValue(c, string.Empty);
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(t));
                else if (t.IsClass && !t.IsArray && t.IsSerializable && !typeof(Object).IsAssignableFrom(t))
                    f.SetValue(c, t.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(t) : FormatterServices.GetUninitializedObject(t));
            }
        }

        // Scene start: every Awake, then every Start, in the given script order (unlisted last).
        public static void StartScene(params Type[] order)
        {
            Func<MonoBehaviour, int> rank = b => { int i = Array.IndexOf(order, b.GetType()); return i < 0 ? order.Length : i; };
            List<MonoBehaviour> all = Behaviours(Objects.Where(g => g.activeInHierarchy)).OrderBy(rank).ToList();
            foreach (MonoBehaviour b in all)
            {
                if (b.awoken) continue;
                b.awoken = true;
                // No OnEnable follows Awake here or in Awaken, unlike Unity, which sends it to
                // each enabled behaviour right after its Awake.
                Send(b, "Awake");
            }
            foreach (MonoBehaviour b in all)
            {
                if (b.started || !b.enabled || !b.gameObject.activeInHierarchy) continue;
                b.started = true;
                Send(b, "Start");
            }
        }

        public static void NextFrame(Action action) { lock (nextFrame) nextFrame.Add(action); }

        public static void Destroy(Object o)
        {
            if (o != null && !destroyQueue.Contains(o)) destroyQueue.Add(o);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine r = new Routine { owner = owner, body = body };
            if (Step(r)) routines.Add(r);
            return new Coroutine();
        }

        internal static void InvokeRepeating(MonoBehaviour owner, string method, float delay, float rate)
        {
            routines.Add(new Routine { owner = owner, method = method, rate = rate, resumeAt = time + delay, resumeFrame = frameCount });
        }

        // Runs a coroutine to its next yield; false once it has ended.
        static bool Step(Routine r)
        {
            bool more = false;
            Guard(() => more = r.body.MoveNext());
            if (!more) return false;
            // Only a WaitForSeconds delays the routine; any other yielded value, a Coroutine
            // included, resumes it next frame, whereas Unity holds a routine that yields a
            // Coroutine until that one ends.
            WaitForSeconds wait = r.body.Current as WaitForSeconds;
            r.resumeAt = wait == null ? 0 : time + wait.seconds;
            r.resumeFrame = frameCount + 1;
            return true;
        }

        public static void Frame()
        {
            List<Action> actions;
            lock (nextFrame) { actions = nextFrame.ToList(); nextFrame.Clear(); }
            foreach (Action a in actions) Guard(a);

            List<MonoBehaviour> live = Behaviours(Objects.Where(g => g.activeInHierarchy)).ToList();
            foreach (MonoBehaviour b in live.Where(b => b.awoken && !b.started).ToList())
            {
                if (!b.enabled || !b.gameObject.activeInHierarchy) continue;
                b.started = true;
                Send(b, "Start");
            }
            foreach (MonoBehaviour b in live)
            {
                if (b.started && b.enabled && b.gameObject.activeInHierarchy) Send(b, "Update");
            }

            foreach (Routine r in routines.ToList())
            {
                if (!r.owner || !r.owner.gameObject.activeInHierarchy) { routines.Remove(r); continue; }
                if (frameCount < r.resumeFrame || time < r.resumeAt) continue;
                if (r.method != null)
                {
                    r.resumeAt += r.rate;
                    Send(r.owner, r.method);
                }
                else if (!Step(r)) routines.Remove(r);
            }

            DG.Tweening.DOTween.Update(deltaTime);

            foreach (Object o in destroyQueue.ToList()) Remove(o);
            destroyQueue.Clear();
            Input.EndFrame();
            time += deltaTime;
            frameCount++;
        }

        static void Remove(Object o)
        {
            GameObject go = o as GameObject;
            if (go == null)
            {
                // A component destroyed on its own gets no OnDestroy here; Unity sends OnDestroy
                // to such a MonoBehaviour once it has been awoken.
                o.destroyed = true;
                Component c = o as Component;
                if (c != null) c.gameObject.components.Remove(c);
                return;
            }
            if (go.destroyed) return;
            Disable(go);
            List<GameObject> tree = Tree(go).ToList();
            foreach (MonoBehaviour b in Behaviours(tree)) if (b.awoken) Send(b, "OnDestroy");
            foreach (GameObject g in tree)
            {
                g.destroyed = true;
                foreach (Component c in g.components) c.destroyed = true;
                Objects.Remove(g);
            }
            go.transform.Detach();
        }

        // Sends OnApplicationPause or OnApplicationQuit to every live behaviour.
        public static void Broadcast(string message)
        {
            foreach (MonoBehaviour b in Behaviours(Objects.Where(g => g.activeInHierarchy)))
                if (b.awoken) Send(b, message);
        }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
