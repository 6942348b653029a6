// Stand-in for the Unity engine (not Unity): only the members that Code2Learn's scripts call, plus Engine, the
// plain frame loop that the player (player/Program.cs) drives. It lets the scripts run; it renders nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;

namespace UnityEngine
{
    public class Object
    {
        public static Object Instantiate(Object original)
        {
            return ((GameObject)original).Clone();
        }

        /// <summary>
        /// The object and its children are removed at once. Unity waits until after the current
        /// frame's updates and also accepts a component, which here fails the cast to GameObject.
        /// </summary>
        public static void Destroy(Object obj)
        {
            var go = (GameObject)obj;
            go.transform.SetParent(null);
            foreach (var child in go.transform.children.ToList())
            {
                Destroy(child.gameObject);
            }
            Engine.objects.Remove(go);
        }
    }

    public class GameObject : Object
    {
        public string name;
        internal List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent(typeof(RectTransform));
            Engine.objects.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        /// <summary>
        /// Only the flag is set; Unity also calls OnEnable or OnDisable on the object's scripts.
        /// </summary>
        public void SetActive(bool value)
        {
            active = value;
        }

        /// <summary>
        /// No Awake or OnEnable is called here, unlike Unity, which calls them when a script is
        /// added to an active object.
        /// </summary>
        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(type.IsInstanceOfType);
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            var found = includeInactive || activeInHierarchy ? GetComponent<T>() : default(T);
            foreach (var child in transform.children)
            {
                if (found == null)
                {
                    found = child.gameObject.GetComponentInChildren<T>(includeInactive);
                }
            }
            return found;
        }

        /// <summary>
        /// Only a whole name matches, whereas Unity's Find also accepts a path containing '/'.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        internal GameObject Clone()
        {
            var copy = new GameObject(name + "(Clone)") { active = active };
            copy.components = components.Select(c => c.Copy(copy)).ToList();
            foreach (var child in transform.children)
            {
                child.gameObject.Clone().transform.SetParent(copy.transform);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return gameObject.GetComponentInChildren<T>(includeInactive);
        }

        internal virtual Component Copy(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Transform : Component
    {
        internal Transform parent;
        internal List<Transform> children = new List<Transform>();

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform p)
        {
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
        }

        internal override Component Copy(GameObject owner)
        {
            var copy = (Transform)base.Copy(owner);
            copy.parent = null;
            copy.children = new List<Transform>();
            return copy;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchorMin, anchorMax, pivot, sizeDelta, anchoredPosition;
        /// <summary>
        /// The rect here is just sizeDelta at the origin; Unity's comes from the anchors, the pivot
        /// and the parent's size.
        /// </summary>
        public Rect rect { get { return new Rect(0, 0, sizeDelta.x, sizeDelta.y); } }
    }

    public class MonoBehaviour : Component
    {
        /// <summary>
        /// Nothing is returned here, where Unity returns a Coroutine; the first step runs at once
        /// in both.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (Engine.Step(routine))
            {
                Engine.routines.Add(routine);
            }
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            StartCoroutine(Repeat(methodName, time, repeatRate));
        }

        IEnumerator Repeat(string methodName, float time, float repeatRate)
        {
            yield return new WaitForSeconds(time);
            while (true)
            {
                Engine.Call(this, methodName);
                yield return new WaitForSeconds(repeatRate);
            }
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    // The stand-in's own loop (not a Unity API): the player fills Scenes and calls Load and Frame.
    public static class Engine
    {
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<IEnumerator> routines = new List<IEnumerator>();
        internal static string pending;
        internal static Thread main;
        internal static double time;
        public static KeyCode key;

        public static IEnumerable<GameObject> Objects { get { return objects.ToList(); } }

        public static IEnumerable<MonoBehaviour> Behaviours
        {
            get { return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList(); }
        }

        public static void Load(string scene)
        {
            if (!Scenes.ContainsKey(scene))
            {
                Console.WriteLine("Scene '" + scene + "' is not in the player's table: nothing loads");
                return;
            }
            main = Thread.CurrentThread;
            objects.Clear();
            routines.Clear();
            pending = null;
            Scenes[scene]();
            Console.WriteLine("Loaded scene " + scene + " at " + time.ToString("0.00", CultureInfo.InvariantCulture) + " s");
            foreach (var b in Behaviours)
            {
                Call(b, "Start");
            }
        }

        public static void Frame()
        {
            time += 1 / 60.0;
            foreach (var b in Behaviours)
            {
                Call(b, "Update");
            }
            foreach (var routine in routines.ToList())
            {
                var wait = routine.Current as WaitForSeconds;
                if ((wait == null || time >= wait.end - 1e-6) && !Step(routine))
                {
                    routines.Remove(routine);
                }
            }
            key = KeyCode.None;
            if (pending != null)
            {
                var scene = pending;
                pending = null;
                Load(scene);
            }
        }

        internal static void Call(MonoBehaviour b, string methodName)
        {
            var method = b.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            Run(() => method?.Invoke(b, null));
        }

        public static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                var error = e is TargetInvocationException ? e.InnerException : e;
                Console.WriteLine(error.GetType().Name + ": " + error.Message + "\n" + error.StackTrace.Split('\n')[0]);
            }
        }

        internal static bool Step(IEnumerator routine)
        {
            bool more = false;
            Run(() => more = routine.MoveNext());
            return more;
        }
    }

    public class WaitForSeconds
    {
        internal readonly double end;

        /// <summary>
        /// The wait is counted on the stub's frame clock, which advances 1/60 s per Engine.Frame
        /// whatever real time passes. Unity instead uses scaled game time.
        /// </summary>
        public WaitForSeconds(float seconds)
        {
            end = Engine.time + seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute
    {
    }

    public struct Vector2
    {
        public float x, y;
        public static Vector2 zero { get { return new Vector2(0, 0); } }

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public class Sprite : Object
    {
    }

    public class Time
    {
        /// <summary>
        /// This is always 1/60 here, unlike Unity, where it is the measured length of the last
        /// frame.
        /// </summary>
        public static float deltaTime { get { return 1 / 60f; } }
    }

    /// <summary>
    /// Only two keys exist here, where Unity's KeyCode has many.
    /// </summary>
    public enum KeyCode
    {
        None,
        Escape
    }

    public class Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            return key == Engine.key;
        }
    }

    public class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }
    }

    public class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max)
        {
            return max <= min ? min : random.Next(min, max);
        }
    }

    public class AudioListener
    {
        public static bool pause;
    }

    // Settings: CODE2LEARN_DATA (default src/Assets of this checkout) and CODE2LEARN_SAVES (default saves/ in it).
    public class Application
    {
        /// <summary>
        /// Always false here, whereas Unity gives true while running in the Editor.
        /// </summary>
        public static bool isEditor { get { return false; } }
        /// <summary>
        /// Unity gives the project's Assets folder in the Editor or the player's data folder in a
        /// build; here the value comes from the setting.
        /// </summary>
        public static string dataPath { get { return Setting("CODE2LEARN_DATA", "src/Assets"); } }
        /// <summary>
        /// Unity returns a platform folder; here the directory is created on each read if it is
        /// missing.
        /// </summary>
        public static string persistentDataPath { get { return Directory.CreateDirectory(Setting("CODE2LEARN_SAVES", "saves")).FullName; } }

        static string Setting(string name, string inCheckout)
        {
            var value = Environment.GetEnvironmentVariable(name);
            if (!string.IsNullOrEmpty(value))
            {
                return value;
            }
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!Directory.Exists(Path.Combine(dir.FullName, "src/Assets")))
            {
                dir = dir.Parent;
            }
            return Path.Combine(dir.FullName, inCheckout);
        }

        public static void LoadLevel(string name)
        {
            SceneManagement.SceneManager.LoadScene(name);
        }
    }

    // Kept in persistentDataPath/PlayerPrefs, read and written at each call; each change is printed.
    public class PlayerPrefs
    {
        static string File { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs"); } }

        static Dictionary<string, object> Read()
        {
            if (!System.IO.File.Exists(File))
            {
                return new Dictionary<string, object>();
            }
            using (var stream = System.IO.File.OpenRead(File))
            {
                return (Dictionary<string, object>)new BinaryFormatter().Deserialize(stream);
            }
        }

        static void Write(string key, object value)
        {
            var prefs = Read();
            Console.WriteLine("PlayerPrefs: " + (key == null ? "all deleted" : key + " = " + value.ToString().Replace("\n", "\\n")));
            if (key == null)
            {
                prefs.Clear();
            }
            else
            {
                prefs[key] = value;
            }
            using (var stream = System.IO.File.Create(File))
            {
                new BinaryFormatter().Serialize(stream, prefs);
            }
        }

        public static bool HasKey(string key)
        {
            return Read().ContainsKey(key);
        }

        public static int GetInt(string key)
        {
            object value;
            return Read().TryGetValue(key, out value) && value is int ? (int)value : 0;
        }

        public static string GetString(string key)
        {
            object value;
            return Read().TryGetValue(key, out value) && value is string ? (string)value : "";
        }

        public static void SetInt(string key, int value)
        {
            Write(key, value);
        }

        public static void SetString(string key, string value)
        {
            Write(key, value);
        }

        public static void DeleteAll()
        {
            Write(null, null);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public class SceneManager
    {
        /// <summary>
        /// Only a scene name is accepted here, and it is only recorded; Engine.Frame loads it at
        /// its end. Unity also offers an overload that takes a build index.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            if (Thread.CurrentThread != Engine.main)
            {
                throw new InvalidOperationException("LoadScene can only be called from the main thread");
            }
            Engine.pending = sceneName;
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();

        /// <summary>
        /// This always returns true and stores any name, unlike Unity, which returns false for a
        /// parameter the mixer does not expose.
        /// </summary>
        public bool SetFloat(string name, float value)
        {
            values[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value)
        {
            return values.TryGetValue(name, out value);
        }
    }
}
