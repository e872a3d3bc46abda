// Stand-in of the Unity engine (not Unity itself): the frame loop that the host drives, and the
// engine's static services.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The host's side of the engine: scenes, frames, key presses and serialized fields.</summary>
    public static class Engine
    {
        internal const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<(MonoBehaviour owner, string method, double at, float repeat)> invokes = new List<(MonoBehaviour, string, double, float)>();
        static readonly List<(Object target, double at)> doomed = new List<(Object, double)>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        /// <summary>Starts a fresh scene: no objects, no pending work, time at 0.</summary>
        public static void NewScene()
        {
            objects.Clear(); routines.Clear(); invokes.Clear(); doomed.Clear(); keysDown.Clear();
            Time.now = 0; Time.deltaTime = 0; Time.timeScale = 1f;
            AudioListener.pause = false; AudioListener.volume = 1f;
        }

        /// <summary>Takes an object and its children out of the scene as a prefab, to be instantiated.</summary>
        public static GameObject Prefab(GameObject prefab)
        {
            foreach (Transform t in prefab.GetComponentsInChildren<Transform>(true)) objects.Remove(t.gameObject);
            return prefab;
        }

        /// <summary>Holds a key down for the next frame.</summary>
        public static void Press(KeyCode key) => keysDown.Add(key);

        /// <summary>Sets a field, private or serialized, as the editor would.</summary>
        public static void Set(object target, string field, object value)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(field, AnyInstance | BindingFlags.DeclaredOnly);
                if (f != null) { f.SetValue(target, value); return; }
            }
            throw new MissingFieldException(target.GetType().Name, field);
        }

        public static void Run(float seconds, float step = 0.02f)
        {
            for (int i = (int)Math.Round(seconds / step); i > 0; i--) Frame(step);
        }

        /// <summary>One frame: Start and Update of live scripts, then coroutines (stopped once their object is
        /// inactive), invokes and timed destroys.</summary>
        public static void Frame(float step = 0.02f)
        {
            Time.deltaTime = step * Time.timeScale;
            Time.now += Time.deltaTime;
            // Here each behaviour's Start runs just before its own Update, so an earlier script's
            // Update can run before a later script's Start in the same frame; Unity runs the
            // pending Start calls before any Update of that frame.
            foreach (Behaviour b in objects.ToArray().SelectMany(o => o.components.OfType<Behaviour>()).ToArray())
            {
                if (!Live(b)) continue;
                if (!b.started)
                {
                    b.started = true;
                    Call(b, b.GetType().GetMethod("Start", AnyInstance), null);
                }
                if (Live(b)) Call(b, b.GetType().GetMethod("Update", AnyInstance), null);
            }
            foreach (Coroutine c in routines.ToArray())
                if (!c.owner || !c.owner.gameObject.activeInHierarchy) c.done = true;
                else if (!c.done && (c.waitFor == null || c.waitFor.done) && Time.now >= c.wakeAt) Step(c);
            routines.RemoveAll(c => c.done);
            foreach (var call in invokes.ToArray())
            {
                if (call.at > Time.now || !invokes.Remove(call)) continue;
                if (call.repeat > 0) invokes.Add((call.owner, call.method, call.at + call.repeat, call.repeat));
                if (call.owner) Call(call.owner, call.owner.GetType().GetMethod(call.method, AnyInstance), null);
            }
            foreach (var d in doomed.ToArray())
                if (d.at <= Time.now && doomed.Remove(d)) Kill(d.target);
            keysDown.Clear();
        }

        static bool Live(Behaviour b) => b && b.enabled && b.gameObject.activeInHierarchy;

        internal static void Call(object target, MethodInfo method, object[] args) =>
            method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            routines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            if (!c.owner || !c.routine.MoveNext())
            {
                c.done = true;
                return;
            }
            object yielded = c.routine.Current;
            c.wakeAt = Time.now + (yielded is WaitForSeconds w ? w.seconds : 0);
            c.waitFor = yielded as Coroutine;
        }

        internal static void StopCoroutines(MonoBehaviour owner) => routines.ForEach(c => c.done |= c.owner == owner);

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat) =>
            invokes.Add((owner, method, Time.now + time, repeat));
        internal static void CancelInvoke(MonoBehaviour owner, string method) =>
            invokes.RemoveAll(i => i.owner == owner && i.method == method);

        internal static void Destroy(Object target, float t)
        {
            // A zero or negative delay destroys the object at once in this stub; Unity defers even
            // an immediate Destroy until the end of the current frame.
            if (t <= 0) Kill(target);
            else doomed.Add((target, Time.now + t));
        }

        static void Kill(Object target)
        {
            if (!target) return;
            target.destroyed = true;
            if (target is Component c)
                c.gameObject.components.Remove(c);
            else if (target is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) Kill(child.gameObject);
                go.transform.parent?.children.Remove(go.transform);
                go.components.ForEach(k => k.destroyed = true);
                objects.Remove(go);
            }
        }

        /// <summary>Copies an object with its children and their components' fields into the scene.</summary>
        internal static GameObject Clone(GameObject original, Transform parent)
        {
            var copy = new GameObject(parent == null ? original.name + "(Clone)" : original.name) { tag = original.tag };
            copy.SetActive(original.activeSelf);
            copy.transform.SetParent(parent, false);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            foreach (Component c in original.components.Skip(1))
            {
                var n = (Component)Activator.CreateInstance(c.GetType());
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(AnyInstance | BindingFlags.DeclaredOnly)) f.SetValue(n, f.GetValue(c));
                n.owner = copy;
                if (n is Behaviour b) b.started = false;
                copy.components.Add(n);
            }
            foreach (Transform child in original.transform.children) Clone(child.gameObject, copy.transform);
            return copy;
        }
    }

    public static class Time
    {
        internal static double now;
        public static float time => (float)now;
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public enum KeyCode { None, Escape }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.keysDown.Contains(key);
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) ? (int)v : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static float GetFloat(string key, float defaultValue = 0f) => values.TryGetValue(key, out object v) ? (float)v : defaultValue;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public enum SystemLanguage { English, Japanese, Korean, Unknown }

    /// <summary>No scene files exist: LoadLevel records the scene asked for, OpenURL logs the address.</summary>
    public static class Application
    {
        public static string loadedLevelName = "";
        public static SystemLanguage systemLanguage = SystemLanguage.English;
        public static void LoadLevel(string name)
        {
            Debug.Log("LoadLevel: " + name);
            loadedLevelName = name;
        }
        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class Handheld
    {
        /// <summary>
        /// Does nothing in this stub; Unity vibrates the device on handhelds.
        /// </summary>
        public static void Vibrate() { }
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();
        /// <summary>max is exclusive.</summary>
        public static int Range(int min, int max) => generator.Next(min, max);
    }

    public static class Mathf
    {
        public const float Deg2Rad = MathF.PI / 180f;
        public const float Rad2Deg = 180f / MathF.PI;
        public static float Sin(float f) => MathF.Sin(f);
        public static float Cos(float f) => MathF.Cos(f);
        public static int FloorToInt(float f) => (int)MathF.Floor(f);
        public static int CeilToInt(float f) => (int)MathF.Ceiling(f);
        public static int Clamp(int value, int min, int max) => Math.Clamp(value, min, max);
        public static float Clamp01(float value) => Math.Clamp(value, 0f, 1f);
    }
}
