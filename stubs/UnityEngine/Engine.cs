// Stand-in of the Unity engine (not Unity's code): the frame loop that sends the scripts their
// messages, with time, input, prefs and the other static services the scripts call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>Stand-in: runs the frames that Unity would run.</summary>
    public static class Engine
    {
        internal class Repeat
        {
            internal MonoBehaviour owner;
            internal string method;
            internal double due;
            internal float rate;
        }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<Repeat> invokes = new List<Repeat>();
        internal static List<(Object obj, double at)> destroyQueue = new List<(Object, double)>();
        internal static List<AsyncOperation> loads = new List<AsyncOperation>();
        static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        static Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        internal static int frame;
        internal static double time;

        /// <summary>Empties the scene, the prefs and the input.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToList()) Object.DestroyNow(go);
            coroutines.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            loads.Clear();
            started.Clear();
            Physics.touching.Clear();
            frame = 0;
            time = 0;
            PlayerPrefs.prefs.Clear();
            Input.Reset();
            SceneManager.Reset();
            AudioListener.volume = 1;
            Application.quitRequested = false;
        }

        public static void Play(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / Time.fixedDeltaTime); i++) Step(Time.fixedDeltaTime);
        }

        /// <summary>One frame: Start, physics, Update, InvokeRepeating, coroutines, then delayed Destroy.</summary>
        public static void Step(float deltaTime)
        {
            frame++;
            time += deltaTime;
            Time.deltaTime = Time.unscaledDeltaTime = deltaTime;
            Input.NextFrame();
            foreach (AsyncOperation load in loads.ToList()) load.Tick();

            foreach (MonoBehaviour behaviour in Running())
                if (started.Add(behaviour)) Send(behaviour, "Start");

            Physics.Step(deltaTime);

            foreach (MonoBehaviour behaviour in Running())
                if (behaviour.alive && behaviour.gameObject.activeInHierarchy && started.Contains(behaviour)) Send(behaviour, "Update");

            foreach (Repeat repeat in invokes.ToList())
                if (repeat.owner && time >= repeat.due - 1e-6)
                {
                    repeat.due += repeat.rate;
                    Send(repeat.owner, repeat.method);
                }
            invokes.RemoveAll(r => !r.owner);

            foreach (Coroutine coroutine in coroutines.ToList())
            {
                // Coroutines end with their object.
                if (!coroutine.owner || !coroutine.owner.gameObject.activeInHierarchy) coroutine.done = true;
                if (!coroutine.done && coroutine.Due) coroutine.Advance();
            }
            coroutines.RemoveAll(c => c.done);

            foreach (var entry in destroyQueue.Where(e => time >= e.at - 1e-6).ToList())
            {
                destroyQueue.Remove(entry);
                if (entry.obj) Object.DestroyNow(entry.obj);
            }
        }

        static List<MonoBehaviour> Running()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().Where(b => b.enabled).ToList();
        }

        /// <summary>Calls the message by name, private or public, if the behaviour has it.</summary>
        internal static void Send(MonoBehaviour behaviour, string message, params object[] args)
        {
            var key = (behaviour.GetType(), message);
            if (!messages.TryGetValue(key, out MethodInfo method))
                messages[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : args, null);
        }

        internal static void SendToObject(GameObject go, string message, params object[] args)
        {
            foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().ToList())
                Send(behaviour, message, args);
        }
    }

    public static class Time
    {
        /// <summary>
        /// No timeScale exists here: each Step sets deltaTime and unscaledDeltaTime to the same
        /// value, whereas Unity scales deltaTime by Time.timeScale.
        /// </summary>
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        /// <summary>
        /// Fixed at 0.02 and read-only here; in Unity it is 0.02 by default and can be set.
        /// </summary>
        public static float fixedDeltaTime => 0.02f;
    }

    /// <summary>
    /// Only these three keys exist here; Unity's KeyCode lists every key.
    /// </summary>
    public enum KeyCode { UpArrow, Escape, Z }

    public static class Input
    {
        static Dictionary<string, float> axes = new Dictionary<string, float>();
        static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static HashSet<KeyCode> down = new HashSet<KeyCode>();

        /// <summary>
        /// An axis that was never set gives 0 here; Unity throws for an axis name its input
        /// settings do not define.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        /// <summary>Stand-in: holds the axis at the value until set again.</summary>
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        /// <summary>Stand-in: GetKeyDown is true for the next frame only.</summary>
        public static void PressKey(KeyCode key) => pressed.Add(key);

        internal static void NextFrame()
        {
            down = pressed;
            pressed = new HashSet<KeyCode>();
        }

        internal static void Reset()
        {
            axes.Clear();
            pressed.Clear();
            down.Clear();
        }
    }

    /// <summary>In memory. A key holds one int, float or string; read as another type it gives the default.</summary>
    public static class PlayerPrefs
    {
        internal static Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static bool HasKey(string key) => prefs.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => prefs.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static void SetFloat(string key, float value) => prefs[key] = value;
        public static void SetString(string key, string value) => prefs[key] = value;
        /// <summary>
        /// Does nothing here, so prefs live only in memory; Unity writes them to disk.
        /// </summary>
        public static void Save() { }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    public static class Application
    {
        /// <summary>Stand-in: set by Quit.</summary>
        public static bool quitRequested;

        /// <summary>
        /// Only raises the flag here; a Unity player closes.
        /// </summary>
        public static void Quit() => quitRequested = true;
    }

    public static class QualitySettings
    {
        static int level;

        public static int GetQualityLevel() => level;
        public static void SetQualityLevel(int index) => level = index;
    }
}
