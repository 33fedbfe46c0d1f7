// Stand-in for the Unity engine: the members the game's scripts call, and Host, the engine's
// own part (the frame step) that no script calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static T FindObjectOfType<T>() where T : Object
        {
            return GameObject.all.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component
        {
            List<T> found = new List<T>();
            if (includeInactive || gameObject.activeSelf)
            {
                found.AddRange(gameObject.components.OfType<T>());
                foreach (Transform child in transform.children)
                {
                    found.AddRange(child.GetComponentsInChildren<T>(includeInactive));
                }
            }
            return found.ToArray();
        }
    }

    public class Transform : Component
    {
        public Transform parent;
        public Vector3 position;
        public List<Transform> children = new List<Transform>();

        public void SetParent(Transform newParent)
        {
            // Unlike Unity, whose SetParent keeps the world position by default, this stub leaves
            // position untouched.
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        public Transform Find(string path)
        {
            Transform found = this;
            foreach (string part in path.Split('/'))
            {
                found = found?.children.FirstOrDefault(c => c.gameObject.name == part);
            }
            return found;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        /// <summary>
        /// Starts even on an inactive object; Unity refuses to start a coroutine there.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                Host.coroutines.Add((this, routine));
            }
        }

        internal void Call(string method, params object[] args)
        {
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
                args.Select(a => a.GetType()).ToArray(), null)?.Invoke(this, args);
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        public Transform transform;
        public bool activeSelf = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)AddComponent(typeof(Transform));
            all.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Finds inactive objects too; Unity's GameObject.Find returns only active ones.
        /// </summary>
        public static GameObject Find(string path)
        {
            string[] parts = path.TrimStart('/').Split('/', 2);
            GameObject root = all.FirstOrDefault(o => o.transform.parent == null && o.name == parts[0]);
            return parts.Length == 1 ? root : root?.transform.Find(parts[1])?.gameObject;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            // Awake runs at once even on an inactive object; Unity waits until the object becomes
            // active.
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            component.name = name;
            components.Add(component);
            (component as MonoBehaviour)?.Call("Awake");
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            // Only the flag changes; Unity also calls OnEnable or OnDisable.
            activeSelf = value;
        }

        /// <summary>Calls the method on each component that has it; value is converted to its parameter.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (Component component in components.ToList())
            {
                MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (method == null)
                {
                    continue;
                }
                ParameterInfo[] parameters = method.GetParameters();
                object[] args = parameters.Length == 0 ? new object[0] : new[] { Convert(value, parameters[0].ParameterType) };
                method.Invoke(component, args);
                received = true;
            }
            if (!received)
            {
                Debug.Log($"SendMessage {methodName} has no receiver!");
            }
        }

        static object Convert(object value, Type type)
        {
            if (value is string text && type.IsEnum)
            {
                return Enum.Parse(type, text);
            }
            return value == null ? null : System.Convert.ChangeType(value, type);
        }
    }

    /// <summary>What Unity itself does each frame: Start, Update, coroutines.</summary>
    public static class Host
    {
        internal static List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();

        public static void Frame()
        {
            Time.frameCount++;
            List<MonoBehaviour> behaviours = GameObject.all.Where(o => o.activeInHierarchy)
                .SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                behaviour.Call("Update");
            }
            foreach (var coroutine in coroutines.ToList())
            {
                // An inactive owner's coroutine waits here and resumes once the owner is active
                // again; Unity stops it for good.
                if (!coroutine.owner.gameObject.activeInHierarchy || (coroutine.routine.Current is WWW www && !www.isDone))
                {
                    continue;
                }
                if (!coroutine.routine.MoveNext())
                {
                    coroutines.Remove(coroutine);
                }
            }
        }

        /// <summary>Unloads the scene: every object and coroutine is gone.</summary>
        public static void Clear()
        {
            GameObject.all.Clear();
            coroutines.Clear();
            Time.timeScale = 1;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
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

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);

        public static int RoundToInt(float value) => (int)Math.Round(value, MidpointRounding.ToEven);
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static int Range(int min, int max) => random.Next(min, max);

        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static int frameCount;
        /// <summary>
        /// A fixed step of timeScale / 60; Unity measures the real time of the last frame.
        /// </summary>
        public static float deltaTime => timeScale / 60f;
    }

    /// <summary>Kept in a file in the working folder, so that a restart keeps them.</summary>
    public static class PlayerPrefs
    {
        const string path = "PlayerPrefs.txt";
        static Dictionary<string, string> prefs;

        static Dictionary<string, string> Prefs => prefs ??= File.Exists(path)
            ? File.ReadAllLines(path).Select(l => l.Split('\t', 2)).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        public static string GetString(string key) => Prefs.TryGetValue(key, out string value) ? value : "";

        public static void SetString(string key, string value)
        {
            Prefs[key] = value;
            File.WriteAllLines(path, Prefs.Select(p => p.Key + "\t" + p.Value));
        }

        public static void DeleteAll()
        {
            Prefs.Clear();
            File.Delete(path);
        }
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    /// <summary>An HTTP GET of its URL.</summary>
    public class WWW
    {
        static readonly HttpClient client = new HttpClient();
        readonly Task<HttpResponseMessage> request;

        public WWW(string url)
        {
            request = client.GetAsync(url);
        }

        public bool isDone => request.IsCompleted;

        public string error => request.IsFaulted ? request.Exception.InnerException.Message
            : request.Result.IsSuccessStatusCode ? null : request.Result.StatusCode.ToString();

        public string text => request.Result.Content.ReadAsStringAsync().Result;

        public Texture2D texture
        {
            get
            {
                // A PNG's IHDR holds width and height, big-endian, at bytes 16 and 20.
                byte[] png = request.Result.Content.ReadAsByteArrayAsync().Result;
                return new Texture2D(png[16] << 24 | png[17] << 16 | png[18] << 8 | png[19], png[20] << 24 | png[21] << 16 | png[22] << 8 | png[23]);
            }
        }
    }

    public static class JsonUtility
    {
        /// <summary>
        /// Enums are read from their names here; Unity's JsonUtility stores enums as numbers.
        /// </summary>
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, Converters = { new JsonStringEnumConverter() } };

        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    public class AudioClip : Object
    {
    }

    /// <summary>The sound device: it prints what it would play.</summary>
    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip, float volumeScale) => Console.WriteLine($"[sound] {clip.name} {volumeScale}");
    }

    public static class Resources
    {
        /// <summary>
        /// Always gives a new object named by the path; Unity returns null when no asset is there.
        /// </summary>
        public static T Load<T>(string path) where T : Object, new() => new T { name = path };
    }
}
