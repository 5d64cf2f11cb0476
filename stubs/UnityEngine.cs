// Stand-in for the Unity engine (namespace UnityEngine). Unity is not rebuilt here: this holds the engine
// members that the game's scripts call, and Engine, a small host that plays the engine's frame loop so that
// the scripts run as Unity runs them (Awake, OnEnable, Start, Update, OnDisable, coroutines, scene loads).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Only a GameObject can be destroyed here: the cast throws for a component, which Unity
        /// would remove alone, and a second call for an object already waiting throws.
        /// </summary>
        public static void Destroy(Object obj, float t)
        {
            Engine.later.Add((GameObject)obj, t);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;
        internal bool destroyed;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            Engine.Sync(this);
            return c;
        }

        public T GetComponent<T>() where T : class
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public bool activeSelf => active;

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            Engine.Sync(this);
        }

        /// <summary>
        /// Calls the method on each behaviour that has it and does nothing when none has it; Unity
        /// by default logs an error then.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (var mb in components.OfType<MonoBehaviour>().ToList())
                Engine.Call(mb, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
    }

    public class Transform : Component, IEnumerable<Transform>
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform _parent;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return _parent; }
            set
            {
                _parent?.children.Remove(this);
                _parent = value;
                value?.children.Add(this);
                Engine.Sync(gameObject);
            }
        }

        public IEnumerator<Transform> GetEnumerator() => children.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class Behaviour : Component
    {
        bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set { _enabled = value; Engine.Sync(gameObject); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, on, started;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { routine = routine };
            coroutines.Add(c);
            c.Step();
            return c;
        }
    }

    public sealed class Coroutine
    {
        internal IEnumerator routine;
        internal bool done;

        internal bool Ready()
        {
            switch (routine.Current)
            {
                case WaitForSeconds w: return (w.left -= Time.deltaTime) <= 0;
                case Coroutine c: return c.done;
                default: return true;
            }
        }

        internal void Step()
        {
            done = !routine.MoveNext();
        }
    }

    public sealed class WaitForSeconds
    {
        internal float left;
        public WaitForSeconds(float seconds) { left = seconds; }
    }

    public class BoxCollider : Behaviour { }

    public class Animation : Behaviour
    {
        public void Play() { Debug.Log(gameObject.name + " animation plays"); }
    }

    public class AudioClip : Object
    {
        /// <summary>
        /// Every clip lasts one second here, unlike Unity, where length is the clip's real
        /// duration.
        /// </summary>
        public float length = 1f;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool bypassEffects, bypassListenerEffects, bypassReverbZones;
        bool played;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Nothing is heard, and isPlaying stays true until Pause, whereas in Unity it turns false
        /// when the clip ends.
        /// </summary>
        public void Play() { isPlaying = played = true; }
        public void Pause() { isPlaying = false; }
        public void UnPause() { isPlaying = played; }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public static class Time
    {
        public static float timeScale = 1f;
        /// <summary>
        /// Each frame deltaTime is a fixed 1/30 second times timeScale, and realtimeSinceStartup
        /// grows by 1/30 second, not by the wall clock as in Unity.
        /// </summary>
        public static float deltaTime;
        public static float realtimeSinceStartup;
    }

    // Kept between runs as Unity keeps them: in a plain file (playerprefs.txt, or the file that the
    // environment variable PLAYERPREFS names), read at first use and written on each change.
    public static class PlayerPrefs
    {
        public static readonly string FilePath = Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt";
        static Dictionary<string, string> values;

        static Dictionary<string, string> Values => values ??= File.Exists(FilePath)
            ? File.ReadAllLines(FilePath).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out var v) ? int.Parse(v) : defaultValue;
        public static string GetString(string key, string defaultValue) => Values.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) { SetString(key, value.ToString()); }

        /// <summary>
        /// Each change is written to the file at once, while Unity writes on Save or on quit.
        /// </summary>
        public static void SetString(string key, string value)
        {
            Values[key] = value;
            File.WriteAllLines(FilePath, Values.Select(p => p.Key + "=" + p.Value));
        }

        public static void DeleteAll()
        {
            values = new Dictionary<string, string>();
            File.Delete(FilePath);
        }
    }

    public static class Application
    {
        public static void LoadLevel(string name) { Engine.pendingScene = name; }
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        /// <summary>
        /// A key counts as held only during the one frame that HoldKey runs.
        /// </summary>
        public static bool GetKey(KeyCode key) => Engine.heldKey == key;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 one => new Vector3(1, 1, 1);
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    // The host: whoever plays the engine's part registers the scenes, loads one and runs the frames.
    public static class Engine
    {
        public const float FrameTime = 1f / 30;
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly Dictionary<GameObject, float> later = new Dictionary<GameObject, float>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static string pendingScene;
        internal static KeyCode? heldKey;
        static bool building;

        public static void Register(string scene, Action build) { scenes[scene] = build; }

        // Unloads the scene (each object gets OnDisable and is destroyed; static fields keep what they held)
        // and builds the one registered under that name, then wakes its objects.
        public static void Load(string scene)
        {
            pendingScene = null;
            foreach (var go in objects.ToList()) Destroy(go);
            building = true;
            scenes[scene]();
            building = false;
            foreach (var go in objects.ToList()) Sync(go);
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / FrameTime); i++) Frame();
        }

        public static void HoldKey(KeyCode key)
        {
            heldKey = key;
            Frame();
        }

        public static void SendApplicationPause(bool paused)
        {
            foreach (var mb in Live()) Call(mb, "OnApplicationPause", paused);
        }

        // Quits the app as Unity does: each object gets OnDisable and is destroyed.
        public static void Quit()
        {
            foreach (var go in objects.ToList()) Destroy(go);
        }

        // Starts the app anew, as a new run would: the scene cleared, the store not yet initialized, nobody
        // signed in, the billing unpaid, the clock and the volume as at start. Saved PlayerPrefs stay.
        public static void Restart()
        {
            Quit();
            Soomla.Store.SoomlaStore.Initialized = Soomla.Store.Billing.AnswerPaid = GooglePlayCenterWrapper.signedIn = false;
            Time.timeScale = AudioListener.volume = 1f;
        }

        static List<MonoBehaviour> Live() =>
            objects.SelectMany(go => go.components.OfType<MonoBehaviour>()).Where(mb => mb.on).ToList();

        static void Frame()
        {
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.realtimeSinceStartup += FrameTime;
            foreach (var mb in Live().Where(mb => !mb.started))
            {
                mb.started = true;
                Call(mb, "Start");
            }
            foreach (var mb in Live().Where(mb => mb.on)) Call(mb, "Update");
            foreach (var mb in objects.ToList().SelectMany(go => go.components.OfType<MonoBehaviour>()))
                foreach (var c in mb.coroutines.ToList())
                    if (!c.done && mb.coroutines.Contains(c) && c.Ready()) c.Step();
            foreach (var go in later.Keys.ToList())
                if ((later[go] -= Time.deltaTime) <= 0) { later.Remove(go); Destroy(go); }
            heldKey = null;
            if (pendingScene != null) Load(pendingScene);
        }

        // Runs the lifecycle of the object and its children after a change: Awake once when first active,
        // OnEnable and OnDisable as a behaviour turns on or off; deactivation stops the coroutines.
        internal static void Sync(GameObject go)
        {
            if (building || go.destroyed) return;
            bool active = go.activeInHierarchy;
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (active && !mb.awoken)
                {
                    mb.awoken = true;
                    Call(mb, "Awake");
                }
                if (!active) mb.coroutines.Clear();
                if (mb.on == (active && mb.enabled)) continue;
                mb.on = !mb.on;
                Call(mb, mb.on ? "OnEnable" : "OnDisable");
            }
            foreach (var child in go.transform.children.ToList()) Sync(child.gameObject);
        }

        /// <summary>
        /// Destruction here is immediate and calls no OnDestroy, unlike Unity, which destroys at
        /// the end of the frame and calls OnDestroy.
        /// </summary>
        static void Destroy(GameObject go)
        {
            if (go.destroyed) return;
            foreach (var mb in go.components.OfType<MonoBehaviour>().Where(mb => mb.on))
            {
                mb.on = false;
                Call(mb, "OnDisable");
            }
            go.destroyed = true;
            objects.Remove(go);
            foreach (var mb in go.components.OfType<MonoBehaviour>()) mb.coroutines.Clear();
            foreach (var child in go.transform.children.ToList()) Destroy(child.gameObject);
        }

        // Finds a message method by name, as Unity does: private ones and those of base classes too, the
        // most derived first.
        internal static MethodInfo Find(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out var method))
            {
                for (var t = type; t != null && method == null; t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                              .FirstOrDefault(m => m.Name == name);
                methods[(type, name)] = method;
            }
            return method;
        }

        // Calls it with the arguments converted to its parameter types.
        internal static void Call(object target, string name, params object[] args)
        {
            var method = Find(target.GetType(), name);
            if (method == null) return;
            var values = method.GetParameters().Select((p, i) => args[i] is IConvertible && !p.ParameterType.IsInstanceOfType(args[i])
                ? Convert.ChangeType(args[i], p.ParameterType) : args[i]).ToArray();
            method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, values, null);
        }
    }
}
