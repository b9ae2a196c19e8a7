// Stand-in for the part of Unity's player the scripts rely on: time, input, saved prefs and the
// application calls. The start sets the input and runs the frames (SceneManager.Frame).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>The frame's seconds times timeScale.</summary>
        public static float deltaTime { get; internal set; }
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;
        public static void ResetInputAxes() => axes.Clear();

        /// <summary>Set by the start: a key pressed in the next frame only.</summary>
        public static void PressKey(KeyCode key) => pressed.Add(key);

        /// <summary>Set by the start: an axis held until it is set again.</summary>
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        internal static void EndFrame() => pressed.Clear();
    }

    /// <summary>Held in memory; Save writes them to the file that Open read them from, if any.</summary>
    public static class PlayerPrefs
    {
        private static readonly SortedDictionary<string, int> ints = new SortedDictionary<string, int>();
        private static string file;

        public static int GetInt(string key, int defaultValue) => ints.TryGetValue(key, out int value) ? value : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
        public static IEnumerable<KeyValuePair<string, int>> All => ints;

        public static void Save()
        {
            if (file != null) File.WriteAllLines(file, ints.Select(p => p.Key + "=" + p.Value));
        }

        /// <summary>Called by the start at launch: reads what the last launch saved.</summary>
        public static void Open(string path)
        {
            file = path;
            if (!File.Exists(path)) return;
            foreach (string[] pair in File.ReadAllLines(path).Select(l => l.Split('=')))
            {
                ints[pair[0]] = int.Parse(pair[1]);
            }
        }
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static event Action quitting;

        public static void LoadLevel(int index) => SceneManager.LoadScene(index);
        public static void LoadLevelAsync(int index) => SceneManager.LoadScene(index);
        public static void OpenURL(string url) => Console.WriteLine("[opens " + url + "]");

        public static void Quit()
        {
            Console.WriteLine("[quits]");
            quitting?.Invoke();
        }
    }

    /// <summary>
    /// Stand-in for the Android ad plugin that a script creates by class name: "playintads" loads
    /// an interstitial for an ad unit, "isInterstitialLoaded" tells whether one is loaded and
    /// "displayInterstitial" shows (prints) it and uses it up. No network.
    /// </summary>
    public class AndroidJavaObject
    {
        private readonly string className;
        private string loadedUnit;

        public AndroidJavaObject(string className, params object[] args) => this.className = className;

        public void Call(string methodName, params object[] args)
        {
            if (methodName == "playintads") loadedUnit = (string)args[0];
            if (methodName == "displayInterstitial" && loadedUnit != null)
            {
                Console.WriteLine("[" + className + " shows an interstitial for " + loadedUnit + "]");
                loadedUnit = null;
            }
        }

        public T Call<T>(string methodName, params object[] args) =>
            methodName == "isInterstitialLoaded" ? (T)(object)(loadedUnit != null) : default;
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// The scenes and frames: the start registers a builder for each build index, loads scene 0 and
    /// runs frames; a load replaces the scene's objects before the next frame.
    /// </summary>
    public static class SceneManager
    {
        private static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<(double due, Action act)> timers = new List<(double, Action)>();
        private static double now;
        private static int pending = -1;

        public static IEnumerable<GameObject> Objects => objects;
        public static void Register(int buildIndex, Action builder) => builders[buildIndex] = builder;
        public static void LoadScene(int buildIndex) => pending = buildIndex;
        internal static void Add(GameObject obj) => objects.Add(obj);
        internal static void Schedule(float delay, Action act) => timers.Add((now + delay, act));

        internal static void Remove(GameObject obj)
        {
            obj.destroyed = true;
            obj.transform.parent?.children.Remove(obj.transform);
            foreach (Transform child in obj.transform.children.ToList()) Remove(child.gameObject);
            objects.Remove(obj);
        }

        /// <summary>Scripts enabled on active objects, ready for a frame's messages.</summary>
        private static List<MonoBehaviour> Scripts(bool started) => objects.ToList()
            .Where(o => o.activeInHierarchy)
            .SelectMany(o => o.components.OfType<MonoBehaviour>())
            .Where(s => s.enabled && s.started == started).ToList();

        /// <summary>Runs one frame of dt seconds: a pending load, due Awakes and Starts, FixedUpdate, Update, then due timers.</summary>
        public static void Frame(float dt)
        {
            if (pending >= 0)
            {
                objects.Clear();
                timers.Clear();
                Application.loadedLevel = pending;
                pending = -1;
                builders[Application.loadedLevel]();
            }
            Time.deltaTime = dt * Time.timeScale;
            for (var due = Scripts(false); due.Count > 0; due = Scripts(false))
            {
                foreach (MonoBehaviour script in due.Where(s => !s.awoken))
                {
                    script.awoken = true;
                    script.Call("Awake", null);
                }
                foreach (MonoBehaviour script in due)
                {
                    script.started = true;
                    script.Call("Start", null);
                }
            }
            foreach (string message in new[] { "FixedUpdate", "Update" })
            {
                foreach (MonoBehaviour script in Scripts(true).Where(s => !s.gameObject.destroyed)) script.Call(message, null);
            }
            now += Time.deltaTime;
            foreach (var timer in timers.Where(t => t.due <= now).ToList())
            {
                timers.Remove(timer);
                timer.act();
            }
            Input.EndFrame();
        }
    }
}
