// Stand-in for the Unity engine, which can't be had here: only the members that the game's scripts
// call, plus Engine, the frame loop that the host (example/) drives. Scripts' Awake, OnEnable,
// Start, Update and LateUpdate are found by reflection and called on active objects only.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The host's side: scenes, frames, the key pressed in a frame.</summary>
    public static class Engine
    {
        public const float FrameSeconds = 1f / 16;
        public static bool HasQuit { get; internal set; }
        public static IReadOnlyList<GameObject> Objects => objects;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static (string name, Action build)[] scenes;
        internal static int loadedScene, pendingScene = -1;
        static bool loading;
        static readonly List<Scheduled> invokes = new List<Scheduled>();
        static readonly List<Scheduled> routines = new List<Scheduled>();
        static int frame;

        class Scheduled
        {
            public MonoBehaviour owner;
            public string method;
            public float due, repeat = -1;
            public IEnumerator routine;
            public int frame;
        }

        /// <summary>Starts a run: PlayerPrefs read from their file, the first scene loaded and its first frame run.</summary>
        public static void Start(params (string name, Action build)[] buildOrder)
        {
            scenes = buildOrder;
            HasQuit = false;
            Time.time = 0;
            Time.timeScale = 1;
            PlayerPrefs.Load();
            Load(0);
            Frame();
        }

        public static void Frame(KeyCode key = KeyCode.None)
        {
            frame++;
            Time.time += Time.timeScale * FrameSeconds;
            Input.down = key;
            foreach (var script in Active().Where(s => !s.started))
            {
                script.started = true;
                script.Call("Start");
            }
            foreach (var script in Active()) script.Call("Update");
            foreach (var invoke in invokes.ToList().Where(i => i.due <= Time.time))
            {
                if (invoke.repeat < 0) invokes.Remove(invoke);
                else invoke.due += invoke.repeat;
                if (!invoke.owner.gameObject.destroyed) invoke.owner.Call(invoke.method);
            }
            foreach (var routine in routines.ToList())
            {
                if (routines.Contains(routine) && routine.frame < frame && routine.due <= Time.time
                    && routine.owner.gameObject.activeInHierarchy) Step(routine);
            }
            foreach (var script in Active()) script.Call("LateUpdate");
            Input.down = KeyCode.None;
            if (pendingScene < 0) return;
            Load(pendingScene);
            Frame();
        }

        static IEnumerable<MonoBehaviour> Active() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();

        static void Load(int index)
        {
            pendingScene = -1;
            objects.Clear();
            invokes.Clear();
            routines.Clear();
            loadedScene = index;
            Console.WriteLine("scene: " + scenes[index].name);
            loading = true;
            scenes[index].build();
            loading = false;
            foreach (var script in Active()) Enable(script);
        }

        internal static void Enable(MonoBehaviour script)
        {
            if (loading) return;
            if (!script.awake)
            {
                script.awake = true;
                script.Call("Awake");
            }
            script.Call("OnEnable");
        }

        internal static void StopRoutines(MonoBehaviour script) => routines.RemoveAll(r => r.owner == script);

        internal static void Invoke(MonoBehaviour owner, string method, float delay, float repeat) =>
            invokes.Add(new Scheduled { owner = owner, method = method, due = Time.time + delay, repeat = repeat });

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator routine)
        {
            var scheduled = new Scheduled { owner = owner, routine = routine };
            routines.Add(scheduled);
            Step(scheduled);
        }

        /// <summary>Runs a coroutine to its next yield: null waits a frame, WaitForSeconds game time.</summary>
        static void Step(Scheduled scheduled)
        {
            if (!scheduled.routine.MoveNext())
            {
                routines.Remove(scheduled);
                return;
            }
            scheduled.frame = frame;
            scheduled.due = Time.time + ((scheduled.routine.Current as WaitForSeconds)?.seconds ?? 0);
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool awake, started;

        internal object Call(string method, params object[] args) => GetType()
            .GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            .FirstOrDefault(m => m.Name == method && m.GetParameters().Length == args.Length)?.Invoke(this, args);

        public void Invoke(string methodName, float time) => Engine.Invoke(this, methodName, time, -1);
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.Invoke(this, methodName, time, repeatRate);
        /// <summary>
        /// Returns nothing here, unlike Unity, where StartCoroutine returns the Coroutine it
        /// started.
        /// </summary>
        public void StartCoroutine(string methodName) => Engine.StartRoutine(this, (IEnumerator)Call(methodName));
        public void StopAllCoroutines() => Engine.StopRoutines(this);
    }

    public class GameObject
    {
        public string name;
        public string tag = "Untagged";
        public Transform transform { get; }
        readonly List<Component> components = new List<Component>();
        bool active = true;
        internal bool destroyed;

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
            transform = AddComponent<Transform>();
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent?.gameObject.activeInHierarchy ?? true);

        public void SetActive(bool value)
        {
            // Deactivating here only stops coroutines and calls no OnDisable, unlike Unity, which
            // calls OnDisable on each script that goes inactive.
            bool was = activeInHierarchy;
            active = value;
            if (was == activeInHierarchy) return;
            foreach (var script in GetComponentsInChildren<MonoBehaviour>(true))
            {
                if (value && script.gameObject.activeInHierarchy) Engine.Enable(script);
                else if (!value) Engine.StopRoutines(script);
            }
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>An object has one Transform: asking for another gives that one.</summary>
        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform) && transform != null)
                return transform;
            // A component added here gets no Awake or OnEnable, unlike Unity, which calls them at
            // once on an active object. In this stub only a scene load and SetActive(true) call
            // them.
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>This object's components and its descendants', active ones only unless asked.</summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Engine.objects
            .Where(o => o.IsIn(this) && (includeInactive || o.activeInHierarchy))
            .SelectMany(o => o.GetComponents<T>()).ToArray();

        bool IsIn(GameObject ancestor) => this == ancestor || (transform.parent?.gameObject.IsIn(ancestor) ?? false);

        /// <summary>
        /// Gives null for any tag that no active object has, even a tag that is not defined, unlike
        /// Unity, which throws for an undefined tag.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) =>
            Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);

        /// <summary>
        /// Removes the object and its descendants at once and calls no OnDestroy, unlike Unity,
        /// which delays destruction until after the current Update loop and calls OnDestroy.
        /// </summary>
        public static void Destroy(GameObject gameObject)
        {
            foreach (var doomed in Engine.objects.Where(o => o.IsIn(gameObject)).ToList())
            {
                foreach (var script in doomed.GetComponents<MonoBehaviour>()) Engine.StopRoutines(script);
                doomed.destroyed = true;
                Engine.objects.Remove(doomed);
            }
        }

        /// <summary>Calls the method on every script of this object that has it (the host's trigger and collision events).</summary>
        public void SendMessage(string methodName, object value)
        {
            // A method that no script has is silently skipped here, while Unity's SendMessage by
            // default logs an error when nothing receives the message.
            foreach (var script in GetComponents<MonoBehaviour>()) script.Call(methodName, value);
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
        public Transform parent;
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
    }

    public class Collider : Component { }

    public class Collision
    {
        public GameObject gameObject { get; }
        public Collision(GameObject gameObject) { this.gameObject = gameObject; }
    }

    public class Sprite
    {
        public string name;
    }

    public class AudioSource : Component
    {
        public bool mute;
        public float volume = 1;
        public void Play() => Console.WriteLine("sound: " + gameObject.name + (mute ? " (muted)" : ""));
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    /// <summary>Alive for its duration after Play, children included.</summary>
    public class ParticleSystem : Component
    {
        public float duration = 1;
        public bool enableEmission = true;
        float playedAt = float.NegativeInfinity;

        public bool IsAlive(bool withChildren) =>
            (withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this })
            .Any(p => Time.time < p.playedAt + p.duration);

        public void Play(bool withChildren)
        {
            foreach (var system in withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this })
                system.playedAt = Time.time;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>Game time: it stands still while timeScale is 0.</summary>
    public static class Time
    {
        public static float time { get; internal set; }
        public static float timeScale = 1;
    }

    public enum KeyCode
    {
        None,
        Escape
    }

    public static class Input
    {
        internal static KeyCode down;
        public static bool GetKeyDown(KeyCode key) => down == key;
    }

    /// <summary>Kept in the file that the setting PLAYERPREFS names (default playerprefs.txt), one "key\ttype\tvalue" a line.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string FilePath => Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt";

        internal static void Load()
        {
            values.Clear();
            if (!File.Exists(FilePath)) return;
            foreach (var fields in File.ReadAllLines(FilePath).Select(line => line.Split('\t')).Where(f => f.Length == 3))
                values[fields[0]] = fields[1] == "int" ? int.Parse(fields[2]) : fields[2];
        }

        public static void Save() => File.WriteAllLines(FilePath,
            values.Select(v => v.Key + "\t" + (v.Value is int ? "int" : "string") + "\t" + v.Value));

        public static bool HasKey(string key) => values.ContainsKey(key);
        public static int GetInt(string key) => values.TryGetValue(key, out var value) && value is int i ? i : 0;
        public static string GetString(string key) => values.TryGetValue(key, out var value) ? value as string ?? "" : "";
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
    }

    public static class Application
    {
        public static string loadedLevelName => Engine.scenes[Engine.loadedScene].name;
        public static int loadedLevel => Engine.loadedScene;
        public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
        public static void OpenURL(string url) => Console.WriteLine("open: " + url);

        public static void Quit()
        {
            PlayerPrefs.Save();
            Engine.HasQuit = true;
            Console.WriteLine("quit");
        }
    }

    public static class Handheld
    {
        public static void Vibrate() => Console.WriteLine("vibrate");
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Mathf
    {
        public static int FloorToInt(float f) => (int)Math.Floor(f);
    }

    public class SerializeField : Attribute { }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type) { }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>The scene is replaced at the end of the frame; the build index is the host's order.</summary>
    public static class SceneManager
    {
        /// <summary>
        /// An unknown name gives index -1, which leaves no scene pending, so nothing loads and
        /// nothing is reported, whereas Unity logs an error.
        /// </summary>
        public static void LoadScene(string sceneName) =>
            LoadScene(Array.FindIndex(Engine.scenes, s => s.name == sceneName));

        public static void LoadScene(int sceneBuildIndex) => Engine.pendingScene = sceneBuildIndex;
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
    }

    public class Button : Component
    {
        public bool interactable = true;
        public Image image { get; } = new Image();
    }

    public class Text : Component
    {
        public string text = "";
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>The scene's input dispatcher; the host calls the handlers itself.</summary>
    public class EventSystem : MonoBehaviour { }
}
