// Stand-in for the Unity engine, not the engine itself: the player loop that the host drives one
// frame at a time, timed calls, copies and destruction of objects, scenes, time, input, saved
// preferences and quitting.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Encodings.Web;
using System.Text.Json;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FixedStep = 0.02f;
        // Every object of the loaded scene, in the order it was made.
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static bool loading;
        private static double now, fixedTime;
        private static long order;
        private sealed class Timer { public double due; public long order; public Object owner; public Action run; }
        private static readonly List<Timer> timers = new List<Timer>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        // Runs one frame: fixed steps of 0.02 s, Update, the calls that are due, LateUpdate.
        public static void Frame(float deltaTime = FixedStep)
        {
            SceneManager.LoadPending();
            now += deltaTime;
            Time.time = (float)now;
            Time.deltaTime = deltaTime;
            // Every script that is on gets its Start before any of this frame's updates; one that
            // comes on during the frame gets it just before its first update.
            foreach (var b in Scripts()) Start(b);
            while (fixedTime + FixedStep <= now + 1e-6)
            {
                fixedTime += FixedStep;
                Run("FixedUpdate");
            }
            Run("Update");
            foreach (var timer in timers.Where(t => t.due <= now + 1e-6).OrderBy(t => t.due).ThenBy(t => t.order).ToList())
            {
                if (!timers.Remove(timer) || timer.owner is not null && timer.owner.destroyed) continue;
                try { timer.run(); } catch (Exception e) { Report(e); }
            }
            Run("LateUpdate");
            Input.EndFrame();
        }

        // Forgets the scene, the time, the input and a pending quit, as at a new start of the program.
        public static void Reset()
        {
            Unload();
            now = fixedTime = 0;
            Time.time = Time.deltaTime = 0;
            Input.Reset();
            Application.quitRequested = false;
        }

        private static void Run(string phase)
        {
            foreach (var b in Scripts())
                if (b.isActiveAndEnabled)
                {
                    Start(b);
                    Call(b, phase);
                }
        }

        private static List<MonoBehaviour> Scripts() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        private static void Start(MonoBehaviour b)
        {
            if (b.started || !b.isActiveAndEnabled) return;
            b.started = true;
            Call(b, "Start");
        }

        // Calls a method by name, private ones included, with the int argument where it takes one.
        // An exception is written to standard error and the frame goes on, as in the engine.
        internal static void Call(Object target, string method, int argument = 0)
        {
            if (loading) return;
            var key = (target.GetType(), method);
            if (!methods.TryGetValue(key, out var m))
            {
                for (var type = target.GetType(); m == null && type != null; type = type.BaseType)
                    m = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == method && (x.GetParameters().Length == 0 ||
                            x.GetParameters().Length == 1 && x.GetParameters()[0].ParameterType == typeof(int)));
                methods[key] = m;
            }
            if (m == null) return;
            try { m.Invoke(target, m.GetParameters().Length == 1 ? new object[] { argument } : null); }
            catch (TargetInvocationException e) { Report(e.InnerException); }
        }

        private static void Report(Exception e) => Console.Error.WriteLine(e);

        internal static void Schedule(float delay, Object owner, Action run) =>
            timers.Add(new Timer { due = now + delay, order = order++, owner = owner, run = run });

        internal static void Cancel(Object owner) => timers.RemoveAll(t => ReferenceEquals(t.owner, owner));

        // Runs a coroutine to its next yield and resumes it after the wait, while its object is active.
        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            try { if (!routine.MoveNext()) return; }
            catch (Exception e) { Report(e); return; }
            float wait = routine.Current is WaitForSeconds w ? w.seconds : 0;
            Schedule(wait, owner, () => { if (owner.gameObject.activeInHierarchy) Step(owner, routine); });
        }

        internal static IEnumerable<GameObject> Tree(GameObject root) =>
            new[] { root }.Concat(root.transform.children.ToList().SelectMany(c => Tree(c.gameObject)));

        /// <summary>
        /// Only OnEnable is called here; Unity calls Awake before OnEnable on each newly loaded or
        /// instantiated script.
        /// </summary>
        internal static void Enable(IEnumerable<GameObject> tree)
        {
            foreach (var o in tree.ToList())
                if (o.activeInHierarchy)
                    foreach (var b in o.components.OfType<Behaviour>().ToList())
                        if (b.enabled) Call(b, "OnEnable");
        }

        /// <summary>
        /// Scripts here get OnDisable but never OnDestroy, unlike Unity, which calls OnDestroy on
        /// destroyed scripts whose object had been active.
        /// </summary>
        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject root)
            {
                var tree = Tree(root).ToList();
                foreach (var o in tree.Where(o => o.activeInHierarchy).ToList())
                    foreach (var b in o.components.OfType<Behaviour>().ToList())
                        if (b.enabled) Call(b, "OnDisable");
                root.transform.SetParent(null, false);
                foreach (var o in tree)
                {
                    o.destroyed = o.transform.destroyed = true;
                    o.components.ForEach(c => c.destroyed = true);
                    objects.Remove(o);
                }
            }
            else if (obj is Component c)
            {
                if (c is Behaviour b && b.isActiveAndEnabled) Call(b, "OnDisable");
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        internal static void Unload()
        {
            foreach (var o in objects.Where(o => o.transform.parent == null).ToList()) DestroyNow(o);
            timers.Clear();
        }

        // Copies an object with its children, components and their serialized field values into
        // the scene's root; references inside the copied tree point at the copies.
        internal static GameObject Clone(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            var pairs = new List<(Component from, Component to)>();
            bool wasLoading = loading;
            loading = true;
            var copy = CopyTree(original, null, map, pairs);
            foreach (var (from, to) in pairs)
                for (var type = from.GetType(); type != typeof(Component); type = type.BaseType)
                    foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly)
                            f.SetValue(to, Remap(f.GetValue(from), map));
            copy.name = original.name + "(Clone)";
            copy.transform.position = original.transform.position;
            copy.transform.rotation = original.transform.rotation;
            loading = wasLoading;
            Enable(Tree(copy));
            return copy;
        }

        private static GameObject CopyTree(GameObject from, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var to = new GameObject(from.name) { tag = from.tag, activeSelf = from.activeSelf };
            map[from] = to;
            map[from.transform] = to.transform;
            to.transform.SetParent(parent, false);
            to.transform.localPosition = from.transform.localPosition;
            to.transform.localRotation = from.transform.localRotation;
            foreach (var c in from.components)
            {
                var n = (Component)Activator.CreateInstance(c.GetType());
                n.gameObject = to;
                to.components.Add(n);
                map[c] = n;
                pairs.Add((c, n));
            }
            foreach (var child in from.transform.children.ToList()) CopyTree(child.gameObject, to.transform, map, pairs);
            return to;
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out var copy) ? copy : o;
            if (value is Array array)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list) copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        /// <summary>
        /// deltaTime keeps the frame's value even during FixedUpdate, while Unity returns the fixed
        /// step there.
        /// </summary>
        public static float deltaTime { get; internal set; }
    }

    /// <summary>
    /// Only these six keys exist here, unlike Unity's full KeyCode, so any other key name fails to
    /// parse.
    /// </summary>
    public enum KeyCode { LeftShift, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5 }

    // Input as state that the host sets; a key counts as pressed down in the frame after it goes down.
    public static class Input
    {
        private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>();
        private static readonly HashSet<int> mouseButtons = new HashSet<int>();
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 mousePosition { get; set; }

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
        /// <summary>
        /// An axis never set gives 0 here; Unity throws for an axis name that is not set up.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0;
        public static bool GetMouseButton(int button) => mouseButtons.Contains(button);

        public static void SetKey(KeyCode key, bool down)
        {
            if (!down) held.Remove(key);
            else if (held.Add(key)) pressed.Add(key);
        }
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
        public static void SetMouseButton(int button, bool down)
        {
            if (down) mouseButtons.Add(button);
            else mouseButtons.Remove(button);
        }

        internal static void EndFrame() => pressed.Clear();
        internal static void Reset()
        {
            held.Clear();
            pressed.Clear();
            mouseButtons.Clear();
            axes.Clear();
            mousePosition = Vector3.zero;
        }
    }

    public static class Application
    {
        // Set by Quit; the host stops when it sees it.
        public static bool quitRequested { get; internal set; }
        /// <summary>
        /// Quit only sets the flag, unlike Unity's player, which closes the application.
        /// </summary>
        public static void Quit() => quitRequested = true;
    }

    // Values kept in a plain JSON file, so that they last from one run to the next.
    public static class PlayerPrefs
    {
        private static string path = "playerprefs.json";
        private static Dictionary<string, object> values;
        private static readonly JsonSerializerOptions format = new JsonSerializerOptions
        { WriteIndented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        public static string FilePath { get => path; set { path = value; values = null; } }

        private static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (File.Exists(path))
                    foreach (var (key, v) in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path)))
                        values[key] = v.ValueKind == JsonValueKind.Number ? v.GetInt32() : v.GetString();
                return values;
            }
        }

        private static void Set(string key, object value)
        {
            if (Values.TryGetValue(key, out var old) && old.Equals(value)) return;
            Values[key] = value;
            // Each change is written to the file at once; Unity keeps changes in memory until
            // PlayerPrefs.Save or a normal quit.
            Save();
        }
        private static void Save() => File.WriteAllText(path, JsonSerializer.Serialize(Values, format));

        /// <summary>
        /// Only ints and strings are kept here, while Unity's PlayerPrefs also stores floats.
        /// </summary>
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static string GetString(string key) => Values.TryGetValue(key, out var v) && v is string s ? s : "";
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    // Loads a scene that the host has registered: the loaded scene's objects go and the scene is
    // built again at the start of the next frame, then its active scripts are enabled.
    public static class SceneManager
    {
        private static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        private static int active = -1, pending = -1;

        public static void Register(int buildIndex, Action build) => builders[buildIndex] = build;
        public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;
        public static Scene GetActiveScene() => new Scene { buildIndex = active };

        internal static void LoadPending()
        {
            if (pending < 0) return;
            active = pending;
            pending = -1;
            Engine.Unload();
            Engine.loading = true;
            try { builders[active](); }
            finally { Engine.loading = false; }
            Engine.Enable(Engine.objects);
        }
    }
}
