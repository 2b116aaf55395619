// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement) and its ad service:
// only the members that src/ calls, and the little engine loop (Engine) that the example host drives.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;
        public static implicit operator bool(Object o) => o != null && !o.destroyed;

        public static T FindObjectOfType<T>() where T : Object =>
            Engine.Active().SelectMany(o => o.components).OfType<T>().FirstOrDefault();

        /// <summary>
        /// Destroys at once and drops only this object, where Unity waits until after the current
        /// Update and also destroys the object's children.
        /// </summary>
        public static void Destroy(Object o)
        {
            o.destroyed = true;
            Engine.objects.Remove(o as GameObject);
        }

        /// <summary>
        /// Shallow-copies only the object's own components and no children, where Unity clones the
        /// whole hierarchy.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Component
        {
            var copy = new GameObject(original.gameObject.name) { activeSelf = original.gameObject.activeSelf };
            var map = new Dictionary<object, object> { [original.gameObject] = copy };
            copy.components = original.gameObject.components.Select(c =>
            {
                var n = (Component)c.MemberwiseClone();
                if (n is UI.Button b) b.onClick = new UI.Button.ButtonClickedEvent();
                return (Component)(map[c] = n);
            }).ToList();
            foreach (var c in copy.components)
                foreach (var f in c.GetType().GetFields())
                    if (f.GetValue(c) is object v && map.TryGetValue(v, out var m)) f.SetValue(c, m);
            copy.transform.parent = parent;
            return (T)map[original];
        }
    }

    public class GameObject : Object
    {
        public bool activeSelf = true;
        public List<Component> components = new List<Component>();
        public GameObject(string name) { this.name = name; AddComponent<Transform>(); Engine.objects.Add(this); }
        public Transform transform => GetComponent<Transform>();
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Only sets the flag; Unity would also send OnEnable or OnDisable.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        /// <summary>
        /// Sends no Awake or OnEnable, which Unity calls at once on an active object;
        /// Engine.LoadScene sends them here instead.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component { public Transform parent; }
    public class Behaviour : Component { public bool enabled = true; }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        public void Invoke(string methodName, float time) => Engine.invokes.Add((Engine.time + time, this, methodName));
    }

    public class Camera : Behaviour
    {
        public Color backgroundColor;
        /// <summary>
        /// Returns the first camera on an active object, where Unity looks for an enabled camera
        /// tagged MainCamera.
        /// </summary>
        public static Camera main => FindObjectOfType<Camera>();
    }

    public class AudioSource : Behaviour { public float volume = 1; }
    public class TextAsset : Object { public string text; }
    public class Sprite : Object { }

    public class Texture2D : Object { public int width, height; }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
    }

    public enum CursorMode { Auto, ForceSoftware }

    public static class Cursor
    {
        public static bool visible = true;
        public static Vector2 hotSpot;
        /// <summary>
        /// Only records the hotspot, in a field that Unity's Cursor lacks; no texture is applied.
        /// </summary>
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) => hotSpot = hotspot;
    }

    public static class Input
    {
        public static string keyDown;
        public static bool GetKeyDown(string name) => name == keyDown;
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Application
    {
        /// <summary>
        /// A settable field here, unlike Unity's read-only property.
        /// </summary>
        public static string persistentDataPath = Directory.CreateDirectory(
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Seul")).FullName;
    }

    public static class JsonUtility
    {
        public static string ToJson(object obj) => JsonConvert.SerializeObject(obj);

        public static T FromJson<T>(string json)
        {
            try { return JsonConvert.DeserializeObject<T>(json); }
            catch (JsonException e) { throw new ArgumentException(e.Message); }
        }
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            var file = Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources"), path + ".*").FirstOrDefault();
            if (file == null) return null;
            Object asset = typeof(T) == typeof(TextAsset) ? new TextAsset { text = File.ReadAllText(file) } : new Sprite();
            asset.name = path;
            return asset as T;
        }
    }

    // The engine loop: scenes built by the host, lifecycle messages, Invoke and simulated time.
    public static class Engine
    {
        public static List<GameObject> objects = new List<GameObject>();
        public static List<(float time, MonoBehaviour target, string method)> invokes = new List<(float, MonoBehaviour, string)>();
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static string scene, pending;
        public static float time;

        public static List<GameObject> Active() => objects.Where(o => o.activeInHierarchy).ToList();

        static IEnumerable<MonoBehaviour> Live() => Active().SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();

        static void Send(MonoBehaviour target, string method) =>
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, null);

        public static void LoadScene(string name)
        {
            objects.ForEach(o => o.destroyed = true);
            objects.Clear();
            invokes.Clear();
            scene = name;
            pending = null;
            scenes[name]();
            foreach (var m in Live()) { Send(m, "Awake"); Send(m, "OnEnable"); }
        }

        public static void Frame(float dt)
        {
            time += Time.deltaTime = dt;
            foreach (var m in Live().Where(m => !m.started)) { m.started = true; Send(m, "Start"); }
            foreach (var m in Live()) Send(m, "Update");
            foreach (var i in invokes.Where(i => i.time <= time).ToList())
            {
                invokes.Remove(i);
                if (i.target) Send(i.target, i.method);
            }
            Input.keyDown = null;
            if (pending != null) LoadScene(pending);
        }
    }

    namespace SceneManagement
    {
        public static class SceneManager
        {
            public static void LoadScene(string sceneName) => Engine.pending = sceneName;
        }
    }

    namespace UI
    {
        public class Graphic : MonoBehaviour
        {
            public float alpha = 1;
            /// <summary>
            /// Sets alpha at once, where Unity fades it over the duration.
            /// </summary>
            public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => this.alpha = alpha;
        }

        public class Text : Graphic { public string text; }

        public class Image : Graphic
        {
            public Sprite sprite;
            /// <summary>
            /// Does nothing, where Unity sizes the image to its sprite.
            /// </summary>
            public void SetNativeSize() { }
        }

        public class Button : MonoBehaviour
        {
            public ButtonClickedEvent onClick = new ButtonClickedEvent();

            public class ButtonClickedEvent
            {
                List<Action> listeners = new List<Action>();
                public void AddListener(Action call) => listeners.Add(call);
                public void Invoke() => listeners.ToList().ForEach(l => l());
            }
        }
    }

    namespace Advertisements
    {
        public static class Advertisement
        {
            /// <summary>
            /// Prints a line instead of showing an ad.
            /// </summary>
            public static void Show(string placementId) => Console.WriteLine("A video ad was shown (" + placementId + ").");
        }
    }
}
