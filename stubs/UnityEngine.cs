// Stand-in for the Unity engine, which can't be had here. It is not the engine: it holds only what the
// game's scripts, the example and the tests call, and runs the scripts in Unity's order (Awake, Start,
// Update, Invoke, Destroy, messages). Nothing is drawn, no clip plays and no physics runs: the host
// (example/) delivers contacts as messages. Transforms keep world values only, so a child does not follow
// its parent. Host, at the bottom, is not a Unity API: it is this stand-in's own player loop.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool Destroyed;

        // As in Unity, a destroyed object equals null.
        static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.Destroyed; }
        public static bool operator ==(Object a, Object b) { return Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true; }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return Alive(o); }
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static GameObject Instantiate(GameObject original) { return original.Clone(null); }

        // Destroyed after t seconds of game time, with OnDestroy sent.
        public static void Destroy(GameObject obj, float t = 0)
        {
            // Takes only a GameObject, while Unity's Destroy also takes a component or asset.
            Host.After(t, () => { if (obj) obj.DestroyNow(); });
        }

        // The stand-in loads no other scene; Host.Clear ends the launch and takes these objects too.
        public static void DontDestroyOnLoad(Object target) { }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        bool _active = true;
        internal readonly List<Component> Components = new List<Component>();
        public Transform transform { get; private set; }

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Host.Objects.Add(this);
        }

        public bool activeSelf { get { return _active; } }
        public bool activeInHierarchy { get { return _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        string Path { get { return transform.parent == null ? name : transform.parent.gameObject.Path + "/" + name; } }

        public void SetActive(bool value)
        {
            _active = value;
            Wake();
        }

        // Awake for each component of this object and its children that is active and not awake yet.
        void Wake()
        {
            if (!activeInHierarchy)
                return;
            foreach (var c in Components.ToList())
                c.Wake();
            foreach (var child in transform.Children.ToList())
                child.gameObject.Wake();
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (!Components.Any(required.Type.IsInstanceOfType))
                    AddComponent(required.Type);
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            Components.Add(component);
            if (activeInHierarchy)
                component.Wake();
            return component;
        }

        public T GetComponent<T>() { return Components.OfType<T>().FirstOrDefault(); }

        // A plain name finds an active object anywhere; "A/B" finds B under A.
        public static GameObject Find(string path)
        {
            return Host.Objects.FirstOrDefault(o => o.activeInHierarchy && (o.Path == path || o.Path.EndsWith("/" + path)));
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that is not defined gives null in this stub, unlike Unity, which throws.
            return Host.Objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag);
        }

        // Calls the method of that name on every MonoBehaviour of this object.
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (var behaviour in Components.OfType<MonoBehaviour>().ToList())
                received |= Host.Call(behaviour, methodName, value);
            // Unity logs a missing receiver as an error; this stub throws instead.
            if (!received)
                throw new MissingMethodException("SendMessage " + methodName + " has no receiver on " + Path);
        }

        internal GameObject Clone(Transform parent)
        {
            var copy = new GameObject(parent == null ? name + "(Clone)" : name) { tag = tag, _active = _active };
            copy.transform.position = transform.position;
            copy.transform.rotation = transform.rotation;
            copy.transform.SetParent(parent);
            foreach (var c in Components)
                copy.Components.Add(c.CopyTo(copy));
            foreach (var child in transform.Children)
                child.gameObject.Clone(copy.transform);
            if (parent == null)
                copy.Wake();
            return copy;
        }

        internal void DestroyNow()
        {
            transform.SetParent(null);
            Kill();
        }

        void Kill()
        {
            Destroyed = true;
            Host.Objects.Remove(this);
            foreach (var c in Components)
            {
                if (c.Awake && c is MonoBehaviour)
                    Host.Call((MonoBehaviour)c, "OnDestroy");
                c.Destroyed = true;
            }
            foreach (var child in transform.Children.ToList())
                child.gameObject.Kill();
        }
    }

    public class Component : Object
    {
        internal bool Awake;
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

        public bool CompareTag(string t) { return gameObject.tag == t; }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var c = t.gameObject.GetComponent<T>();
                if (c != null)
                    return c;
            }
            return default(T);
        }

        internal void Wake()
        {
            if (Awake)
                return;
            Awake = true;
            OnAwake();
        }

        internal virtual void OnAwake() { }

        internal Component CopyTo(GameObject owner)
        {
            // MemberwiseClone keeps every field as it was, so a copied component still refers to
            // the original's objects, unlike Unity's Instantiate, which points references inside
            // the cloned hierarchy at the clones.
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            copy.Awake = false;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field: changing it calls no OnEnable or OnDisable, unlike Unity's enabled
        /// property.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool Started;

        internal override void OnAwake()
        {
            Host.Behaviours.Add(this);
            Host.Call(this, "Awake");
        }

        // Calls the method after that many seconds of game time.
        public void Invoke(string methodName, float time)
        {
            Host.After(time, () => { if (this) Host.Call(this, methodName); });
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        internal readonly List<Transform> Children = new List<Transform>();
        public Transform parent { get; private set; }
        public int childCount { get { return Children.Count; } }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
        }

        public Transform GetChild(int index) { return Children[index]; }

        // Without worldPositionStays the old position is taken as one relative to the new parent.
        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            if (parent != null)
                parent.Children.Remove(this);
            parent = p;
            if (p == null)
                return;
            p.Children.Add(this);
            if (!worldPositionStays)
            {
                position = p.position + position;
                rotation = p.rotation * rotation;
            }
        }

        public void LookAt(Transform target) { rotation = Quaternion.LookRotation(target.position - position); }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        static Quaternion Axis(float degrees, float ax, float ay, float az)
        {
            double half = degrees * Math.PI / 360;
            float s = (float)Math.Sin(half);
            return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
        }

        // Unity's order: around z, then x, then y.
        public static Quaternion Euler(float x, float y, float z) { return Axis(y, 0, 1, 0) * Axis(x, 1, 0, 0) * Axis(z, 0, 0, 1); }

        // Each angle in 0..360.
        public Vector3 eulerAngles
        {
            get
            {
                double sinX = Math.Max(-1, Math.Min(1, 2 * (w * x - y * z)));
                return new Vector3(Degrees(Math.Asin(sinX)),
                    Degrees(Math.Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y))),
                    Degrees(Math.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z))));
            }
        }

        static float Degrees(double radians) { return (float)((radians * 180 / Math.PI % 360 + 360) % 360); }

        // Looks along forward with the world's up; a zero forward gives identity.
        public static Quaternion LookRotation(Vector3 forward)
        {
            if (forward.x == 0 && forward.y == 0 && forward.z == 0)
                return identity;
            double flat = Math.Sqrt(forward.x * forward.x + forward.z * forward.z);
            return Euler(Degrees(Math.Atan2(-forward.y, flat)), Degrees(Math.Atan2(forward.x, forward.z)), 0);
        }

        // Blends along the shorter way and normalises.
        public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
        {
            float sign = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0 ? -1 : 1;
            var q = new Quaternion(a.x + (sign * b.x - a.x) * t, a.y + (sign * b.y - a.y) * t,
                a.z + (sign * b.z - a.z) * t, a.w + (sign * b.w - a.w) * t);
            float n = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            // t is not clamped here, unlike Unity's Quaternion.Lerp, which clamps it to 0..1.
            return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
        }
    }

    public static class Mathf
    {
        public static float Abs(float f) { return Math.Abs(f); }
        public static int Clamp(int value, int min, int max) { return Math.Max(min, Math.Min(max, value)); }
    }

    public static class Random
    {
        static System.Random _random = new System.Random();

        public static void InitState(int seed) { _random = new System.Random(seed); }
        /// <summary>
        /// NextDouble stays below 1, so max is never returned, whereas Unity's float Range can
        /// return max.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)_random.NextDouble() * (max - min); }
        // The upper bound is exclusive.
        public static int Range(int min, int max) { return max <= min ? min : _random.Next(min, max); }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale = 1;
    }

    // A store of parameters set and read by name or by hash; it plays no clips.
    public class Animator : Behaviour
    {
        readonly Dictionary<int, object> _params = new Dictionary<int, object>();

        /// <summary>
        /// string.GetHashCode on .NET Core can change from run to run, so these hashes are not
        /// stable as Unity's are; within one run, the name and hash setters and getters still
        /// agree.
        /// </summary>
        public static int StringToHash(string name) { return name.GetHashCode(); }

        public void SetInteger(int id, int value) { _params[id] = value; }
        public void SetTrigger(int id) { _params[id] = true; }
        public void SetTrigger(string name) { SetTrigger(StringToHash(name)); }
        public void SetBool(string name, bool value) { _params[StringToHash(name)] = value; }
        public void SetFloat(string name, float value) { _params[StringToHash(name)] = value; }
        public int GetInteger(string name) { return (int)Get(name, 0); }
        // A trigger reads as a bool that stays set.
        public bool GetBool(string name) { return (bool)Get(name, false); }

        object Get(string name, object unset)
        {
            object value;
            return _params.TryGetValue(StringToHash(name), out value) ? value : unset;
        }
    }

    // Plays nothing: a played source stays playing until stopped, and says so on standard output.
    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool playOnAwake = true;
        bool _paused;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            _paused = false;
            Console.WriteLine("sound " + gameObject.name);
        }

        public void Stop() { isPlaying = _paused = false; }

        public void Pause()
        {
            _paused = isPlaying;
            isPlaying = false;
        }

        public void UnPause()
        {
            isPlaying |= _paused;
            _paused = false;
        }

        internal override void OnAwake()
        {
            if (playOnAwake)
                Play();
        }
    }

    public class Collider : Behaviour { }

    public class Collision
    {
        public Collider collider;
    }

    // Kept in a file of the user's data folder, outside the repo, so values survive a restart.
    public static class PlayerPrefs
    {
        static Dictionary<string, int> _values;

        static readonly string FilePath = System.IO.Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) is var dir && dir != "" ? dir : System.IO.Path.GetTempPath(),
            "boxing-game", "PlayerPrefs.txt");

        static Dictionary<string, int> Values
        {
            get
            {
                if (_values != null)
                    return _values;
                _values = new Dictionary<string, int>();
                if (File.Exists(FilePath))
                    foreach (var line in File.ReadAllLines(FilePath))
                    {
                        int at = line.LastIndexOf('=');
                        _values[line.Substring(0, at)] = int.Parse(line.Substring(at + 1), CultureInfo.InvariantCulture);
                    }
                return _values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            int value;
            return Values.TryGetValue(key, out value) ? value : defaultValue;
        }

        /// <summary>
        /// The value stays only in memory until Save; Unity also writes PlayerPrefs when the
        /// application quits, which this stub does not.
        /// </summary>
        public static void SetInt(string key, int value) { Values[key] = value; }

        public static void Save()
        {
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(FilePath));
            File.WriteAllLines(FilePath, Values.Select(p => p.Key + "=" + p.Value.ToString(CultureInfo.InvariantCulture)));
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }
    }

    public static class Handheld
    {
        public static void Vibrate() { Console.WriteLine("vibrate"); }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type Type;
        public RequireComponent(Type type) { Type = type; }
    }

    // Not a Unity API: the stand-in's player loop, which the example and the tests drive.
    public static class Host
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
        static readonly List<KeyValuePair<float, Action>> _timers = new List<KeyValuePair<float, Action>>();
        static readonly Dictionary<string, MethodInfo> _methods = new Dictionary<string, MethodInfo>();

        internal static void After(float seconds, Action action)
        {
            _timers.Add(new KeyValuePair<float, Action>(Time.time + seconds, action));
        }

        static bool Running(MonoBehaviour b) { return b && b.enabled && b.gameObject.activeInHierarchy; }

        // One frame: Start where it is due, Update, then the Invokes and Destroys that are due in game time.
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (var b in Behaviours.ToList())
                if (Running(b) && !b.Started)
                {
                    b.Started = true;
                    Call(b, "Start");
                }
            foreach (var b in Behaviours.ToList())
                if (Running(b) && b.Started)
                    Call(b, "Update");
            while (true)
            {
                var due = _timers.Where(t => t.Key <= Time.time).OrderBy(t => t.Key).FirstOrDefault();
                if (due.Value == null)
                    break;
                _timers.Remove(due);
                due.Value();
            }
            Behaviours.RemoveAll(b => !b);
        }

        // The app loses (true) or regains (false) focus.
        public static void Pause(bool paused)
        {
            foreach (var b in Behaviours.ToList())
                if (b && b.gameObject.activeInHierarchy)
                    Call(b, "OnApplicationPause", paused);
        }

        // Ends the launch: every object goes, with no OnDestroy, and the clock starts again.
        public static void Clear()
        {
            foreach (var o in Objects)
            {
                o.Destroyed = true;
                foreach (var c in o.Components)
                    c.Destroyed = true;
            }
            Objects.Clear();
            Behaviours.Clear();
            _timers.Clear();
            Time.time = Time.deltaTime = 0;
            Time.timeScale = 1;
        }

        // Calls a method by name as Unity's messages do: public or private, declared on the class or a
        // base class, with the argument converted to a number or enum parameter.
        internal static bool Call(MonoBehaviour target, string name, object arg = null)
        {
            var type = target.GetType();
            string key = type.FullName + "." + name;
            MethodInfo method;
            if (!_methods.TryGetValue(key, out method))
            {
                for (; method == null && type != typeof(MonoBehaviour); type = type.BaseType)
                    method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                _methods[key] = method;
            }
            if (method == null)
                return false;
            var parameters = method.GetParameters();
            object[] args = null;
            if (parameters.Length == 1)
            {
                var p = parameters[0].ParameterType;
                if (p.IsEnum)
                    arg = arg is string ? Enum.Parse(p, (string)arg) : Enum.ToObject(p, arg);
                else if (p.IsPrimitive && arg is IConvertible)
                    arg = Convert.ChangeType(arg, p, CultureInfo.InvariantCulture);
                args = new[] { arg };
            }
            method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
            return true;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }
}
