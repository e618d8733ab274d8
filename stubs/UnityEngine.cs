// Stand-in for the parts of Unity's engine API (UnityEngine, UnityEngine.UI) that the scripts in
// src/ and the example call. Unity can't run here: this runs the scripts' messages, time, input, a
// plain physics step (axis-aligned boxes, positions in world space) and PlayerPrefs the way Unity
// does for them. Engine is the player loop that Unity keeps inside, for the example to drive.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 left => new Vector3(-1, 0, 0);
        public static Vector3 right => new Vector3(1, 0, 0);
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
        public static Vector3 operator /(Vector3 a, float f) => new Vector3(a.x / f, a.y / f, a.z / f);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
    }

    public struct Color
    {
        /// <summary>
        /// All components are zero here, unlike Unity, whose red is (1, 0, 0, 1).
        /// </summary>
        public static Color red => new Color();
    }

    public static class Mathf
    {
        public const float Infinity = float.PositiveInfinity;
        public static float Clamp(float v, float min, float max) => v < min ? min : v > max ? max : v;
        public static float Clamp01(float v) => Clamp(v, 0, 1);
    }

    public static class Random
    {
        /// <summary>
        /// Seeded with 1 and reseeded by Engine.reset, so rolls repeat; Unity seeds its Random
        /// differently on each start.
        /// </summary>
        internal static System.Random source = new System.Random(1);
        public static float Range(float min, float max) => min + (float)source.NextDouble() * (max - min);
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920, unlike Unity, which reports the real screen's height.
        /// </summary>
        public static int height => 1920;
    }

    public enum KeyCode { Space, Escape, LeftArrow, RightArrow, DownArrow, Keypad1, Keypad2, Keypad4, Keypad6 }

    public enum TouchPhase { Began, Moved, Ended }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        internal static HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        internal static List<Touch> touchList = new List<Touch>();
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        /// <summary>
        /// Only Jump, bound to Space, is known here, and any other name gives false; Unity reads
        /// the buttons set up in its Input Manager.
        /// </summary>
        public static bool GetButtonUp(string button) => button == "Jump" && up.Contains(KeyCode.Space);
        public static int touchCount => touchList.Count;
        public static Touch[] touches => touchList.ToArray();
        public static Vector3 mousePosition { get; internal set; }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Kept in memory only and cleared by Engine.reset, unlike Unity, which keeps PlayerPrefs
        /// between runs.
        /// </summary>
        internal static Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key) => values.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        /// <summary>
        /// Draws nothing, where Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
    }

    public static class Application
    {
        /// <summary>
        /// Prints the address instead of opening it, as Unity would.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("open " + url);
        public static void LoadLevel(string name) => Engine.levelToLoad = name;
        public static void Quit() => Engine.quit = true;
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored: Unity adds the required component when the script is added, and
        /// this stub does not.
        /// </summary>
        public RequireComponent(Type type) { }
    }

    public class GameObject
    {
        public string name;
        public string tag = "Untagged";
        public Transform transform { get; }
        internal List<Component> components = new List<Component>();
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // No Awake or OnEnable is called here; Unity calls them at once when a script is added
            // to an active object, while this stub wakes scripts only in Engine.load and
            // SetActive.
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

        IEnumerable<GameObject> tree() => new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.tree()));

        public void SetActive(bool value)
        {
            var was = tree().Where(o => o.activeInHierarchy).ToList();
            activeSelf = value;
            if (Engine.loading) return;
            foreach (var o in tree().Where(o => o.activeInHierarchy != was.Contains(o)).ToList())
            {
                if (value) Engine.wake(o);
                else Engine.send(o, "OnDisable");
            }
        }

        public void SendMessage(string methodName) => Engine.send(this, methodName);

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag);
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Setting this calls no OnEnable or OnDisable, unlike Unity.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));
    }

    public class Transform : Component
    {
        /// <summary>
        /// These are world-space fields, so moving a parent leaves its children where they are,
        /// unlike Unity, where children move with their parent.
        /// </summary>
        public Vector3 position, localEulerAngles, localScale = new Vector3(1, 1, 1);
        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent
        {
            get => parentTransform;
            set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
        }

        // Along the world's axes: the keeper, the one object moved this way, is never turned.
        public void Translate(Vector3 translation) => position += translation;

        public void LookAt(Transform target)
        {
            var d = target.position - position;
            var toDegrees = 180 / Math.PI;
            localEulerAngles = new Vector3((float)(-Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * toDegrees), (float)(Math.Atan2(d.x, d.z) * toDegrees), 0);
        }
    }

    public enum ForceMode { Force, Impulse }

    public class Rigidbody : Component
    {
        public float mass = 1, drag, angularDrag = 0.05f;
        public bool isKinematic;
        public Vector3 velocity;
        public Vector3 position => transform.position;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) =>
            velocity += mode == ForceMode.Impulse ? force / mass : force * (Time.deltaTime / mass);

        public void AddForce(float x, float y, float z) => AddForce(new Vector3(x, y, z));
    }

    // A box around the object's position: rotation and scale are not taken into account.
    public class Collider : Component
    {
        public bool isTrigger;
        public PhysicMaterial material;
        public Vector3 size = new Vector3(1, 1, 1);

        internal bool overlaps(Collider other, float margin)
        {
            var d = transform.position - other.transform.position;
            var reach = (size + other.size) / 2 + new Vector3(margin, margin, margin);
            return Math.Abs(d.x) < reach.x && Math.Abs(d.y) < reach.y && Math.Abs(d.z) < reach.z;
        }
    }

    public class PhysicMaterial
    {
        public float bounciness;
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, int> integers = new Dictionary<string, int>();
        public void SetInteger(string name, int value) => integers[name] = value;
        public int GetInteger(string name) => integers.TryGetValue(name, out var v) ? v : 0;
    }

    public class AudioClip
    {
        public string name;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool mute;
        /// <summary>
        /// Never goes back to false, unlike Unity, where it does when the clip ends.
        /// </summary>
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            sound(clip);
        }

        /// <summary>
        /// volumeScale is ignored.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale = 1) => sound(clip);

        void sound(AudioClip played)
        {
            if (!mute && played != null) Console.WriteLine("sound: " + played.name);
        }
    }

    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<(MonoBehaviour script, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static double clock, physicsClock;
        internal static bool loading;
        public static string levelToLoad;
        public static bool quit;
        public const float step = 0.02f;
        // A frame's length; when it is shorter than step, some frames have no physics step, as on a fast device.
        public static float frameTime = step;
        static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);

        public static IEnumerable<MonoBehaviour> scripts => objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        // A new run: Unity's state as a game starts, with Random seeded the same every time.
        public static void reset()
        {
            clock = physicsClock = 0;
            frameTime = step;
            Time.time = 0;
            Time.timeScale = 1;
            PlayerPrefs.values.Clear();
            Random.source = new System.Random(1);
            quit = false;
        }

        // Drops the loaded scene, lets build make the next one, then wakes its active objects.
        public static void load(Action build)
        {
            objects.Clear();
            invokes.Clear();
            touching.Clear();
            levelToLoad = null;
            loading = true;
            build();
            loading = false;
            foreach (var o in objects.Where(o => o.activeInHierarchy).ToList()) wake(o);
        }

        public static void press(KeyCode key, bool down) => (down ? Input.down : Input.up).Add(key);

        public static void touch(Vector2 position, TouchPhase phase)
        {
            Input.touchList.Add(new Touch { position = position, phase = phase });
            if (Input.touchList.Count == 1) Input.mousePosition = new Vector3(position.x, position.y, 0);
        }

        public static void frame()
        {
            Time.deltaTime = frameTime * Time.timeScale;
            clock += Time.deltaTime;
            Time.time = (float)clock;
            var all = scripts;
            foreach (var s in all.Where(s => !s.started && live(s)))
            {
                s.started = true;
                call(s, "Start");
            }
            for (; physicsClock + step <= clock + 1e-6; physicsClock += step)
            {
                Time.deltaTime = step;
                each(all, "FixedUpdate");
                physics(step);
            }
            Time.deltaTime = frameTime * Time.timeScale;
            each(all, "Update");
            foreach (var i in invokes.Where(i => i.at <= Time.time).ToList())
            {
                invokes.Remove(i);
                call(i.script, i.method);
            }
            each(all, "LateUpdate");
            Input.down.Clear();
            Input.up.Clear();
            Input.touchList.Clear();
        }

        static bool live(MonoBehaviour s) => s.enabled && s.gameObject.activeInHierarchy;

        static void each(IEnumerable<MonoBehaviour> all, string method)
        {
            foreach (var s in all.Where(live)) call(s, method);
        }

        internal static void wake(GameObject o)
        {
            foreach (var s in o.components.OfType<MonoBehaviour>().ToList())
            {
                if (!s.awoken)
                {
                    s.awoken = true;
                    call(s, "Awake");
                }
                if (s.enabled) call(s, "OnEnable");
            }
        }

        internal static void send(GameObject o, string method, object argument = null)
        {
            foreach (var s in o.components.OfType<MonoBehaviour>().Where(live).ToList()) call(s, method, argument);
        }

        static void call(MonoBehaviour s, string name, object argument = null)
        {
            var key = (s.GetType(), name);
            if (!methods.TryGetValue(key, out var m))
                methods[key] = m = s.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            try { m.Invoke(s, m.GetParameters().Length == 0 ? null : new[] { argument }); }
            catch (TargetInvocationException e) { Console.WriteLine(e.InnerException); }
        }

        // Moves each body that isn't kinematic, then tells both sides of each box it starts to touch;
        // a solid box sends the body back, as its material's bounciness says, along the axis it went in by least.
        static void physics(float dt)
        {
            var colliders = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>()).ToList();
            foreach (var body in objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Rigidbody>()).Where(b => !b.isKinematic).ToList())
            {
                body.velocity = (body.velocity + gravity * dt) * Mathf.Clamp01(1 - body.drag * dt);
                body.transform.position += body.velocity * dt;
                var mine = body.GetComponent<Collider>();
                if (mine == null) continue;
                foreach (var other in colliders.Where(c => c.gameObject != body.gameObject))
                {
                    if (!mine.overlaps(other, 0))
                    {
                        if (!mine.overlaps(other, 0.1f)) touching.Remove((mine, other));
                        continue;
                    }
                    if (!other.isTrigger) bounce(body, mine, other);
                    // No OnTriggerExit or OnCollisionExit is ever sent, unlike Unity.
                    if (!touching.Add((mine, other))) continue;
                    if (other.isTrigger)
                    {
                        send(body.gameObject, "OnTriggerEnter", other);
                        send(other.gameObject, "OnTriggerEnter", mine);
                    }
                    else
                    {
                        send(body.gameObject, "OnCollisionEnter", new Collision { gameObject = other.gameObject });
                        send(other.gameObject, "OnCollisionEnter", new Collision { gameObject = body.gameObject });
                    }
                }
            }
        }

        static void bounce(Rigidbody body, Collider mine, Collider other)
        {
            var d = mine.transform.position - other.transform.position;
            var reach = (mine.size + other.size) / 2;
            float[] depth = { reach.x - Math.Abs(d.x), reach.y - Math.Abs(d.y), reach.z - Math.Abs(d.z) };
            float[] side = { Math.Sign(d.x), Math.Sign(d.y), Math.Sign(d.z) };
            int axis = Array.IndexOf(depth, depth.Min());
            float[] p = { body.transform.position.x, body.transform.position.y, body.transform.position.z };
            float[] v = { body.velocity.x, body.velocity.y, body.velocity.z };
            p[axis] += depth[axis] * side[axis];
            if (v[axis] * side[axis] < 0) v[axis] *= -(other.material?.bounciness ?? 0);
            body.transform.position = new Vector3(p[0], p[1], p[2]);
            body.velocity = new Vector3(v[0], v[1], v[2]);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
    }
}

namespace UnityEngine.Advertisements
{
    // src/ only imports this namespace; a namespace is only seen from another assembly through a type.
    public static class Advertisement
    {
    }
}
