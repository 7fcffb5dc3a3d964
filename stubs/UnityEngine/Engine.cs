// Stand-in for the Unity engine's player loop and scene (Engine is the host's handle on it), with
// its Time, Debug, Application, PlayerPrefs, Input and SceneManagement: not the engine itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>The host drives the frames; objects built inside Build wake when it ends, as a loaded scene does.</summary>
    public static class Engine
    {
        public const float frameTime = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Object obj, float at)> destroys = new List<(Object, float)>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static bool building;
        static float fixed_time;
        static double clock;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal class Invocation
        {
            public MonoBehaviour owner; public string method; public float at, repeat;
            public Invocation(MonoBehaviour owner, string method, float at, float repeat) { this.owner = owner; this.method = method; this.at = at; this.repeat = repeat; }
        }

        internal class Routine
        {
            public MonoBehaviour owner; public IEnumerator routine; public float? at;
            public Routine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }
        }

        /// <summary>A GameObject held outside the scene, for Instantiate to copy.</summary>
        public static GameObject Prefab(string name)
        {
            GameObject g = new GameObject(name, false);
            g.transform = g.AddComponent<Transform>();
            return g;
        }

        public static void Build(Action build)
        {
            building = true;
            try { build(); } finally { building = false; }
            foreach (GameObject g in objects.Where(o => !o.transform.parent).ToArray()) Activate(g, true);
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Max(1, Mathf.RoundToInt(seconds / frameTime)); i++) Frame();
        }

        public static void Frame()
        {
            Time.deltaTime = frameTime * Time.timeScale;
            Time.time = (float)(clock += Time.deltaTime);
            foreach (MonoBehaviour b in Running()) if (!b.started && b.live) { b.started = true; Call(b, "Start"); }
            for (fixed_time += Time.deltaTime; fixed_time >= Time.fixedDeltaTime - 1e-5f; fixed_time -= Time.fixedDeltaTime)
            {
                Message(Running(), "FixedUpdate");
                Physics2D.Step();
            }
            Message(Running(), "Update");
            foreach (Invocation i in invokes.ToArray())
            {
                if (!i.owner) invokes.Remove(i);
                else if (i.at <= Time.time + 1e-4f && invokes.Contains(i))
                {
                    if (i.repeat > 0f) i.at += i.repeat; else invokes.Remove(i);
                    Call(i.owner, i.method);
                }
            }
            foreach (Routine r in routines.ToArray())
            {
                if (!r.owner) routines.Remove(r);
                else if (routines.Contains(r) && r.owner.gameObject.activeInHierarchy && (r.at == null || r.at <= Time.time + 1e-4f))
                {
                    routines.Remove(r);
                    Step(r);
                }
            }
            Message(Running(), "LateUpdate");
            Camera.CheckVisibility();
            foreach (var d in destroys.Where(d => d.at <= Time.time + 1e-4f).ToArray()) { destroys.Remove(d); Kill(d.obj); }
            SceneManager.Finish();
            Input.EndFrame();
        }

        internal static IEnumerable<GameObject> Live() { return objects.Where(g => g.activeInHierarchy).ToArray(); }
        static MonoBehaviour[] Running() { return Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.live).ToArray(); }
        static void Message(MonoBehaviour[] all, string name) { foreach (MonoBehaviour b in all) if (b.live) Call(b, name); }

        internal static void Step(Routine r)
        {
            if (!r.routine.MoveNext()) return;
            r.at = r.routine.Current is WaitForSeconds w ? Time.time + w.seconds : (float?)null;
            routines.Add(r);
        }

        internal static void Wake(MonoBehaviour m)
        {
            if (!m.awoken) { m.awoken = true; Call(m, "Awake"); }
            if (m.enabled && !m.live && m) { m.live = true; Call(m, "OnEnable"); }
        }

        internal static void Sleep(MonoBehaviour m)
        {
            if (m.live) { m.live = false; Call(m, "OnDisable"); }
        }

        internal static void Activate(GameObject g, bool on)
        {
            if (!g.activeSelf || !g.inScene || building) return;
            foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToArray()) if (on) Wake(m); else Sleep(m);
            foreach (Transform c in g.transform.children.ToArray()) Activate(c.gameObject, on);
        }

        /// <summary>Sends a message to every MonoBehaviour of an active object, with no error when none receives it.</summary>
        internal static void Dispatch(GameObject g, string name, object arg)
        {
            if (g && g.activeInHierarchy) foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToArray()) Call(m, name, arg);
        }

        /// <summary>Calls a message method, private or inherited, with the value when it takes one; false when there is none.</summary>
        internal static bool Call(MonoBehaviour m, string name, object arg = null)
        {
            if (!methods.TryGetValue((m.GetType(), name), out MethodInfo mi))
            {
                for (Type t = m.GetType(); mi == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    mi = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                methods[(m.GetType(), name)] = mi;
            }
            if (mi == null) return false;
            if (!m) return true;
            try { mi.Invoke(m, mi.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
            return true;
        }

        internal static void Kill(Object o)
        {
            if (!o) return;
            if (o is GameObject g)
            {
                foreach (Transform c in g.transform.children.ToArray()) Kill(c.gameObject);
                foreach (Component c in g.components.ToArray()) Kill(c);
                if (g.transform.parent) g.transform.parent.children.Remove(g.transform);
                objects.Remove(g);
            }
            else if (o is Component c)
            {
                if (c is MonoBehaviour m && m.awoken) Call(m, "OnDestroy");
                c.gameObject.components.Remove(c);
            }
            o.destroyed = true;
        }

        internal static void Clear()
        {
            foreach (GameObject g in objects.Where(o => !o.transform.parent).ToArray()) Kill(g);
            destroys.Clear(); invokes.Clear(); routines.Clear();
        }

        /// <summary>A deep copy: children and components, fields copied, references inside the copy pointed at the copies.</summary>
        internal static GameObject Copy(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            GameObject[] olds = original.Tree().ToArray();
            foreach (GameObject g in olds)
            {
                map[g] = new GameObject(g.name + (g == original ? "(Clone)" : ""), false) { tag = g.tag, layer = g.layer, activeSelf = g.activeSelf };
                foreach (Component c in g.components) map[c] = c.Clone();
            }
            foreach (GameObject g in olds)
            {
                GameObject n = (GameObject)map[g];
                n.transform = (Transform)map[g.transform];
                foreach (Component c in g.components)
                {
                    Component k = (Component)map[c];
                    for (Type t = k.GetType(); t != typeof(Object); t = t.BaseType)
                        foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                            f.SetValue(k, CopyValue(f.GetValue(k), map));
                    if (k is MonoBehaviour m) m.awoken = m.live = m.started = false;
                    n.components.Add(k);
                }
            }
            GameObject root = (GameObject)map[original];
            root.transform.SetParent(null);
            root.transform.position = position;
            root.transform.rotation = rotation;
            foreach (GameObject g in olds) { GameObject n = (GameObject)map[g]; n.inScene = true; objects.Add(n); }
            Activate(root, true);
            return root;
        }

        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out Object copy) ? copy : o;
            if (v is UnityEvent e) return e.Copy(x => CopyValue(x, map));
            if (v is Array a)
            {
                Array n = (Array)a.Clone();
                for (int i = 0; i < n.Length; i++) n.SetValue(CopyValue(n.GetValue(i), map), i);
                return n;
            }
            if (v is IList l)
            {
                IList n = (IList)Activator.CreateInstance(v.GetType());
                foreach (object x in l) n.Add(CopyValue(x, map));
                return n;
            }
            if (v is IDictionary d) return Activator.CreateInstance(v.GetType(), d);
            return v;
        }
    }

    public static class Time
    {
        public static float deltaTime, time, fixedDeltaTime = 0.02f, timeScale = 1f;
    }

    public static class Debug
    {
        /// <summary>Everything logged, for the host to read; echo writes it to the console as well.</summary>
        public static readonly List<string> logged = new List<string>();
        public static bool echo = true;

        public static void Log(object message)
        {
            logged.Add(message + "");
            if (echo) Console.WriteLine(message);
        }

        public static void LogError(object message) { Log("Error: " + message); }
    }

    public static class Application
    {
        public static event Action quitting;
        public static void Quit() { quitting?.Invoke(); }
    }

    /// <summary>Kept in PlayerPrefs.txt in the working folder, one key, type and value a line.</summary>
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";
        static Dictionary<string, object> prefs;

        static Dictionary<string, object> Prefs
        {
            get
            {
                if (prefs == null)
                {
                    prefs = new Dictionary<string, object>();
                    if (File.Exists(file))
                        foreach (string[] p in File.ReadAllLines(file).Select(l => l.Split('\t')))
                            prefs[p[0]] = p[1] == "i" ? int.Parse(p[2]) : (object)p[2];
                }
                return prefs;
            }
        }

        static void Set(string key, object value)
        {
            Prefs[key] = value;
            File.WriteAllLines(file, Prefs.Select(p => p.Key + "\t" + (p.Value is int ? "i" : "s") + "\t" + p.Value));
        }

        public static int GetInt(string key, int defaultValue = 0) { return Prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return Prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static void DeleteAll() { Prefs.Clear(); File.Delete(file); }
    }

    public enum KeyCode { None, Return, Space, LeftControl }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    /// <summary>Fed by the host: axes and held keys stay until changed; a press, click or touch lasts one frame.</summary>
    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<string> downs = new HashSet<string>();
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        public static readonly List<Touch> touches = new List<Touch>();

        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }
        public static bool GetButtonDown(string buttonName) { return downs.Contains(buttonName); }
        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return downs.Contains(key.ToString()); }
        public static bool GetMouseButtonDown(int button) { return downs.Contains("mouse " + button); }
        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return touches[index]; }

        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
        /// <summary>A button, a key's name or "mouse 0", down for the next frame.</summary>
        public static void Press(string name) { downs.Add(name); }
        public static void SetKey(KeyCode key, bool down) { if (down) { held.Add(key); downs.Add(key.ToString()); } else held.Remove(key); }
        internal static void EndFrame() { downs.Clear(); touches.Clear(); }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public enum LoadSceneMode { Single }

    /// <summary>A load happens at the end of the frame: the scene's objects go, and sceneLoaded lets the host build the new one.</summary>
    public static class SceneManager
    {
        static string pending;
        static Scene active = new Scene { name = "" };
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static void LoadScene(string sceneName) { pending = sceneName; }
        public static Scene GetActiveScene() { return active; }

        internal static void Finish()
        {
            if (pending == null) return;
            active = new Scene { name = pending };
            pending = null;
            Engine.Clear();
            Engine.Build(() => sceneLoaded?.Invoke(active, LoadSceneMode.Single));
        }
    }
}
