// Stand-in for the Unity engine: levels, frames, time, input and saved preferences. Not Unity; only what the
// game's scripts call, and Engine, which the start uses to build the levels and run the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Plays the engine's part: loads the levels that the start registered and runs the frames.</summary>
    public static class Engine
    {
        public static readonly Dictionary<int, Action> levels = new Dictionary<int, Action>();
        public static bool quit;
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly HashSet<GameObject> destroyed = new HashSet<GameObject>();
        internal static int? pendingLevel;
        private static readonly List<(MonoBehaviour owner, IEnumerator routine, float resumeAt)> routines = new();

        /// <summary>Every object goes, then the level's builder runs, then Awake and Start.</summary>
        public static void Load(int level)
        {
            scene.Clear();
            routines.Clear();
            Physics2D.Clear();
            Application.loadedLevel = level;
            levels[level]();
            Begin();
        }

        /// <summary>One frame of 0.02 s.</summary>
        public static void Frame()
        {
            // Every frame is 0.02 s of scaled time with exactly one FixedUpdate and physics step,
            // unlike Unity, where frame time varies and FixedUpdate runs zero or more times per
            // frame.
            Begin();
            if (Time.timeScale > 0)
            {
                Each("FixedUpdate");
                Physics2D.Step(Time.deltaTime);
            }
            Each("Update");
            Time.time += Time.deltaTime;
            foreach (var entry in routines.ToList())
            {
                routines.Remove(entry);
                if (!scene.Contains(entry.owner.gameObject)) continue;
                if (Time.time < entry.resumeAt) routines.Add(entry);
                else Resume(entry.owner, entry.routine);
            }
            scene.RemoveAll(g => Ancestors(g).Any(destroyed.Contains));
            destroyed.Clear();
            Input.pressed.Clear();
            if (pendingLevel is int level)
            {
                pendingLevel = null;
                Load(level);
            }
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                routines.Add((owner, routine, Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0)));
        }

        internal static void Wake(MonoBehaviour script)
        {
            if (script.awoken) return;
            script.awoken = true;
            Call(script, "Awake");
        }

        private static void Begin()
        {
            foreach (var script in Object.FindObjectsOfType<MonoBehaviour>()) Wake(script);
            foreach (var script in Object.FindObjectsOfType<MonoBehaviour>().Where(s => s.enabled && !s.started))
            {
                script.started = true;
                Call(script, "Start");
            }
        }

        private static void Each(string method)
        {
            foreach (var script in Object.FindObjectsOfType<MonoBehaviour>())
                if (script.enabled && script.gameObject.activeInHierarchy) Call(script, method);
        }

        internal static void Send(GameObject target, string method, object value)
        {
            foreach (var script in target.components.OfType<MonoBehaviour>().ToList()) Call(script, method, value);
        }

        /// <summary>As in Unity, an exception in a script is logged and the frame goes on.</summary>
        internal static void Call(MonoBehaviour script, string method, object value = null)
        {
            var info = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (info == null) return;
            try
            {
                info.Invoke(script, info.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine($"{script.gameObject.name}.{method}: {e.InnerException}");
            }
        }

        private static IEnumerable<GameObject> Ancestors(GameObject g)
        {
            for (var t = g.transform; t != null; t = t.parent) yield return t.gameObject;
        }
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }

        /// <summary>Loads at the end of the frame; a level that was not registered is refused.</summary>
        public static void LoadLevel(int index)
        {
            if (Engine.levels.ContainsKey(index)) Engine.pendingLevel = index;
            else Console.WriteLine($"Level {index} can't be loaded: it is not in the build.");
        }

        public static void Quit()
        {
            Engine.quit = true;
            PlayerPrefs.Save();
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime => 0.02f * timeScale;
        public static float time;
    }

    /// <summary>The start sets what is held; a press lasts one frame.</summary>
    public static class Input
    {
        public static float horizontal;
        internal static readonly HashSet<string> pressed = new HashSet<string>();
        public static void Press(string name) => pressed.Add(name);
        /// <summary>
        /// Gives the held value at once, -1, 0 or 1, unlike Unity, whose keyboard Horizontal axis
        /// ramps toward it over several frames.
        /// </summary>
        public static float GetAxis(string axisName) => axisName == "Horizontal" ? horizontal : 0;
        public static bool GetButtonDown(string buttonName) => pressed.Contains(buttonName);
        public static bool GetKeyDown(string name) => pressed.Contains(name);
    }

    public static class Cursor
    {
        public static bool visible = true;
    }

    /// <summary>Kept in a small file: read at first use, written by Save.</summary>
    public static class PlayerPrefs
    {
        private static string file = "PlayerPrefs.txt";
        private static Dictionary<string, int> values;

        public static string path
        {
            get => file;
            set { file = value; values = null; }
        }

        private static Dictionary<string, int> Values => values ??= File.Exists(file)
            ? File.ReadAllLines(file).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]))
            : new Dictionary<string, int>();

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static int GetInt(string key) => Values.GetValueOrDefault(key);
        public static void SetInt(string key, int value) => Values[key] = value;
        public static void DeleteKey(string key) => Values.Remove(key);
        /// <summary>
        /// Writes key=value lines to a file in the working folder, unlike Unity, which keeps
        /// preferences in the platform's own storage.
        /// </summary>
        public static void Save() => File.WriteAllLines(file, Values.Select(pair => pair.Key + "=" + pair.Value));
    }
}
