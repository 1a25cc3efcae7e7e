// Stand-in for the Unity engine: the player loop, scenes, time, input, PlayerPrefs and the application.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    // What the Unity player does for a host program: scenes in build order, frames and input.
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static readonly List<Event> events = new List<Event>();
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static bool building;
        internal static int frame;
        internal static string pending;
        internal static int activeScene = -1;
        static Vector2 mouse;

        public static IReadOnlyList<GameObject> Objects => objects;
        public static List<DrawItem> DrawList { get; private set; } = new List<DrawItem>();
        public static bool QuitRequested { get; internal set; }

        public static void Reset(string playerPrefsFile)
        {
            foreach (var c in objects.SelectMany(g => g.components.Append<Object>(g))) c.destroyed = true;
            objects.Clear();
            destroyQueue.Clear();
            coroutines.Clear();
            scenes.Clear();
            keys.Clear();
            events.Clear();
            DrawList = new List<DrawItem>();
            pending = null;
            activeScene = -1;
            frame = 0;
            QuitRequested = false;
            GUIUtility.keyboardControl = 0;
            Time.scaled = Time.real = 0;
            Time.timeScale = 1f;
            Screen.fullScreen = false;
            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.None;
            PlayerPrefs.Open(playerPrefsFile);
        }

        public static void AddScene(string name, Action build) => scenes.Add((name, build));
        internal static string SceneName(int index) => index >= 0 && index < scenes.Count ? scenes[index].name : null;
        internal static string ActiveSceneName => SceneName(activeScene);

        // Destroys all but the kept objects, builds the scene, then wakes its objects in creation order.
        public static void Load(string name)
        {
            int index = scenes.FindIndex(s => s.name == name);
            if (index < 0)
            {
                Debug.Log("Scene '" + name + "' couldn't be loaded: it is not in the build");
                return;
            }
            foreach (var g in objects.Where(g => g.transform.parent == null && !g.keep).ToList()) DestroyNow(g);
            activeScene = index;
            int first = objects.Count;
            building = true;
            try { scenes[index].build(); }
            finally { building = false; }
            foreach (var g in objects.Skip(first).ToList()) WakeOne(g);
            FlushDestroys();
        }

        // One frame of 0.02 s: Start, Update, coroutines, LateUpdate, OnGUI passes, destroys, a scene load.
        public static void Frame()
        {
            frame++;
            Time.real += 0.02;
            Time.scaled += 0.02 * Time.timeScale;
            foreach (var b in Behaviours().Where(b => !b.started))
                if (Alive(b))
                {
                    b.started = true;
                    if (b.Call("Start") is IEnumerator routine) b.StartCoroutine(routine);
                }
            foreach (var b in Behaviours()) if (Alive(b)) b.Call("Update");
            foreach (var c in coroutines.ToList()) if (c.Ready && c.owner.gameObject.activeInHierarchy) c.Step();
            coroutines.RemoveAll(c => c.done);
            foreach (var b in Behaviours()) if (Alive(b)) b.Call("LateUpdate");
            // Unity calls OnGUI with a Layout event before each other event; this stub runs one
            // OnGUI pass for each queued input event and then a closing Repaint, with no Layout
            // pass.
            foreach (var e in events.Append(new Event { type = EventType.Repaint, mousePosition = mouse }).ToList())
            {
                Event.current = e;
                GUI.BeginPass();
                foreach (var b in Behaviours()) if (Alive(b)) b.Call("OnGUI");
            }
            DrawList = GUI.items;
            Event.current = new Event { mousePosition = mouse };
            events.Clear();
            keys.Clear();
            GUI.typed.Clear();
            FlushDestroys();
            if (pending != null)
            {
                var name = pending;
                pending = null;
                Load(name);
            }
        }

        public static void Press(KeyCode key, bool shift = false, bool control = false, bool alt = false, bool command = false)
        {
            keys.Add(key);
            events.Add(new Event { type = EventType.KeyDown, keyCode = key, shift = shift, control = control, alt = alt, command = command, mousePosition = mouse });
        }

        public static void Click(Vector2 position)
        {
            mouse = position;
            GUIUtility.keyboardControl = 0;
            events.Add(new Event { type = EventType.MouseDown, mousePosition = position });
            events.Add(new Event { type = EventType.MouseUp, mousePosition = position });
        }

        public static void Type(int field, string text) => GUI.typed[field] = text;

        static List<MonoBehaviour> Behaviours() =>
            objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<MonoBehaviour>()).Where(b => b.awoken).ToList();

        static bool Alive(MonoBehaviour b) => b && b.enabled && b.gameObject.activeInHierarchy;

        static IEnumerable<GameObject> Subtree(GameObject g) =>
            new[] { g }.Concat(g.transform.children.ToList().SelectMany(c => Subtree(c.gameObject)));

        internal static void Wake(GameObject root)
        {
            foreach (var g in Subtree(root).ToList()) WakeOne(g);
        }

        // Awake the first time an object is active in the hierarchy, then OnEnable.
        static void WakeOne(GameObject g)
        {
            foreach (var b in g.GetComponents<MonoBehaviour>())
            {
                if (!g.activeInHierarchy) return;
                if (!b.awoken)
                {
                    b.awoken = true;
                    b.Call("Awake");
                }
                if (b.enabled && !b.onEnabled && b && g.activeInHierarchy)
                {
                    b.onEnabled = true;
                    b.Call("OnEnable");
                }
            }
        }

        // OnDisable for what was enabled, and its coroutines stop.
        internal static void Sleep(GameObject root)
        {
            foreach (var b in Subtree(root).SelectMany(g => g.GetComponents<MonoBehaviour>()).ToList())
            {
                b.Disable();
                b.StopAllCoroutines();
            }
        }

        internal static void DestroyNow(Object o)
        {
            if (!o) return;
            if (o is GameObject g)
            {
                Sleep(g);
                foreach (var d in Subtree(g).ToList())
                {
                    d.destroyed = true;
                    foreach (var c in d.components) c.destroyed = true;
                }
                g.transform.parent?.children.Remove(g.transform);
                objects.RemoveAll(x => x.destroyed);
            }
            else if (o is Component c)
            {
                (c as MonoBehaviour)?.Disable();
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else o.destroyed = true;
        }

        static void FlushDestroys()
        {
            var queue = destroyQueue.ToList();
            destroyQueue.Clear();
            foreach (var o in queue) DestroyNow(o);
        }

        // A member-wise copy of the object, its children and components, not yet woken.
        internal static GameObject Clone(GameObject source, Transform parent, string name)
        {
            var go = new GameObject(name) { tag = source.tag, layer = source.layer, active = source.active };
            go.transform.parent = parent;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.rotation = source.transform.rotation;
            foreach (var c in source.components.Where(c => !(c is Transform) && !c.destroyed))
            {
                var copy = c.Copy();
                if (copy is MonoBehaviour m) m.awoken = m.started = m.onEnabled = false;
                go.Attach(copy);
            }
            foreach (var child in source.transform.children.ToList()) Clone(child.gameObject, go.transform, child.name);
            return go;
        }

        // Unity's serializer gives each serialized GUIStyle field of a script an instance.
        internal static void InitFields(Component c)
        {
            for (var t = c.GetType(); t.Assembly != typeof(Engine).Assembly; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (f.FieldType == typeof(GUIStyle) && f.GetValue(c) == null) f.SetValue(c, new GUIStyle());
        }
    }

    public static class Time
    {
        internal static double scaled, real;
        public static float timeScale = 1f;
        public static float time => (float)scaled;
        /// <summary>
        /// Unity measures deltaTime from the real length of the last frame; here it is fixed, so at
        /// timeScale 0.5 it is always 0.01.
        /// </summary>
        public static float deltaTime => 0.02f * timeScale;
    }

    public static class Application
    {
        public static string unityVersion => "stand-in";
        public static bool isPlaying => true;
        public static int loadedLevel => Engine.activeScene;
        public static void LoadLevel(int index) => Engine.pending = Engine.SceneName(index) ?? "#" + index;
        public static void Quit() => Engine.QuitRequested = true;
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.keys.Contains(key);
    }

    public static class Debug
    {
        // To standard error, so that the screen printed on standard output stays readable.
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public static class Screen
    {
        /// <summary>
        /// Unity reports the current window size; this stub always gives 1280 by 720, whatever
        /// fullScreen holds.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
        public static bool fullScreen;
    }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor
    {
        public static bool visible = true;
        public static CursorLockMode lockState;
    }

    public static class QualitySettings
    {
        static int level;
        public static int GetQualityLevel() => level;
        /// <summary>
        /// Unity applies the quality level; this stub only stores the index and ignores
        /// applyExpensiveChanges.
        /// </summary>
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) => level = index;
    }

    public static class Caching
    {
        /// <summary>
        /// Unity clears the downloaded-asset cache and answers false when the cache is in use; this
        /// stub clears nothing and always answers true.
        /// </summary>
        public static bool CleanCache() => true;
    }

    // Kept in a plain text file, one "key=value" a line, written on each change.
    public static class PlayerPrefs
    {
        static string path = "PlayerPrefs.txt";
        static Dictionary<string, string> values;

        internal static void Open(string file)
        {
            path = file;
            values = null;
        }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, string>();
                    if (File.Exists(path))
                        foreach (var line in File.ReadAllLines(path).Where(l => l.Contains('=')))
                            values[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
                }
                return values;
            }
        }

        /// <summary>
        /// Unity keeps ints and strings apart, so GetInt on a key set by SetString gives the
        /// default; this stub keeps every value as text, so a string "7" stored under a key reads
        /// back here as the int 7.
        /// </summary>
        public static int GetInt(string key, int defaultValue = 0) =>
            Values.TryGetValue(key, out var v) && int.TryParse(v, out var n) ? n : defaultValue;

        public static void SetInt(string key, int value) => SetString(key, value.ToString());

        public static void SetString(string key, string value)
        {
            Values[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        public static void Save() => File.WriteAllLines(path, Values.Select(p => p.Key + "=" + p.Value));
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.pending = sceneName;
        public static Scene GetActiveScene() => new Scene { name = Engine.ActiveSceneName };
    }
}
