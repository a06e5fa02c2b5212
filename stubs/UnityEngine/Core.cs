// Stand-in for the Unity engine (UnityEngine): a plain scene of GameObjects and components with
// Unity's lifecycle, coroutines, Invoke and game time, so that the project's scripts run without Unity.
// Only the members the scripts call. Engine is the stand-in's own entry: it builds the scene and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>Stand-in only: holds the scene and runs its frames.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour owner, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<GameObject> toDestroy = new List<GameObject>();
        internal static readonly List<Task> requests = new List<Task>();
        internal static bool loading, reload;
        static Action builder;

        /// <summary>Errors and exceptions logged by the scripts since the scene was last loaded.</summary>
        public static readonly List<string> Errors = new List<string>();

        /// <summary>Registers the scene's builder (used again by SceneManager.LoadScene) and loads the scene.</summary>
        public static void Load(Action build)
        {
            builder = build;
            Errors.Clear();
            Rebuild();
        }

        static void Rebuild()
        {
            foreach (var root in roots.ToArray()) root.MarkDestroyed();
            roots.Clear();
            coroutines.Clear();
            invokes.Clear();
            loading = true;
            try { builder(); } finally { loading = false; }
            foreach (var b in Behaviours()) b.Awaken();
        }

        static List<MonoBehaviour> Behaviours()
        {
            var all = new List<MonoBehaviour>();
            foreach (var root in roots.ToArray()) root.Collect(all);
            return all;
        }

        /// <summary>Runs n frames; each advances game time by Time.deltaTime.</summary>
        public static void Frames(int n)
        {
            for (int i = 0; i < n; i++) Frame();
        }

        static void Frame()
        {
            // Requests in flight end within the frame they were sent in, so runs do not depend on timing.
            Task.WaitAll(requests.ToArray(), 10000);
            requests.RemoveAll(t => t.IsCompleted);
            foreach (var b in Behaviours())
            {
                if (!b.isActiveAndEnabled) continue;
                Run(() =>
                {
                    b.Awaken();
                    if (!b.started)
                    {
                        b.started = true;
                        b.Call("Start");
                    }
                    if (b.isActiveAndEnabled) b.Call("Update");
                });
            }
            foreach (var c in coroutines.ToArray()) c.Step();
            foreach (var i in invokes.Where(i => i.time <= Time.time).ToArray())
            {
                invokes.Remove(i);
                if (i.owner) Run(() => i.owner.Call(i.method));
            }
            foreach (var g in toDestroy.ToArray()) g.MarkDestroyed();
            toDestroy.Clear();
            if (reload)
            {
                reload = false;
                Rebuild();
            }
            Time.time += Time.deltaTime;
        }

        internal static void Run(Action a)
        {
            try { a(); }
            catch (Exception e) { Debug.LogException(e is TargetInvocationException t ? t.InnerException : e); }
        }
    }

    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        public static implicit operator bool(Object o) => o is not null && !o.destroyed;

        /// <summary>
        /// Only a GameObject can be copied here, and a component throws InvalidCastException; Unity
        /// clones the component's object and returns the copied component.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            var copy = ((GameObject)(Object)original).Copy(null);
            copy.name += "(Clone)";
            return (T)(Object)copy;
        }

        /// <summary>
        /// Only GameObjects are queued, so a component passed in stays attached; Unity removes it
        /// at the end of the frame.
        /// </summary>
        public static void Destroy(Object o)
        {
            if (o is GameObject g) Engine.toDestroy.Add(g);
        }

        internal Object CloneFields() => (Object)MemberwiseClone();

        public override string ToString() => name + " (" + GetType().Name + ")";
    }

    public class GameObject : Object
    {
        internal bool active = true;
        internal readonly List<Component> components = new List<Component>();
        public readonly Transform transform;

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            if (inScene) Engine.roots.Add(this);
        }

        public bool activeSelf => active;

        public bool activeInHierarchy => active && !destroyed &&
            (transform.parent == null ? Engine.roots.Contains(this) : transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            if (!value) Engine.coroutines.RemoveAll(c => c.owner.transform.IsChildOf(transform));
            else if (activeInHierarchy && !Engine.loading) foreach (var b in Collect(new List<MonoBehaviour>())) b.Awaken();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            Serialized.Fill(c, 0);
            if (c is MonoBehaviour b && activeInHierarchy && !Engine.loading) b.Awaken();
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public static GameObject Find(string path)
        {
            var parts = path.Split('/');
            foreach (var root in Engine.roots.ToArray())
                foreach (var g in root.Descendants())
                {
                    if (g.name != parts[0] || !g.activeInHierarchy) continue;
                    var t = g.transform;
                    for (int i = 1; t != null && i < parts.Length; i++)
                        t = t.children.FirstOrDefault(c => c.name == parts[i] && c.gameObject.activeInHierarchy);
                    if (t != null) return t.gameObject;
                }
            return null;
        }

        internal IEnumerable<GameObject> Descendants()
        {
            yield return this;
            foreach (var c in transform.children.ToArray())
                foreach (var g in c.gameObject.Descendants()) yield return g;
        }

        internal List<MonoBehaviour> Collect(List<MonoBehaviour> all)
        {
            if (activeInHierarchy) foreach (var g in Descendants()) if (g.activeInHierarchy) all.AddRange(g.components.OfType<MonoBehaviour>());
            return all;
        }

        internal GameObject Copy(Transform parent)
        {
            var g = new GameObject(name, parent == null) { active = active };
            g.transform.parent = parent;
            g.transform.localScale = transform.localScale;
            foreach (var c in components.Skip(1))
            {
                // Components are copied field by field, so references to objects inside the
                // original still point at the originals; Unity redirects them to the copies.
                var k = (Component)c.CloneFields();
                k.gameObject = g;
                k.OnCloned();
                g.components.Add(k);
            }
            foreach (var child in transform.children) child.gameObject.Copy(g.transform);
            return g;
        }

        internal void MarkDestroyed()
        {
            transform.parent = null;
            Engine.roots.Remove(this);
            foreach (var g in Descendants().ToArray())
            {
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
            }
            Engine.coroutines.RemoveAll(c => c.owner.destroyed);
            Engine.invokes.RemoveAll(i => i.owner.destroyed);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal virtual void OnCloned() { }
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get => parentTransform;
            set
            {
                if (parentTransform != null) parentTransform.children.Remove(this);
                else Engine.roots.Remove(gameObject);
                parentTransform = value;
                if (value != null) value.children.Add(this);
                else if (!gameObject.destroyed) Engine.roots.Add(gameObject);
            }
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
        public bool IsChildOf(Transform t) => this == t || (parent != null && parent.IsChildOf(t));
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool awake, started;
        public bool isActiveAndEnabled => enabled && !destroyed && gameObject.activeInHierarchy;

        internal override void OnCloned() => awake = started = false;
    }

    public class MonoBehaviour : Behaviour
    {
        internal void Call(string method)
        {
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(this, null);
        }

        /// <summary>
        /// Only Awake, Start, Update and Invoke targets are called by name in this stub; OnEnable,
        /// OnDisable, OnDestroy, LateUpdate and FixedUpdate never run, unlike in Unity.
        /// </summary>
        internal void Awaken()
        {
            if (awake) return;
            awake = true;
            Engine.Run(() => Call("Awake"));
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(c);
            c.Step();
            return c;
        }

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));

        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        object waitFor;

        internal void Step()
        {
            if (waitFor is WaitForSeconds w && Time.time < w.until) return;
            if (waitFor is AsyncOperation op && !op.isDone) return;
            try
            {
                if (routine.MoveNext()) waitFor = routine.Current;
                else Engine.coroutines.Remove(this);
            }
            catch (Exception e)
            {
                Engine.coroutines.Remove(this);
                Debug.LogException(e);
            }
        }
    }

    public class AsyncOperation
    {
        /// <summary>
        /// Always done in this stub, so an operation of this type never holds a coroutine back; in
        /// Unity isDone stays false until the operation finishes.
        /// </summary>
        public virtual bool isDone => true;
    }

    public class WaitForSeconds
    {
        internal readonly float until;
        public WaitForSeconds(float seconds) => until = Time.time + seconds;
    }

    public static class Time
    {
        /// <summary>
        /// A fixed 0.05 s step, and time moves only when Engine runs a frame; in Unity deltaTime is
        /// measured each frame and time follows the clock.
        /// </summary>
        public static float deltaTime = 0.05f;
        public static float time;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogWarning(object message) => Console.Error.WriteLine("Warning: " + message);

        public static void LogError(object message)
        {
            Engine.Errors.Add(message + "");
            Console.Error.WriteLine("Error: " + message);
        }

        public static void LogException(Exception e) => LogError(e);
    }

    public static class Application
    {
        /// <summary>
        /// Read from PERSISTENT_DATA_PATH, or else the temp folder, and assignable; in Unity it is
        /// a read-only folder per application.
        /// </summary>
        public static string persistentDataPath = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH") ?? Path.Combine(Path.GetTempPath(), "restaurant-app");
        /// <summary>
        /// Always LinuxPlayer here, whatever machine runs it.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
    }

    public enum RuntimePlatform { Android, IPhonePlayer, LinuxPlayer }

    public enum ScreenOrientation { Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

    public static class Screen
    {
        /// <summary>
        /// A plain field: setting it rotates nothing, unlike in Unity.
        /// </summary>
        public static ScreenOrientation orientation;
    }

    public static class PlayerPrefs
    {
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        /// <summary>
        /// Every call reads and rewrites a JSON file, so values reach disk at once and all keys
        /// share one string table; Unity keeps prefs in memory until Save or quit and stores each
        /// type separately.
        /// </summary>
        static Dictionary<string, string> Load() => File.Exists(FilePath)
            ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
            : new Dictionary<string, string>();

        static void Save(Dictionary<string, string> prefs)
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(prefs));
        }

        public static string GetString(string key) => Load().TryGetValue(key, out var v) ? v : "";
        public static float GetFloat(string key) => Load().TryGetValue(key, out var v) ? float.Parse(v, CultureInfo.InvariantCulture) : 0;
        public static bool HasKey(string key) => Load().ContainsKey(key);

        public static void SetString(string key, string value)
        {
            var prefs = Load();
            prefs[key] = value;
            Save(prefs);
        }

        public static void DeleteKey(string key)
        {
            var prefs = Load();
            prefs.Remove(key);
            Save(prefs);
        }
    }

    public static class JsonUtility
    {
        /// <summary>
        /// Including fields makes System.Text.Json also read and write public properties, which
        /// Unity's JsonUtility ignores.
        /// </summary>
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static T FromJson<T>(string json)
        {
            var o = JsonSerializer.Deserialize<T>(json, options);
            Serialized.Fill(o, 0);
            return o;
        }

        public static string ToJson(object o) => JsonSerializer.Serialize(o, o.GetType(), options);
    }

    /// <summary>Unity never leaves a serialized List or [Serializable] class field null.</summary>
    static class Serialized
    {
        internal static void Fill(object o, int depth)
        {
            if (o == null || o is string || depth > 7 || (depth > 0 && o is Object)) return;
            for (var t = o.GetType(); t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
                    var type = f.FieldType;
                    bool list = type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>);
                    bool serializable = type.IsClass && type != typeof(string) && type.Attributes.HasFlag(TypeAttributes.Serializable)
                        && !typeof(Object).IsAssignableFrom(type);
                    if (!list && !serializable) continue;
                    var value = f.GetValue(o);
                    if (value == null) f.SetValue(o, value = Activator.CreateInstance(type));
                    if (list) foreach (var e in (IList)value) Fill(e, depth + 1);
                    else Fill(value, depth + 1);
                }
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// One scene only: GetActiveScene covers every root, and LoadScene ignores its build index and
    /// reruns the builder given to Engine.Load, whereas Unity loads the scene at that index.
    /// </summary>
    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene();

        /// <summary>At the end of the frame the scene is destroyed and built again by the registered builder.</summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.reload = true;
    }

    public struct Scene
    {
        public GameObject[] GetRootGameObjects() => Engine.roots.ToArray();
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke() => listeners.ToList().ForEach(l => l());
    }
}
