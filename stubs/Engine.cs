// Stand-in for the Unity engine, written from what the scripts in src/ call (not Unity's own code):
// objects and their components, and the frame that sends the scripts their messages.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public class Object
    {
        /// <summary>
        /// Only this object leaves the scene, after LateUpdate of the frame; objects parented to it
        /// stay, unlike Unity, which destroys a GameObject's children with it.
        /// </summary>
        public static void Destroy(GameObject obj)
        {
            Engine.destroyed.Add(obj);
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // The copy is always active and gets Awake at the next frame's Awake send, unlike
            // Unity, where a clone keeps the original's active state and an active one gets Awake
            // inside Instantiate; children are not copied.
            GameObject copy = new GameObject(original.name);
            copy.layer = original.layer;
            copy.transform.position = position;
            copy.transform.localScale = original.transform.localScale;
            foreach (Component component in original.components.Skip(1))
            {
                Component clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour script)
                {
                    script.stage = 0;
                }
                copy.components.Add(clone);
            }
            return copy;
        }

        // For the host: the components of type T on the active objects of the scene, in their order.
        public static T[] FindObjectsOfType<T>()
        {
            return Engine.objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>()).ToArray();
        }
    }

    public class GameObject : Object
    {
        public string name;
        public int layer;
        public Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = (Transform)AddComponent(typeof(Transform));
            foreach (Type type in components)
            {
                AddComponent(type);
            }
            Engine.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public Component AddComponent(Type componentType)
        {
            Component component = (Component)Activator.CreateInstance(componentType);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(o => o.activeSelf && o.name == name);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        // 0 until Awake, 1 until Start, then 2.
        internal int stage;
    }

    public class Transform : Component
    {
        /// <summary>
        /// Never combined with the parent's scale, unlike Unity, where a child's world size follows
        /// its parent.
        /// </summary>
        public Vector3 localScale = new Vector3(1, 1, 1);
        private Vector3 worldPosition;
        private Transform parentTransform;
        private readonly List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            get { return worldPosition; }
            set
            {
                Vector3 moved = value - worldPosition;
                worldPosition = value;
                foreach (Transform child in children)
                {
                    child.position += moved;
                }
            }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public void Translate(Vector3 translation)
        {
            position += translation;
        }
    }

    public class SerializeField : Attribute
    {
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
        public static int frameCount;
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
        public static event Action quitting;

        public static void Quit()
        {
            // Only raises quitting and nothing stops, unlike a Unity player, which then closes.
            quitting?.Invoke();
        }
    }

    public enum KeyCode
    {
        Space = 32
    }

    public static class Input
    {
        private static readonly HashSet<object> pressed = new HashSet<object>();

        public static bool GetKeyDown(KeyCode key)
        {
            return pressed.Contains(key);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return pressed.Contains(button);
        }

        // The host moves no axis.
        public static float GetAxis(string axisName)
        {
            return 0;
        }

        // For the host: presses a key or a mouse button for the next frame.
        public static void Press(KeyCode key)
        {
            pressed.Add(key);
        }

        public static void PressMouseButton(int button)
        {
            pressed.Add(button);
        }

        internal static void Release()
        {
            pressed.Clear();
        }
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            return bools.GetValueOrDefault(name);
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            // The first Camera on an active object, with no tag or enabled check, unlike Unity,
            // which looks for a camera tagged MainCamera.
            get { return FindObjectsOfType<Camera>().FirstOrDefault(); }
        }
    }

    // For the host (the example and the tests): runs the engine's frames.
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> destroyed = new List<GameObject>();
        private static readonly Stopwatch clock = Stopwatch.StartNew();
        private static double beat;
        private static double lastFrame;

        public static void Frame(int count = 1)
        {
            for (int i = 0; i < count; i++)
            {
                Pace();
                Time.frameCount++;
                Send("Awake", 0);
                Send("Start", 1);
                // Once per frame, between Start and Update, unlike Unity, which steps 2D physics
                // on a fixed timestep.
                Physics2D.Step();
                Send("Update", 2);
                Send("LateUpdate", 2);
                objects.RemoveAll(destroyed.Contains);
                destroyed.Clear();
                Input.Release();
            }
        }

        // Sets a field as a scene does, private serialized ones included.
        public static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
        }

        internal static void Clear()
        {
            objects.Clear();
            destroyed.Clear();
            Physics2D.Clear();
        }

        // Waits for the next beat of the target frame rate; deltaTime is the real time since the
        // last frame, at most 1/3 s, times timeScale.
        private static void Pace()
        {
            int rate = Application.targetFrameRate > 0 ? Application.targetFrameRate : 60;
            beat = Math.Max(beat + 1.0 / rate, clock.Elapsed.TotalSeconds);
            while (clock.Elapsed.TotalSeconds < beat)
            {
                Thread.Sleep(1);
            }
            double now = clock.Elapsed.TotalSeconds;
            Time.deltaTime = (float)Math.Min(now - lastFrame, 1.0 / 3) * Time.timeScale;
            lastFrame = now;
        }

        // Sends a message to the scripts at the given stage; Awake and Start move them on a stage.
        private static void Send(string message, int stage)
        {
            foreach (GameObject o in objects.ToArray())
            {
                foreach (MonoBehaviour script in o.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (o.activeSelf && script.enabled && script.stage == stage)
                    {
                        script.stage = Math.Min(stage + 1, 2);
                        Invoke(script, message);
                    }
                }
            }
        }

        // Sends a message to the enabled scripts of an active object of the scene.
        internal static void Send(GameObject o, string message, object argument)
        {
            if (o.activeSelf && objects.Contains(o))
            {
                foreach (MonoBehaviour script in o.components.OfType<MonoBehaviour>().Where(s => s.enabled).ToArray())
                {
                    Invoke(script, message, argument);
                }
            }
        }

        // Calls the message if the script declares it; what it throws is written to standard error.
        private static void Invoke(MonoBehaviour script, string message, params object[] arguments)
        {
            MethodInfo method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                method?.Invoke(script, arguments);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }
    }
}
