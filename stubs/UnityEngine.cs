// Stand-in for the Unity engine, which cannot run here and is not rebuilt: one scene of
// GameObjects with Unity's lifecycle messages, frames, coroutines, and the types and members the
// scripts in src/ use, each doing the plain thing. Engine is the host's handle on it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>The host's side: the scene's objects, a clean start and the frame step.</summary>
    public static class Engine
    {
        public static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        internal static readonly List<AsyncOperation> Loads = new List<AsyncOperation>();
        // While the scene is being built, as while Unity loads it, no Awake runs: the first frame wakes it.
        internal static bool building = true;
        public static bool quit;

        /// <summary>A fresh device: an empty scene being built, no PlayerPrefs, the Java layer unpaid.</summary>
        public static void Reset()
        {
            Objects.Clear(); Coroutines.Clear(); Loads.Clear(); PlayerPrefs.prefs.Clear();
            building = true; quit = false; SceneManager.active = "";
            JavaActivity.paid = false; JavaActivity.calls.Clear();
            JavaActivity.isShowShop = JavaActivity.isShowNotice = JavaActivity.isShowAD = "1";
        }

        /// <summary>One frame: Start for new scripts, Update, then coroutines and scene loads.</summary>
        public static void Frame()
        {
            if (building)
            {
                building = false;
                foreach (var o in Objects.ToArray()) o.Refresh();
            }
            foreach (var b in Scripts().Where(b => !b.started))
                if (b.isActiveAndEnabled) { b.started = true; b.Send("Start"); }
            foreach (var b in Scripts().Where(b => b.started))
                if (b.isActiveAndEnabled) b.Send("Update");
            foreach (var c in Coroutines.ToArray()) c.Step();
            foreach (var op in Loads.ToArray()) op.Step();
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / Time.deltaTime); i > 0; i--) Frame();
        }

        static MonoBehaviour[] Scripts() => Objects.ToArray().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();

        internal static IEnumerable<GameObject> Active() => Objects.ToArray().Where(o => o.activeInHierarchy);
    }

    public class Object
    {
        string objectName;
        public virtual string name { get => objectName; set => objectName = value; }

        /// <summary>Copies the object with its children and components; references inside the copy point at the copies.</summary>
        public static GameObject Instantiate(GameObject original, Transform parent = null)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var copy = Copy(original, map);
            // Unity copies serialized fields, private [SerializeField] ones included; here only
            // public instance fields are copied, so private state in a copy starts at its
            // defaults.
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
                foreach (var f in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                    f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
            copy.name = original.name + "(Clone)";
            copy.transform.SetParent(parent);
            copy.Refresh();
            return copy;
        }

        static GameObject Copy(GameObject o, Dictionary<object, object> map)
        {
            var c = new GameObject(o.name) { tag = o.tag, active = o.active };
            c.transform.localPosition = o.transform.localPosition;
            map[o] = c;
            map[o.transform] = c.transform;
            foreach (var k in o.components)
            {
                var n = (Component)Activator.CreateInstance(k.GetType());
                n.gameObject = c;
                c.components.Add(n);
                map[k] = n;
            }
            foreach (var t in o.transform.children) Copy(t.gameObject, map).transform.SetParent(c.transform);
            return c;
        }

        static object Remap(object v, Dictionary<object, object> map)
        {
            if (v != null && map.TryGetValue(v, out var m)) return m;
            if (!(v is Array a)) return v;
            var b = (Array)a.Clone();
            for (int i = 0; i < b.Length; i++) b.SetValue(Remap(b.GetValue(i), map), i);
            return b;
        }

        /// <summary>Takes the object and its children out of the scene (OnDisable first).</summary>
        public static void Destroy(Object obj)
        {
            // Unity delays destruction until after the current Update loop and accepts components
            // too; here a GameObject leaves the scene at once, and any other Object fails the
            // cast.
            var go = (GameObject)obj;
            go.destroyed = true;
            go.Refresh();
            go.transform.SetParent(null);
            foreach (var o in Engine.Objects.Where(o => o.IsIn(go)).ToArray()) Engine.Objects.Remove(o);
        }

        // Scenes are only names here, so nothing is unloaded.
        public static void DontDestroyOnLoad(Object target) { }

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.Active().SelectMany(o => o.components.OfType<T>()).ToArray();

        public override string ToString() => name;
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, destroyed;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.Objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (destroyed) throw new InvalidOperationException("The GameObject " + name + " has been destroyed.");
            active = value;
            Refresh();
        }

        // Sends Awake, OnEnable and OnDisable where this object's or a child's activity changed.
        internal void Refresh()
        {
            foreach (var b in components.OfType<MonoBehaviour>().ToArray()) b.Sync();
            foreach (var t in transform.children.ToArray()) t.gameObject.Refresh();
        }

        internal bool IsIn(GameObject root) => this == root || (transform.parent != null && transform.parent.gameObject.IsIn(root));

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            (c as MonoBehaviour)?.Sync();
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public static GameObject Find(string name) => Engine.Active().FirstOrDefault(o => o.name == name);
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        /// <summary>
        /// Unity throws for a tag that is not defined; here an unknown tag just finds nothing.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Active().Where(o => o.tag == tag).ToArray();

        /// <summary>Calls the method, public or private, with or without the value, on each component.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            bool found = false;
            foreach (var c in components.ToArray())
            {
                var m = c.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                    .FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length <= 1);
                if (m == null) continue;
                found = true;
                m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 1 ? new[] { value } : null, null);
            }
            if (!found) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Transform parent { get; private set; }
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 position => parent == null ? localPosition : parent.position + localPosition;

        public void SetParent(Transform p)
        {
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// In Unity, enabled is a property whose setter sends OnEnable and OnDisable; here it is a
        /// plain field, so changing it sends neither.
        /// </summary>
        public bool enabled = true;
        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, live;

        internal void Sync()
        {
            bool now = gameObject.activeInHierarchy && !Engine.building;
            if (now == live) return;
            live = now;
            if (now && !awoken) { awoken = true; Send("Awake"); }
            if (enabled) Send(now ? "OnEnable" : "OnDisable");
        }

        // A lifecycle message; as in Unity, an exception is logged and the frame goes on.
        internal void Send(string message)
        {
            var m = GetType().GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, Type.EmptyTypes);
            try { m?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null); }
            catch (Exception e) { Debug.LogError(e); }
        }

        /// <summary>
        /// Unity refuses to start a coroutine on an inactive object and logs an error; here it
        /// starts, runs to its first yield, and is dropped at the next frame.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this, routine = routine };
            Engine.Coroutines.Add(c);
            c.Next();
            return c;
        }

        public static void print(object message) => Debug.Log(message);
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        float left;

        internal void Step()
        {
            // As in Unity, a coroutine ends with its object's activity.
            if (!owner.gameObject.activeInHierarchy) { Engine.Coroutines.Remove(this); return; }
            if (routine.Current is WaitForSeconds && (left -= Time.deltaTime) > 0.0001f) return;
            if (routine.Current is AsyncOperation op && !op.isDone) return;
            Next();
        }

        internal void Next()
        {
            bool more;
            try { more = routine.MoveNext(); }
            catch (Exception e) { Debug.LogError(e); more = false; }
            if (!more) Engine.Coroutines.Remove(this);
            else if (routine.Current is WaitForSeconds w) left = w.seconds;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>A scene load: progress rises over frames to 0.9, then the scene activates once allowed.</summary>
    public class AsyncOperation
    {
        internal string scene;
        public float progress;
        public bool allowSceneActivation = true;
        public bool isDone;

        internal void Step()
        {
            // Unity's progress follows the real load, and activation unloads the old scene's
            // objects; here progress climbs 0.1 a frame to 0.9, then a later frame with activation
            // allowed only renames the active scene.
            if (progress < 0.9f) progress = Math.Min(0.9f, progress + 0.1f);
            else if (allowSceneActivation)
            {
                progress = 1f;
                isDone = true;
                Engine.Loads.Remove(this);
                SceneManager.Activate(scene);
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Time
    {
        /// <summary>
        /// Unity measures each frame's real time; here every frame is 0.02 s, so Engine.Run and
        /// WaitForSeconds count whole frames.
        /// </summary>
        public const float deltaTime = 0.02f;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        /// <summary>As Unity's: the upper bound is excluded.</summary>
        public static int Range(int min, int max) => max <= min ? min : random.Next(min, max);
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        public static int GetInt(string key) => prefs.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static string GetString(string key) => prefs.TryGetValue(key, out var v) && v is string s ? s : "";
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static void SetString(string key, string value) => prefs[key] = value;
        public static void DeleteKey(string key) => prefs.Remove(key);
        /// <summary>
        /// Unity writes the prefs to storage; here they live only in memory, and Engine.Reset
        /// clears them.
        /// </summary>
        public static void Save() { }
    }

    public static class Application
    {
        public static void Quit()
        {
            Debug.Log("Application.Quit");
            Engine.quit = true;
        }

        /// <summary>
        /// Unity loads the scene in a later frame and destroys objects not kept by
        /// DontDestroyOnLoad; here the name changes at once and no object is removed.
        /// </summary>
        public static void LoadLevel(string name) => SceneManager.Activate(name);
    }

    public enum ScreenOrientation { AutoRotation }

    public static class Screen
    {
        /// <summary>
        /// Unity reports the device's screen; here the size is fixed at 1280 by 720.
        /// </summary>
        public static int width = 1280, height = 720;
        public static ScreenOrientation orientation;
    }

    // No mouse here: no button is ever down.
    public static class Input
    {
        public static Vector3 mousePosition => Vector3.zero;
        public static bool GetMouseButtonDown(int button) => false;
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0f) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3();
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public static Vector3 ClampMagnitude(Vector3 v, float max) => v.magnitude > max ? v / (v.magnitude / max) : v;
        public override string ToString() => FormattableString.Invariant($"({x:F1}, {y:F1}, {z:F1})");
    }

    public static class Mathf
    {
        public static float Max(float a, float b) => Math.Max(a, b);
        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
    }

    public class Sprite : Object { }
    public class Texture : Object { }
    public class Canvas : Behaviour { public int sortingOrder; }
    public class GUITexture : Behaviour { public Texture texture; }
    public class GUIText : Behaviour { public string text; }
    public class AudioSource : Behaviour { public void Play() { } }
    public class AudioListener : Behaviour { }

    public class Camera : Behaviour
    {
        public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.gameObject.tag == "MainCamera");
        public Ray ScreenPointToRay(Vector3 position) => new Ray();
    }

    public struct Ray { }
    public struct RaycastHit { public Vector3 point; }

    // No colliders here: a ray hits nothing.
    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hit) { hit = new RaycastHit(); return false; }
    }

    public class NavMeshAgent : Behaviour
    {
        public Vector3 destination;
        /// <summary>
        /// Unity's agent then moves toward the target; here only destination is stored, and nothing
        /// moves.
        /// </summary>
        public bool SetDestination(Vector3 target)
        {
            if (!isActiveAndEnabled) return false;
            destination = target;
            return true;
        }
    }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    public class MultilineAttribute : Attribute { }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();
        /// <summary>
        /// Unity returns false for a name the mixer does not expose; here any name is stored and
        /// true is returned.
        /// </summary>
        public bool SetFloat(string name, float value) { values[name] = value; return true; }
        public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { public string name; }

    /// <summary>A scene is only its name here: the active one is kept and logged when it changes.</summary>
    public static class SceneManager
    {
        internal static string active = "";
        public static Scene GetActiveScene() => new Scene { name = active };

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation { scene = sceneName };
            Engine.Loads.Add(op);
            return op;
        }

        internal static void Activate(string sceneName)
        {
            active = sceneName;
            Debug.Log("Scene loaded: " + sceneName);
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public Image image;
        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            Action calls;
            public void AddListener(Action call) => calls += call;
            public void Invoke() => calls?.Invoke();
        }
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        /// <summary>
        /// Unity resizes the image to its sprite's pixel size; this stub does nothing.
        /// </summary>
        public void SetNativeSize() { }
    }

    public class Text : MonoBehaviour { public string text; }
    public class InputField : MonoBehaviour { }
    public class Slider : MonoBehaviour { public float value; }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour { public static EventSystem current; }

    public class PointerEventData
    {
        public Vector2 position;
        public PointerEventData(EventSystem eventSystem) { }
    }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
}
