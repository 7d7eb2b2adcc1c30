// Stands in for the Unity engine: the frame loop, coroutines, scene loading and the console.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The engine's side that the example drives: scenes, frames and the collapsed console.</summary>
    public static class Engine
    {
        public const float FrameTime = 0.02f;
        const double Tolerance = 1e-4; // far below a frame, above the rounding of summed frame times
        public static readonly List<GameObject> Objects = new List<GameObject>();
        public static string[] Scenes;
        static Action<string> buildScene;
        public static TextWriter Out = Console.Out;
        public static bool QuitRequested;

        class Routine { public MonoBehaviour owner; public IEnumerator body; public int frame; public double until; }
        class Repeating { public MonoBehaviour owner; public string method; public double next; public float rate; }

        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Repeating> repeating = new List<Repeating>();
        static readonly List<string> logOrder = new List<string>();
        static readonly Dictionary<string, int> logCount = new Dictionary<string, int>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static double now;
        static int frame;
        static string pendingLevel;

        /// <summary>Starts the game afresh at the first scene, with PlayerPrefs read from the given file.</summary>
        public static void Start(string[] scenes, Action<string> buildScene, string prefsFile)
        {
            Scenes = scenes;
            Engine.buildScene = buildScene;
            QuitRequested = false;
            pendingLevel = null;
            now = frame = 0;
            Time.timeScale = 1;
            AudioListener.pause = false;
            Input.Reset();
            PlayerPrefs.Open(prefsFile);
            LoadNow(scenes[0]);
        }

        internal static void Log(string message)
        {
            if (!logCount.ContainsKey(message)) { logOrder.Add(message); logCount[message] = 0; }
            logCount[message]++;
        }

        /// <summary>Prints what was logged since the last call, repeated messages once with their count.</summary>
        public static void Flush()
        {
            foreach (var message in logOrder)
                Out.WriteLine(logCount[message] > 1 ? $"{message} (x{logCount[message]})" : message);
            logOrder.Clear();
            logCount.Clear();
        }

        /// <summary>Calls a script's method by name, if it has one; what it throws is printed and the frame goes on.</summary>
        public static void Call(MonoBehaviour script, string methodName, params object[] args)
        {
            var key = (script.GetType(), methodName);
            if (!methods.TryGetValue(key, out var method))
                methods[key] = method = key.Item1.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null) return;
            try { method.Invoke(script, method.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e)
            {
                Log($"{e.InnerException.GetType().Name} in {key.Item1.Name}.{methodName}: {e.InnerException.Message}");
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            if (Advance(routine)) routines.Add(routine);
        }

        static bool Advance(Routine routine)
        {
            try
            {
                if (!routine.body.MoveNext()) return false;
            }
            catch (Exception e)
            {
                Log($"{e.GetType().Name} in {routine.owner.GetType().Name} coroutine: {e.Message}");
                return false;
            }
            routine.frame = frame;
            routine.until = routine.body.Current is WaitForSeconds wait ? now + wait.seconds : 0;
            return true;
        }

        internal static void InvokeRepeating(MonoBehaviour owner, string method, float time, float rate) =>
            repeating.Add(new Repeating { owner = owner, method = method, next = now + time, rate = rate });

        internal static void LoadLevel(string name) => pendingLevel = name;

        static bool LoadNow(string name)
        {
            int index = Array.IndexOf(Scenes, name);
            if (index < 0)
            {
                Log($"Level '{name}' couldn't be loaded because it has not been added to the build settings.");
                return false;
            }
            foreach (var old in Objects) old.destroyed = true;
            Objects.Clear();
            routines.Clear();
            repeating.Clear();
            Application.loadedLevel = index;
            buildScene(name);
            return true;
        }

        static IEnumerable<MonoBehaviour> Scripts(bool onlyStarted = true) =>
            Objects.ToArray().Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>())
                .Where(s => s.started || !onlyStarted);

        /// <summary>Runs one frame of <see cref="FrameTime"/> seconds; true when it loaded a scene.</summary>
        public static bool Frame()
        {
            frame++;
            Time.deltaTime = FrameTime * Time.timeScale;
            now += Time.deltaTime;
            // Awake and Start run at the start of the next frame here, while Unity calls Awake as
            // soon as a component is added to an active object.
            foreach (var script in Scripts(false))
                if (!script.awoken) { script.awoken = true; Call(script, "Awake"); }
            foreach (var script in Scripts(false))
                if (script.enabled && !script.started) { script.started = true; Call(script, "Start"); }
            if (Time.timeScale > 0)
            {
                // FixedUpdate runs exactly once per frame here. Unity may run it zero or several
                // times per frame, by its fixed timestep.
                foreach (var script in Scripts()) if (script.enabled) Call(script, "FixedUpdate");
                // Physics here only adds velocity times FrameTime to the position, with no
                // gravity, forces or collisions, unlike Unity's physics engine.
                foreach (var body in Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Rigidbody>()))
                    if (body && !body.isKinematic) body.transform.position += body.velocity * FrameTime;
            }
            foreach (var script in Scripts()) if (script.enabled) Call(script, "Update");
            foreach (var routine in routines.ToArray())
            {
                if (!routine.owner.gameObject.activeInHierarchy) routines.Remove(routine);
                else if (frame > routine.frame && now >= routine.until - Tolerance && !Advance(routine)) routines.Remove(routine);
            }
            foreach (var call in repeating.ToArray())
                if (call.owner.gameObject.activeInHierarchy && now >= call.next - Tolerance)
                {
                    call.next += call.rate;
                    Call(call.owner, call.method);
                }
            foreach (var script in Scripts()) if (script.enabled) Call(script, "LateUpdate");
            Input.Down.Clear();
            if (pendingLevel == null) return false;
            var level = pendingLevel;
            pendingLevel = null;
            return LoadNow(level);
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
        // Scaled seconds since the game started.
        public static float time => (float)Engine.now;
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Log(message?.ToString());
        /// <summary>
        /// Recorded just like Log, with no warning level, unlike Unity.
        /// </summary>
        public static void LogWarning(object message) => Engine.Log(message?.ToString());
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }

        // As in Unity, the scene is loaded at the end of the frame.
        public static void LoadLevel(string name) => Engine.LoadLevel(name);
        public static void LoadLevel(int index) => Engine.LoadLevel(Engine.Scenes[index]);

        // No browser or store here: the address is printed.
        public static void OpenURL(string url) => Engine.Log("OpenURL " + url);
        public static void Quit()
        {
            Engine.Log("Application quit");
            Engine.QuitRequested = true;
        }
    }

    /// <summary>Saved settings, kept in a file so that they outlive a restart.</summary>
    public static class PlayerPrefs
    {
        static readonly SortedDictionary<string, int> values = new SortedDictionary<string, int>();
        static string file;

        public static IReadOnlyDictionary<string, int> All => values;

        internal static void Open(string path)
        {
            file = path;
            values.Clear();
            if (path == null || !File.Exists(path)) return;
            foreach (var line in File.ReadAllLines(path))
            {
                var parts = line.Split('=');
                values[parts[0]] = int.Parse(parts[1]);
            }
        }

        public static int GetInt(string key) => values.TryGetValue(key, out var value) ? value : 0;

        public static void SetInt(string key, int value)
        {
            values[key] = value;
            // Each SetInt rewrites the whole file at once. Unity keeps changes in memory until
            // PlayerPrefs.Save or quitting.
            if (file != null) File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public enum KeyCode { Escape }

    /// <summary>What the player presses and holds, set by the example from typed commands.</summary>
    public static class Input
    {
        // The keys pressed in this frame; the engine clears them at its end.
        public static readonly HashSet<KeyCode> Down = new HashSet<KeyCode>();
        public static readonly Dictionary<string, float> Axes = new Dictionary<string, float>();
        public static Vector3 acceleration;

        internal static void Reset() { Down.Clear(); Axes.Clear(); acceleration = Vector3.zero; }

        public static bool GetKeyDown(KeyCode key) => Down.Contains(key);
        public static float GetAxis(string axisName) => Axes.TryGetValue(axisName, out var value) ? value : 0;
        /// <summary>
        /// A button counts as held when its entry in Axes is nonzero. Unity reads buttons from its
        /// input settings.
        /// </summary>
        public static bool GetButton(string buttonName) => GetAxis(buttonName) != 0;
    }
}
