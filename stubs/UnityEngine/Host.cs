// Stands in for the Unity engine's player loop, scenes, input, time, prefs and log; Host is what the start (play/) calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        internal static List<(MonoBehaviour owner, IEnumerator routine)> routines = new List<(MonoBehaviour, IEnumerator)>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<string> buildOrder = new List<string>();
        static bool loading;
        internal static object pendingScene;
        public static bool quit;

        // The live objects in the scenes, in creation order.
        public static IReadOnlyList<GameObject> Objects => objects;

        // A scene left out of the build is opened by name only.
        public static void AddScene(string name, Action build, bool inBuild = true)
        {
            scenes[name] = build;
            if (inBuild) buildOrder.Add(name);
        }

        public static GameObject Prefab(string name) => new GameObject(name, false);

        public static GameObject Child(GameObject parent, string name)
        {
            GameObject child = new GameObject(name, parent.inScene);
            child.transform.parent = parent.transform;
            parent.transform.children.Add(child.transform);
            return child;
        }

        // The keys held from the next frame on; a key not held before is down in that frame.
        public static void Hold(params KeyCode[] keys)
        {
            Input.pressed = new HashSet<KeyCode>(keys.Except(Input.held));
            Input.held = new HashSet<KeyCode>(keys);
        }

        // Every object not given to DontDestroyOnLoad goes; the scene is built, then woken.
        public static void Load(object scene)
        {
            // Objects go without OnDisable or OnDestroy here, unlike Unity, which sends both to
            // what a scene load removes.
            foreach (GameObject o in objects.Where(o => !Root(o).keep)) o.destroyed = true;
            objects.RemoveAll(o => o.destroyed);
            loading = true;
            scenes[scene is int index ? buildOrder[index] : (string)scene]();
            loading = false;
            foreach (GameObject o in objects.ToList()) Wake(o);
        }

        // For tests: every object goes, and nothing is held or pending.
        public static void Clear()
        {
            foreach (GameObject o in objects) o.destroyed = true;
            objects.Clear();
            doomed.Clear();
            routines.Clear();
            pendingScene = null;
            quit = false;
            Hold();
        }

        public static void Frame()
        {
            Physics2D.BeginFrame();
            foreach (MonoBehaviour b in Behaviours())
            {
                if (!b.started && Running(b))
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            foreach (MonoBehaviour b in Behaviours())
            {
                if (b.started && Running(b)) Send(b, "Update");
            }
            Physics2D.Step();
            List<(MonoBehaviour owner, IEnumerator routine)> running = routines;
            routines = new List<(MonoBehaviour, IEnumerator)>();
            // Each routine steps once a frame whatever it yields, unlike Unity, where
            // WaitForSeconds waits that long and WaitForEndOfFrame resumes later in the same
            // frame.
            foreach ((MonoBehaviour owner, IEnumerator routine) in running)
            {
                if (owner.Alive && routine.MoveNext()) routines.Add((owner, routine));
            }
            Sweep();
            if (pendingScene != null)
            {
                object scene = pendingScene;
                pendingScene = null;
                Load(scene);
                Sweep();
            }
            Input.pressed.Clear();
        }

        // The components of type T on the active objects in the scenes, in creation order.
        internal static IEnumerable<T> Active<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>();

        static List<MonoBehaviour> Behaviours() => objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();

        static bool Running(MonoBehaviour b) => b.awoken && b.enabled && b.gameObject.activeInHierarchy;

        static GameObject Root(GameObject o) => o.transform.parent is null ? o : Root(o.transform.parent.gameObject);

        static void Sweep()
        {
            foreach (GameObject o in doomed)
            {
                o.transform.parent?.children.Remove(o.transform);
                // Kill only marks the object and its children destroyed, with no OnDestroy, unlike
                // Unity's Destroy.
                Kill(o);
            }
            doomed.Clear();
            objects.RemoveAll(o => o.destroyed);
        }

        static void Kill(GameObject o)
        {
            o.destroyed = true;
            foreach (Transform child in o.transform.children) Kill(child.gameObject);
        }

        // Awake then OnEnable, once, for each component of an active object in a scene.
        internal static void Wake(GameObject o)
        {
            if (loading || !o.inScene || o.destroyed || !o.activeInHierarchy) return;
            foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
            {
                b.awoken = true;
                Send(b, "Awake");
                if (b.enabled) Send(b, "OnEnable");
            }
            foreach (Transform child in o.transform.children.ToList()) Wake(child.gameObject);
        }

        // Messages are found by name, private ones too; an exception in one is logged, as the engine does.
        internal static void Send(MonoBehaviour b, string message, object argument = null)
        {
            if (!messages.TryGetValue((b.GetType(), message), out MethodInfo method))
            {
                for (Type t = b.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType) method = t.GetMethod(message, Members);
                messages[(b.GetType(), message)] = method;
            }
            try
            {
                method?.Invoke(b, method.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }

        internal static void SendAll(GameObject o, string message, object argument)
        {
            foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToList()) Send(b, message, argument);
        }

        static IEnumerable<FieldInfo> Fields(Type t) => t == typeof(Object) ? Enumerable.Empty<FieldInfo>() : t.GetFields(Members).Concat(Fields(t.BaseType));

        // As the serializer leaves them: a public or [SerializeField] List<> field is never null.
        internal static void Serialize(Component c)
        {
            foreach (FieldInfo f in Fields(c.GetType()))
            {
                if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>) && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && f.GetValue(c) == null)
                {
                    f.SetValue(c, Activator.CreateInstance(f.FieldType));
                }
            }
        }

        // The clone's fields that point into the original's hierarchy point into the clone's.
        internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = Copy(original, null, map);
            clone.name = original.name + "(Clone)";
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            foreach (Component c in map.Values.OfType<Component>())
            {
                foreach (FieldInfo f in Fields(c.GetType()))
                {
                    if (f.GetValue(c) is Object value && map.TryGetValue(value, out Object inner)) f.SetValue(c, inner);
                }
            }
            Wake(clone);
            return clone;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(original.name, true) { tag = original.tag, layer = original.layer, active = original.active };
            map[original] = copy;
            map[original.transform] = copy.transform;
            copy.transform.position = original.transform.position;
            copy.transform.rotation = original.transform.rotation;
            if (parent is not null)
            {
                copy.transform.parent = parent;
                parent.children.Add(copy.transform);
            }
            foreach (Component c in original.components.Skip(1))
            {
                Component k = c.Copy();
                k.gameObject = copy;
                copy.components.Add(k);
                map[c] = k;
            }
            foreach (Transform child in original.transform.children) Copy(child.gameObject, copy.transform, map);
            return copy;
        }
    }

    /// <summary>
    /// Only a few keys exist here, numbered from 0 in order; Unity's KeyCode values follow
    /// character codes, with A being 97.
    /// </summary>
    public enum KeyCode
    {
        None,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        UpArrow, DownArrow, RightArrow, LeftArrow,
        RightShift, LeftShift, Space, Return, Escape
    }

    public static class Input
    {
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>();

        public static bool anyKey => held.Count > 0;

        public static bool GetKey(KeyCode key) => held.Contains(key);

        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
    }

    public static class Time
    {
        /// <summary>
        /// Always 1/60 of a second, unlike Unity, where deltaTime is the time the last frame took.
        /// </summary>
        public static float deltaTime => 1 / 60f;
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1920 by 1080, unlike Unity, which reports the real window size.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Holds ints only, in memory for one run; Unity's PlayerPrefs also keep floats and strings
        /// and save them between runs.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static void DeleteAll() => ints.Clear();

        public static bool HasKey(string key) => ints.ContainsKey(key);

        public static int GetInt(string key) => ints.TryGetValue(key, out int value) ? value : 0;

        public static void SetInt(string key, int value) => ints[key] = value;
    }

    public static class Application
    {
        /// <summary>
        /// Only sets the flag, which ends Program's input loop and cuts a hold short; Unity quits
        /// the player.
        /// </summary>
        public static void Quit() => Host.quit = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogError(object message) => Console.WriteLine("error: " + message);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }
}

namespace UnityEngine.SceneManagement
{
    // The load takes effect at the end of the frame.
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Host.pendingScene = sceneBuildIndex;

        public static void LoadScene(string sceneName) => Host.pendingScene = sceneName;
    }
}
