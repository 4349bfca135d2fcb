// Stand-in for the Unity engine: the player loop, time, input and the host's side (scenes, frames, taps).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class EngineHost
    {
        public static Dictionary<int, System.Action> Scenes = new Dictionary<int, System.Action>();
        public static bool QuitCalled;
        public static IReadOnlyList<GameObject> Objects => objects;

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Behaviour> behaviours = new List<Behaviour>();
        internal static List<(double due, MonoBehaviour target, string method)> invokes = new List<(double, MonoBehaviour, string)>();
        internal static List<(double due, Object obj)> destroys = new List<(double, Object)>();
        internal static double time;
        internal static bool building;
        internal static int pendingScene = -1;

        public static void Reset()
        {
            Clear();
            time = 0;
            Time.timeScale = 1;
            Input.Clear();
            pendingScene = -1;
            QuitCalled = building = false;
        }

        public static void Report(System.Exception e) => System.Console.Error.WriteLine(e);

        public static void PressKey(KeyCode key) => Input.pendingKeys.Add(key);

        public static void Drag(float dx, float dy)
        {
            Input.pendingX += dx;
            Input.pendingY += dy;
        }

        // Destroys every object and builds the scene; its behaviours wake once its code is done, then start.
        public static void LoadScene(int index)
        {
            Clear();
            building = true;
            try
            {
                // An index with no entry in Scenes throws KeyNotFoundException here, after every
                // object is already destroyed; Unity instead logs an error and keeps the current
                // scene.
                Scenes[index]();
            }
            finally
            {
                building = false;
            }
            foreach (GameObject go in objects.Where(o => o.activeInHierarchy).ToList())
            {
                foreach (MonoBehaviour m in go.components.OfType<MonoBehaviour>().ToList()) m.Wake();
            }
            StartAll();
        }

        // Destroys every object (their behaviours go with them) and drops pending calls.
        static void Clear()
        {
            foreach (GameObject go in objects.ToList()) Kill(go);
            invokes.Clear();
            destroys.Clear();
        }

        public static void Run(float seconds)
        {
            for (int i = (int)System.Math.Round(seconds * 60); i > 0; i--) Frame();
        }

        public static void Frame()
        {
            Time.deltaTime = Time.unscaledDeltaTime * Time.timeScale;
            time += Time.deltaTime;
            Input.NextFrame();
            StartAll();
            foreach (Behaviour b in behaviours.ToList())
            {
                if (b is MonoBehaviour m && m.started && m.Live) m.Call("Update");
            }
            foreach (var i in invokes.Where(i => Due(i.due)).OrderBy(i => i.due).ToList())
            {
                invokes.Remove(i);
                if (!i.target.destroyed) i.target.Call(i.method);
            }
            foreach (Behaviour b in behaviours.ToList())
            {
                if (b.Live) b.Tick();
            }
            foreach (Behaviour b in behaviours.ToList())
            {
                if (b is MonoBehaviour m && m.started && m.Live) m.Call("LateUpdate");
            }
            foreach (var d in destroys.Where(d => Due(d.due)).ToList())
            {
                destroys.Remove(d);
                Kill(d.obj);
            }
            if (pendingScene >= 0)
            {
                int scene = pendingScene;
                pendingScene = -1;
                LoadScene(scene);
            }
        }

        // Calls due before the next frame begins.
        static bool Due(double due) => due <= time + Time.deltaTime + 1e-6;

        static void StartAll()
        {
            for (int i = 0; i < behaviours.Count; i++)
            {
                if (behaviours[i] is MonoBehaviour m && !m.started && m.Live)
                {
                    m.started = true;
                    m.Call("Start");
                }
            }
        }

        /// <summary>
        /// Destroying sends no OnDisable or OnDestroy in this stub, unlike Unity, which calls both
        /// on an active behaviour.
        /// </summary>
        static void Kill(Object o)
        {
            if (o.destroyed) return;
            o.destroyed = true;
            if (o is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList()) Kill(child.gameObject);
                foreach (Component c in go.components.ToList()) Kill(c);
                go.transform.parent?.children.Remove(go.transform);
                objects.Remove(go);
            }
            else if (o is Component c)
            {
                c.gameObject.components.Remove(c);
                if (c is Behaviour b) behaviours.Remove(b);
            }
        }
    }

    public static class Time
    {
        public static float timeScale { get; set; } = 1f;
        public static float deltaTime { get; internal set; }
        /// <summary>
        /// Every frame lasts exactly 1/60 second in this stub, so Run(1) makes 60 frames; Unity
        /// measures the real time between frames.
        /// </summary>
        public static float unscaledDeltaTime => 1f / 60f;
        public static float time => (float)EngineHost.time;
    }

    public enum KeyCode
    {
        None, Escape, Z
    }

    public static class Input
    {
        internal static HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
        internal static float pendingX, pendingY, mouseX, mouseY;

        public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);
        /// <summary>
        /// Any other axis name reads 0 in this stub, where Unity throws an ArgumentException for an
        /// axis that is not set up.
        /// </summary>
        public static float GetAxis(string axisName) => axisName == "Mouse X" ? mouseX : axisName == "Mouse Y" ? mouseY : 0f;

        internal static void NextFrame()
        {
            keysUp = pendingKeys;
            pendingKeys = new HashSet<KeyCode>();
            mouseX = pendingX;
            mouseY = pendingY;
            pendingX = pendingY = 0;
        }

        internal static void Clear()
        {
            NextFrame();
            NextFrame();
        }
    }

    public static class PlayerPrefs
    {
        const string FileName = "playerprefs.txt";
        static Dictionary<string, string> values;

        // Read from the file the first time a value is needed.
        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, string>();
                    if (System.IO.File.Exists(FileName))
                    {
                        foreach (string line in System.IO.File.ReadAllLines(FileName).Where(l => l.Contains('\t')))
                        {
                            values[line.Substring(0, line.IndexOf('\t'))] = line.Substring(line.IndexOf('\t') + 1);
                        }
                    }
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out string v) && int.TryParse(v, out int n) ? n : defaultValue;
        public static void SetInt(string key, int value) => Values[key] = value.ToString();
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out string v) ? v : defaultValue;
        public static void SetString(string key, string value) => Values[key] = value;
        public static void DeleteAll() => values = new Dictionary<string, string>();
        /// <summary>
        /// Values reach the file only through Save; Application.Quit here only sets a flag, while
        /// Unity also writes preferences to disk when the application quits.
        /// </summary>
        public static void Save() => System.IO.File.WriteAllLines(FileName, Values.Select(p => p.Key + "\t" + p.Value));
    }

    public static class Application
    {
        public static void Quit() => EngineHost.QuitCalled = true;

        // Stand-in for the phone's browser.
        public static void OpenURL(string url) => System.Console.WriteLine("open URL " + url);
    }

    public static class Debug
    {
        public static void Log(object message) => System.Console.WriteLine(message);
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => EngineHost.pendingScene = sceneBuildIndex;
    }
}
