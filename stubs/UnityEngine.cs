// Stand-in for the Unity engine (UnityEngine, UnityEngine.SceneManagement), which cannot run here:
// only the members the game's scripts call, plus Engine, the small surface host/ drives it with.
// Nothing is drawn and no sound is played; screen coordinates are world units.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class HideInInspector : Attribute { }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 up => new Vector2(0, 1);
        public static Vector2 down => new Vector2(0, -1);
        public static Vector2 left => new Vector2(-1, 0);
        public static Vector2 right => new Vector2(1, 0);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        // Equal within the engine's tolerance: a distance under 1e-5.
        public static bool operator ==(Vector3 a, Vector3 b)
        {
            Vector3 d = a - b;
            return d.x * d.x + d.y * d.y + d.z * d.z < 1e-10f;
        }
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
        internal float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        /// <summary>
        /// Only x and y are printed, with at most two decimals; Unity's Vector3.ToString also
        /// prints z.
        /// </summary>
        public override string ToString() => $"({x:0.##}, {y:0.##})";
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public class Object
    {
        public string name;
        internal bool destroyed;

        public static void Destroy(Object obj)
        {
            if (obj != null) Engine.toDestroy.Add(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((target as GameObject) ?? ((Component)target).gameObject).kept = true;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject;
            GameObject copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
            copy.transform.position = position;
            // Only a GameObject original can be copied here. Its components are cloned field by
            // field, its children are not copied, and the rotation is ignored, whereas Unity
            // copies the whole hierarchy.
            foreach (Component component in source.components) copy.Attach(component.CopyFor(copy));
            Engine.Wake(copy);
            return copy as T;
        }

        // A destroyed object compares equal to null, as in the engine.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object obj) => obj != null;
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        internal bool active = true, kept;
        internal int order = Engine.made++;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        // A coroutine ends when its object is deactivated.
        public void SetActive(bool value)
        {
            active = value;
            if (value) Engine.Wake(this);
            else Engine.coroutines.RemoveAll(c => !Engine.Live(c.owner));
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = Attach(new T());
            Engine.Wake(this);
            return component;
        }

        internal T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }

    // Position in the world; a parent's moves carry its children. Rotation is kept but not applied.
    public class Transform
    {
        public GameObject gameObject;
        /// <summary>
        /// Setting parent keeps localPosition, so the world position jumps. In Unity, assigning
        /// transform.parent keeps the world position.
        /// </summary>
        public Transform parent;
        public Vector3 localPosition, eulerAngles;
        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }
        public void Translate(Vector3 translation) => position += translation;
        public void Rotate(Vector3 eulers) => eulerAngles += eulers;
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal Component CopyFor(GameObject target)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = target;
            if (copy is MonoBehaviour behaviour) behaviour.awoken = behaviour.started = false;
            return copy;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = this, routine = routine };
            coroutine.Step();
            return coroutine;
        }

        public static void print(object message) => Console.WriteLine(message);
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double resumeAt;
        internal int frame;

        // Runs to the next yield: null waits a frame, WaitForSeconds that much scaled time.
        internal void Step()
        {
            frame = Engine.frame;
            if (!Engine.Call(owner, "coroutine", () => routine.MoveNext())) return;
            // Any other yielded value also counts as one frame here, whereas Unity waits for a
            // yielded Coroutine to finish.
            resumeAt = Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0);
            Engine.coroutines.Add(this);
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class Material
    {
        public Color color = new Color(1f, 1f, 1f, 1f);
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Material material = new Material();
    }

    public class Collider2D : Component { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    // No sound device: it keeps the flag.
    public class AudioSource : Component
    {
        /// <summary>
        /// isPlaying stays true until Stop, since no clip ever ends; Unity's turns false when a
        /// clip finishes.
        /// </summary>
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    // Nothing is drawn.
    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
    }

    public class Camera
    {
        public static Camera main { get; } = new Camera();
        /// <summary>
        /// Returns the point unchanged, whereas Unity converts it from screen pixels.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        // The active collider containing the point that is nearest the camera (lowest z; on a tie,
        // the one made last).
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            // Only BoxCollider2D is tested, as an axis-aligned box that ignores rotation, so other
            // Collider2D types are never hit, unlike in Unity.
            BoxCollider2D hit = Engine.objects.Where(o => o.activeInHierarchy)
                .SelectMany(o => o.components.OfType<BoxCollider2D>())
                .Where(c => Math.Abs(origin.x - c.gameObject.transform.position.x) <= c.size.x / 2
                    && Math.Abs(origin.y - c.gameObject.transform.position.y) <= c.size.y / 2)
                .OrderBy(c => c.gameObject.transform.position.z).ThenByDescending(c => c.gameObject.order)
                .FirstOrDefault();
            return new RaycastHit2D { collider = hit };
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>
        /// Each frame is a fixed 1/60 of a second scaled by timeScale, not the measured frame time
        /// Unity gives.
        /// </summary>
        public static float deltaTime => timeScale / 60f;
        internal static double time;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        internal static bool held, down, up;
        public static Vector3 mousePosition => Engine.pointer;
        public static bool GetMouseButtonDown(int button) => down;
        public static bool GetMouseButton(int button) => held;
        public static bool GetMouseButtonUp(int button) => up;
        public static bool GetKeyDown(KeyCode key) => Engine.key == key;
    }

    public static class Random
    {
        static System.Random generator = new System.Random();
        public static void InitState(int seed) => generator = new System.Random(seed);
        public static int Range(int minInclusive, int maxExclusive) => maxExclusive <= minInclusive ? minInclusive : generator.Next(minInclusive, maxExclusive);
    }

    // Kept in a text file, key=value a line, written at each SetInt: the file named by the
    // environment variable PLAYERPREFS, else playerprefs.txt in the working folder.
    public static class PlayerPrefs
    {
        static string loadedFrom;
        static Dictionary<string, int> values;

        static Dictionary<string, int> Values
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt";
                if (path != loadedFrom)
                {
                    loadedFrom = path;
                    values = File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('='))
                        .ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
                }
                return values;
            }
        }

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out int value) ? value : defaultValue;
        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            File.WriteAllLines(loadedFrom, values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Application
    {
        public static void Quit() => Engine.quit = true;
    }

    // The surface host/ drives the engine with: scene builders, the pointer, its button and keys,
    // and one frame at a time.
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> toDestroy = new List<Object>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static int frame, made;
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static bool building;
        internal static string sceneToLoad;
        public static string scene;
        public static bool quit;
        public static Vector3 pointer;
        public static bool button;
        public static KeyCode? key;

        public static IEnumerable<GameObject> Active => objects.Where(o => o.activeInHierarchy).ToList();

        public static void Register(string name, Action builder) => builders[name] = builder;

        // A prefab stands outside the scene; only its copies are in it.
        public static GameObject Prefab(GameObject obj)
        {
            objects.Remove(obj);
            return obj;
        }

        // Clears the scene and every object kept across loads.
        public static void Reset()
        {
            foreach (GameObject obj in objects) obj.destroyed = true;
            objects.Clear();
            toDestroy.Clear();
            coroutines.Clear();
            Time.timeScale = 1;
            quit = button = Input.held = false;
            key = null;
            sceneToLoad = null;
        }

        // Awake, once, for the behaviours of an object made or first activated, and its children.
        internal static void Wake(GameObject obj)
        {
            if (building || !obj.activeInHierarchy) return;
            foreach (MonoBehaviour behaviour in obj.components.OfType<MonoBehaviour>().ToList().Where(b => !b.awoken))
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake");
            }
            foreach (GameObject child in Children(obj)) Wake(child);
        }

        static List<GameObject> Children(GameObject obj) => objects.Where(o => o.transform.parent == obj.transform).ToList();

        static IEnumerable<MonoBehaviour> Behaviours() => objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>().ToList());

        // An exception thrown from a script is printed and the game goes on.
        internal static bool Call(MonoBehaviour behaviour, string what, Func<bool> call)
        {
            try { return call(); }
            catch (Exception e)
            {
                if (e is TargetInvocationException) e = e.InnerException;
                Console.WriteLine($"{e.GetType().Name} in {behaviour.GetType().Name}.{what}: {e.Message}");
                return false;
            }
        }

        // Calls a message by name, whatever its access.
        internal static void Send(MonoBehaviour behaviour, string message)
        {
            MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null) Call(behaviour, message, () => method.Invoke(behaviour, null) == null);
        }

        // Calls the message on every behaviour of the object.
        internal static void SendMessage(GameObject obj, string message)
        {
            foreach (MonoBehaviour behaviour in obj.components.OfType<MonoBehaviour>().ToList()) Send(behaviour, message);
        }

        internal static bool Live(MonoBehaviour behaviour) => !behaviour.destroyed && behaviour.gameObject.activeInHierarchy && behaviour.gameObject.components.Contains(behaviour);

        public static void Step()
        {
            frame++;
            Time.time += Time.deltaTime;
            Input.down = button && !Input.held;
            Input.up = !button && Input.held;
            Input.held = button;
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.started))
            {
                if (!Live(behaviour)) continue;
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            if (Input.down)
            {
                Collider2D hit = Physics2D.Raycast(pointer, Vector2.zero).collider;
                if (hit != null) SendMessage(hit.gameObject, "OnMouseDown");
            }
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.started))
            {
                if (Live(behaviour)) Send(behaviour, "Update");
            }
            foreach (Coroutine coroutine in coroutines.ToList())
            {
                if (!Live(coroutine.owner)) coroutines.Remove(coroutine);
                else if (coroutine.frame < frame && Time.time >= coroutine.resumeAt - 1e-6)
                {
                    coroutines.Remove(coroutine);
                    coroutine.Step();
                }
            }
            foreach (Object obj in toDestroy.ToList()) DestroyNow(obj);
            toDestroy.Clear();
            key = null;
            if (sceneToLoad != null) LoadNow();
        }

        static void DestroyNow(Object obj)
        {
            obj.destroyed = true;
            if (obj is Component component) component.gameObject.components.Remove(component);
            if (obj is GameObject gameObject)
            {
                objects.Remove(gameObject);
                foreach (GameObject child in Children(gameObject)) DestroyNow(child);
            }
        }

        static bool Kept(GameObject obj) => obj.kept || obj.transform.parent != null && Kept(obj.transform.parent.gameObject);

        // Every object not kept by DontDestroyOnLoad is destroyed, then the scene is built and woken.
        static void LoadNow()
        {
            foreach (GameObject obj in objects.Where(o => !Kept(o)).ToList()) DestroyNow(obj);
            scene = sceneToLoad;
            sceneToLoad = null;
            building = true;
            builders[scene]();
            building = false;
            foreach (GameObject obj in objects.ToList()) Wake(obj);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.sceneToLoad = sceneName;
    }
}
