// Stand-in for the Unity engine (UnityEngine core), written for this project: Unity can't run here.
// It holds the members that the game's scripts and the host call: objects and components, the
// messages that Unity sends by name, Instantiate and Destroy, the frame loop with its time, input,
// the camera, PlayerPrefs, Random, the math types, the Animator, audio and Resources.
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
        /// <summary>
        /// A component's name stays null in this stub, unlike Unity, where a component's name is
        /// its GameObject's name.
        /// </summary>
        public string name;
        internal bool destroyed;
        // Set by Destroy; the object stays until the end of the frame, but takes no more part in physics.
        internal bool dying;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;

        public override bool Equals(object o) => o is Object u && this == u;

        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object o) => Engine.Destroy(o);

        public static GameObject Instantiate(GameObject original) => Engine.Clone(original);
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.Register(this);
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T();
            Attach(c);
            Engine.Awake(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components)
            {
                if (c is T t)
                {
                    return t;
                }
            }
            return default;
        }

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>
        /// Sends no OnEnable or OnDisable, unlike Unity.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Matches the whole name only; Unity also takes a path such as "parent/child".
        /// Transform.Find here likewise looks at direct children by name only.
        /// </summary>
        public static GameObject Find(string name) => Engine.Find(name);

        /// <summary>
        /// A method that no script has is silently skipped, unlike Unity, whose default SendMessage
        /// logs an error when nothing receives it.
        /// </summary>
        public void SendMessage(string methodName)
        {
            foreach (var c in components.ToArray())
            {
                Engine.Call(c, methodName);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        internal bool started;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 eulerAngles;

        /// <summary>
        /// A child's world position is its parent's plus localPosition, without the parent's scale
        /// or rotation, unlike Unity, which applies both.
        /// </summary>
        public Vector3 position
        {
            get => parentTransform is null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform is null ? value : value - parentTransform.position;
        }

        public Vector3 lossyScale
        {
            get
            {
                var s = localScale;
                return parentTransform is null ? s : new Vector3(s.x * parentTransform.lossyScale.x, s.y * parentTransform.lossyScale.y, s.z * parentTransform.lossyScale.z);
            }
        }

        // Setting the parent keeps the world position.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                var p = position;
                SetParentKeepLocal(value);
                position = p;
            }
        }

        internal void SetParentKeepLocal(Transform value)
        {
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public Transform Find(string n) => children.FirstOrDefault(c => c.gameObject.name == n);

        public void Rotate(Vector3 euler) => eulerAngles += euler;

        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
    }

    /// <summary>
    /// The engine's part: the scene's objects, the messages sent by name, the frame loop, and the
    /// destructions and scene loads at the end of each frame. The host builds the scene through
    /// Load and runs it with Frame.
    /// </summary>
    public static class Engine
    {
        public const float FrameTime = 1f / 60;
        internal static readonly List<GameObject> scene = new List<GameObject>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static Action builder;
        static bool loading, loadPending;
        static double now, fixedNow;

        /// <summary>Builds the first scene with the builder, which also builds it again at each LoadScene.</summary>
        public static void Load(Action sceneBuilder)
        {
            builder = sceneBuilder;
            LoadNow();
        }

        static void LoadNow()
        {
            loadPending = false;
            foreach (var go in scene.ToArray())
            {
                MarkDestroyed(go);
            }
            scene.Clear();
            pendingDestroy.Clear();
            Physics2D.Reset();
            loading = true;
            builder();
            loading = false;
            foreach (var c in AllComponents())
            {
                Awake(c);
            }
        }

        internal static void RequestLoad() => loadPending = true;

        /// <summary>Takes a hierarchy the host built out of the scene: a prefab is never found, updated or hit.</summary>
        public static GameObject Prefab(GameObject go)
        {
            foreach (var t in Tree(go.transform))
            {
                scene.Remove(t.gameObject);
            }
            return go;
        }

        public static IEnumerable<GameObject> SceneObjects => scene.Where(g => !g.destroyed);

        internal static void Register(GameObject go) => scene.Add(go);

        /// <summary>
        /// Awake runs whether or not the object is active, unlike Unity, which waits until the
        /// object is first activated.
        /// </summary>
        internal static void Awake(Component c)
        {
            if (!loading && scene.Contains(c.gameObject))
            {
                Call(c, "Awake");
            }
        }

        internal static GameObject Find(string name) => scene.FirstOrDefault(g => !g.destroyed && g.name == name && g.activeInHierarchy);

        static IEnumerable<Transform> Tree(Transform t) => new[] { t }.Concat(t.children.ToArray().SelectMany(Tree));

        static IEnumerable<Component> AllComponents() => scene.ToArray().Where(g => !g.destroyed).SelectMany(g => g.components.ToArray());

        /// <summary>Sends a message by name, private methods too; a script that throws is reported in one line.</summary>
        internal static void Call(Component c, string name, params object[] args)
        {
            if (c.destroyed || !(c is MonoBehaviour))
            {
                return;
            }
            var key = (c.GetType(), name, args.Length);
            if (!methods.TryGetValue(key, out var m))
            {
                m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
                methods[key] = m;
            }
            if (m == null)
            {
                return;
            }
            try
            {
                m.Invoke(c, args);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine($"exception in {c.GetType().Name}.{name}: {e.InnerException.GetType().Name}: {e.InnerException.Message}");
            }
        }

        internal static void Send(GameObject go, string name, object arg)
        {
            foreach (var c in go.components.ToArray())
            {
                Call(c, name, arg);
            }
        }

        internal static GameObject Clone(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            var copy = CloneTree(original, null, map);
            copy.name = original.name + "(Clone)";
            copy.transform.localPosition = original.transform.position;
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
            {
                for (var t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    // Every instance field is copied, private ones too, unlike Unity, which copies
                    // only serialized fields. Arrays of objects are copied with remapped
                    // references, but other arrays and lists are shared with the original, where
                    // Unity gives the copy its own.
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
                    }
                }
            }
            foreach (var c in map.Values.OfType<Component>().ToArray())
            {
                Awake(c);
            }
            return copy;
        }

        static GameObject CloneTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(original.name) { tag = original.tag };
            go.SetActive(original.activeSelf);
            map[original] = go;
            map[original.transform] = go.transform;
            go.transform.SetParentKeepLocal(parent);
            go.transform.localPosition = original.transform.localPosition;
            go.transform.localScale = original.transform.localScale;
            go.transform.eulerAngles = original.transform.eulerAngles;
            foreach (var c in original.components.Where(c => !(c is Transform) && !c.dying))
            {
                var copy = (Component)Activator.CreateInstance(c.GetType());
                go.Attach(copy);
                map[c] = copy;
            }
            foreach (var child in original.transform.children)
            {
                CloneTree(child.gameObject, go.transform, map);
            }
            return go;
        }

        // A reference to an object inside the original points at its copy.
        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out var m))
            {
                return m;
            }
            if (value is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
            {
                var copy = (Array)a.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(Remap(copy.GetValue(i), map), i);
                }
                return copy;
            }
            return value;
        }

        internal static void Destroy(Object o)
        {
            if (!o)
            {
                return;
            }
            pendingDestroy.Add(o);
            if (o is GameObject go)
            {
                foreach (var t in Tree(go.transform))
                {
                    t.gameObject.dying = true;
                    t.gameObject.components.ForEach(c => c.dying = true);
                }
            }
            o.dying = true;
        }

        static void MarkDestroyed(GameObject go)
        {
            foreach (var t in Tree(go.transform))
            {
                t.gameObject.destroyed = true;
                t.gameObject.components.ForEach(c => c.destroyed = true);
                scene.Remove(t.gameObject);
            }
        }

        /// <summary>One frame: pending Starts, the fixed steps (FixedUpdate, then physics), Update, then the
        /// frame's destructions and any scene load.</summary>
        public static void Frame()
        {
            Time.frameCount++;
            now += FrameTime;
            Time.time = (float)now;
            RunStarts();
            while (fixedNow + Time.fixedDeltaTime <= now + 1e-6)
            {
                fixedNow += Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                foreach (var c in ActiveComponents())
                {
                    Call(c, "FixedUpdate");
                }
                Physics2D.Step(Time.fixedDeltaTime);
            }
            Time.deltaTime = FrameTime;
            RunStarts();
            // No LateUpdate is sent in this stub, unlike Unity.
            foreach (var c in ActiveComponents())
            {
                Call(c, "Update");
                (c as Animator)?.Tick();
            }
            foreach (var o in pendingDestroy.ToArray())
            {
                if (o is GameObject go)
                {
                    go.transform.SetParentKeepLocal(null);
                    MarkDestroyed(go);
                }
                else if (o is Component c)
                {
                    c.gameObject.components.Remove(c);
                    c.destroyed = true;
                }
            }
            pendingDestroy.Clear();
            if (loadPending)
            {
                LoadNow();
            }
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / FrameTime); i++)
            {
                Frame();
            }
        }

        static IEnumerable<Component> ActiveComponents() => AllComponents().Where(c => !c.destroyed && c.gameObject.activeInHierarchy).ToArray();

        static void RunStarts()
        {
            foreach (var c in ActiveComponents().Where(c => !c.started))
            {
                c.started = true;
                Call(c, "Start");
            }
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        /// <summary>
        /// Fixed at 0.02, Unity's default; here it can't be set, unlike Unity.
        /// </summary>
        public static float fixedDeltaTime => 0.02f;
        public static int frameCount { get; internal set; }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1080 by 1920 screen, unlike Unity, which reports the real one.
        /// </summary>
        public static int width => 1080;
        public static int height => 1920;
    }

    /// <summary>The mouse, set by the host between frames.</summary>
    public static class Input
    {
        static bool held;
        static int downFrame = -1;
        public static Vector3 mousePosition { get; private set; }

        public static bool GetMouseButton(int button) => button == 0 && held;

        // True in the first frame after the press only.
        public static bool GetMouseButtonDown(int button) => button == 0 && held && downFrame == Time.frameCount;

        public static void Press(float x, float y)
        {
            mousePosition = new Vector3(x, y);
            if (!held)
            {
                downFrame = Time.frameCount + 1;
            }
            held = true;
        }

        public static void Release() => held = false;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main => Engine.SceneObjects.FirstOrDefault(g => g.tag == "MainCamera" && g.activeInHierarchy)?.GetComponent<Camera>();

        // An orthographic camera: the screen spans 2 x orthographicSize in height around the camera.
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float aspect = (float)Screen.width / Screen.height;
            var c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * orthographicSize * aspect, c.y + (p.y / Screen.height * 2 - 1) * orthographicSize, c.z + p.z);
        }
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        /// <summary>
        /// Settable here, so a test can take the network away; Unity's property is read-only.
        /// </summary>
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
    }

    /// <summary>
    /// Kept in memory, so a reloaded scene reads what the last one saved. Load reads them from a file and
    /// Save writes them back there (one "key, i or s, value" a line, tab-separated), as the Unity player
    /// keeps them on disk between launches; without Load nothing touches a file.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        static string file;

        public static void Load(string path)
        {
            file = path;
            foreach (var line in File.Exists(path) ? File.ReadAllLines(path) : new string[0])
            {
                var p = line.Split('\t', 3);
                prefs[p[0]] = p[1] == "i" ? int.Parse(p[2]) : p[2];
            }
        }

        public static void Save()
        {
            if (file != null)
            {
                File.WriteAllLines(file, prefs.Select(p => $"{p.Key}\t{(p.Value is int ? "i" : "s")}\t{p.Value}"));
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out var v) && v is int i ? i : defaultValue;

        public static void SetInt(string key, int value) => prefs[key] = value;

        public static string GetString(string key, string defaultValue = "") => prefs.TryGetValue(key, out var v) && v is string s ? s : defaultValue;

        public static void SetString(string key, string value) => prefs[key] = value;

        public static void DeleteAll() => prefs.Clear();
    }

    public static class Random
    {
        static System.Random rng = new System.Random();

        public static void InitState(int seed) => rng = new System.Random(seed);

        public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);

        /// <summary>
        /// The result can't equal max here, unlike Unity's float Range, which includes both ends.
        /// </summary>
        public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => new Vector2(0, 0);
        public float magnitude => (float)Math.Sqrt(x * x + y * y);

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator -(Vector2 a) => new Vector2(-a.x, -a.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static Vector2 operator *(float d, Vector2 a) => a * d;
        public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);

        public static float Dot(Vector2 a, Vector2 b) => a.x * b.x + a.y * b.y;

        public static float Distance(Vector2 a, Vector2 b) => (a - b).magnitude;

        public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
        {
            var d = target - current;
            float m = d.magnitude;
            return m <= maxDistanceDelta || m == 0 ? target : current + d / m * maxDistanceDelta;
        }

        public override string ToString() => $"({x:F2}, {y:F2})";
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 right => new Vector3(1, 0, 0);
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            var d = target - current;
            float m = d.magnitude;
            return m <= maxDistanceDelta || m == 0 ? target : current + d * (maxDistanceDelta / m);
        }

        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    /// <summary>A blank, named placeholder for the game's art.</summary>
    public class Sprite : Object
    {
        /// <summary>
        /// A public constructor that Unity's Sprite doesn't have; in Unity sprites come from assets
        /// or Sprite.Create.
        /// </summary>
        public Sprite(string name) => this.name = name;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1);
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
    }

    public struct AnimatorStateInfo
    {
        readonly string state;

        internal AnimatorStateInfo(string state) => this.state = state;

        public bool IsName(string name) => state == name;
    }

    /// <summary>Plays named states; a state may carry an end event that the scene sets, a method sent to the
    /// object once the state has played for its length.</summary>
    public class Animator : Behaviour
    {
        public string currentState { get; private set; } = "";
        float since;
        bool ended;
        readonly Dictionary<string, (string method, float length)> endEvents = new Dictionary<string, (string, float)>();

        public void SetEndEvent(string state, string method, float length) => endEvents[state] = (method, length);

        /// <summary>
        /// The layer and normalizedTime are ignored, so a state always plays from its start, unlike
        /// Unity, where normalizedTime sets the start point.
        /// </summary>
        public void Play(string stateName, int layer, float normalizedTime)
        {
            currentState = stateName;
            since = Time.time;
            ended = false;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo(currentState);

        internal void Tick()
        {
            if (!ended && endEvents.TryGetValue(currentState, out var e) && Time.time - since >= e.length)
            {
                ended = true;
                gameObject.SendMessage(e.method);
            }
        }
    }

    public class AudioClip : Object
    {
    }

    /// <summary>Plays nothing aloud: each clip played prints one line, so a run shows what was heard.</summary>
    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip, float volumeScale = 1)
        {
            Console.WriteLine("sound: " + (clip ? clip.name : "(no clip)") + (volumeScale != 1 ? " volume " + volumeScale : ""));
        }
    }

    /// <summary>Loads from the Resources folder beside the program; a file of that name stands for the asset.</summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object, new()
        {
            var dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
            var file = Path.GetFileName(path);
            if (Directory.Exists(dir) && Directory.GetFiles(dir).Any(f => Path.GetFileNameWithoutExtension(f) == file))
            {
                return new T { name = file };
            }
            return null;
        }
    }
}
