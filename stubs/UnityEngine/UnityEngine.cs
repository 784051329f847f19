// A stand-in for the Unity engine (the host, which can't run here): only the members the scripts call,
// plus the little a scene needs to be built and played: objects, components, a frame loop, keys, clicks.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object { }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        private bool _enabled = true;
        internal bool running => enabled && gameObject.activeInHierarchy;

        // Turning a running behaviour off sends it OnDisable.
        public bool enabled
        {
            get => _enabled;
            set
            {
                bool wasRunning = running;
                _enabled = value;
                // Enabling sends no OnEnable here, unlike Unity, which calls OnEnable when a
                // behaviour turns on under an active object.
                if (wasRunning && !running) (this as MonoBehaviour)?.Call("OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        internal void Call(string message) =>
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public string name;
        public string tag;
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            scene.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // No Awake is sent on adding, unlike Unity, which calls Awake and OnEnable on a new
            // MonoBehaviour at once.
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Deactivating sends no OnDisable to the object's behaviours here, unlike Unity, which
        /// calls OnDisable and then OnEnable on reactivation.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public static GameObject FindGameObjectWithTag(string tag) => scene.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
    }

    public class Transform : Component
    {
        private readonly List<Transform> children = new List<Transform>();
        private Transform _parent;
        /// <summary>
        /// A plain world position, so children keep theirs when the parent moves, unlike Unity,
        /// where a child's world position follows its parent.
        /// </summary>
        public Vector3 position;

        public Transform parent
        {
            get => _parent;
            set
            {
                _parent?.children.Remove(this);
                _parent = value;
                _parent?.children.Add(this);
            }
        }

        public Transform GetChild(int index) => children[index];

        public void Translate(Vector3 translation) => position = position + translation;
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    public sealed class CreateAssetMenuAttribute : System.Attribute
    {
        public string menuName;
        public int order;
    }

    public sealed class TextAreaAttribute : System.Attribute
    {
        public TextAreaAttribute(int minLines, int maxLines) { }
    }

    // Sound is a placeholder: a clip has no samples, so a source plays it until it is stopped.
    public class AudioClip : Object
    {
        public string name;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = clip != null;
        public void Stop() => isPlaying = false;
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

        public float magnitude => (float)System.Math.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 0 ? this * (1 / magnitude) : this;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * System.Math.Clamp(t, 0f, 1f);

        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);

        public static Vector3 insideUnitSphere
        {
            get
            {
                Vector3 point;
                do point = new Vector3(Next(), Next(), Next());
                while (point.magnitude > 1);
                return point;
            }
        }

        private static float Next() => (float)random.NextDouble() * 2 - 1;
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    // The engine's own part, which the editor and the player drive.
    public static class Engine
    {
        // The frame loop: Start once before a behaviour's first Update, then Update, then the agents move.
        // A behaviour enabled or activated during the Updates is started in the same frame.
        public static void RunFrame(float seconds)
        {
            Time.deltaTime = seconds;
            Send("Start", b => !b.started);
            Send("Update", b => b.started);
            foreach (AI.NavMeshAgent agent in Behaviours<AI.NavMeshAgent>()) agent.Move(seconds);
            Send("Start", b => !b.started);
            Input.EndFrame();
        }

        // Empties the scene, for a new one to be built.
        public static void Clear() => GameObject.scene.Clear();

        private static void Send(string message, System.Func<MonoBehaviour, bool> which)
        {
            foreach (MonoBehaviour behaviour in Behaviours<MonoBehaviour>())
            {
                if (!behaviour.running || !which(behaviour)) continue;
                if (message == "Start") behaviour.started = true;
                behaviour.Call(message);
            }
        }

        private static List<T> Behaviours<T>() where T : Behaviour =>
            GameObject.scene.SelectMany(g => g.components.OfType<T>()).ToList();
    }

    public enum KeyCode { F, Q }

    public static class Input
    {
        private static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
        /// <summary>
        /// Gives the held value at once, without the gradual ramp Unity applies to keyboard axes,
        /// so walking reaches full speed in the first frame.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0f;

        // What the player presses and holds in the next frame.
        public static void Press(KeyCode key) => pressed.Add(key);
        public static void Hold(string axisName, float value) => axes[axisName] = value;

        internal static void EndFrame()
        {
            pressed.Clear();
            axes.Clear();
        }
    }

    public static class Debug
    {
        public static void Log(object message) => System.Console.WriteLine(message);
        public static void LogError(object message) => System.Console.Error.WriteLine(message);
    }
}
