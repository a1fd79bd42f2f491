// Stand-in for the Unity engine's UnityEngine API, not Unity itself: only the members that src/ calls,
// in their plainest form, plus the host's part (PlayerLoop.Step, Input.SetMouse) that Unity's player
// loop would do and that the example and the tests drive.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // Copies the original's GameObject with its children and components; public fields are copied,
        // a reference into the copied hierarchy pointing at its copy.
        public static T Instantiate<T>(T original) where T : Object
        {
            // Unity names a clone after its original with (Clone) appended and also copies
            // serialized private fields; this copy keeps the source name and copies public fields
            // only.
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var copies = new Dictionary<Object, Object>();
            GameObject copy = Copy(source, null, copies);
            foreach (var pair in copies)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    foreach (FieldInfo field in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                    {
                        field.SetValue(pair.Value, Remap(field.GetValue(pair.Key), copies));
                    }
                }
            }
            copy.SetActive(source.activeSelf);
            return (T)copies[original];
        }

        private static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> copies)
        {
            // Made inactive first so that no message is sent before the fields are copied.
            var copy = new GameObject(source.name);
            copy.SetActive(parent != null && source.activeSelf);
            copy.transform.parent = parent;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            copies[source] = copy;
            copies[source.transform] = copy.transform;
            foreach (Component component in source.components.Where(c => !(c is Transform)))
            {
                copies[component] = copy.Attach((Component)Activator.CreateInstance(component.GetType()));
            }
            foreach (Transform child in source.transform.children)
            {
                Copy(child.gameObject, copy.transform, copies);
            }
            return copy;
        }

        private static object Remap(object value, Dictionary<Object, Object> copies)
        {
            if (value is Object reference)
            {
                return copies.TryGetValue(reference, out Object copy) ? copy : reference;
            }
            if (value is Array array)
            {
                var copied = (Array)array.Clone();
                for (int i = 0; i < array.Length; i++)
                {
                    copied.SetValue(Remap(array.GetValue(i), copies), i);
                }
                return copied;
            }
            return value;
        }

        public static Object FindObjectOfType(Type type)
        {
            return GameObject.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();

        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)Attach(new Transform());
            scene.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component
        {
            var component = (T)Attach(Activator.CreateInstance<T>());
            Refresh();
            return component;
        }

        internal Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            Refresh();
        }

        // Sends Awake (once), OnEnable or OnDisable to this object and its children wherever their
        // activity in the hierarchy has changed.
        internal void Refresh()
        {
            bool active = activeInHierarchy;
            foreach (Component component in components.ToArray())
            {
                if (active && !component.awoken)
                {
                    component.awoken = true;
                    component.Send("Awake");
                }
                if (active != component.enabled)
                {
                    component.enabled = active;
                    component.Send(active ? "OnEnable" : "OnDisable");
                }
            }
            foreach (Transform child in transform.children.ToArray())
            {
                child.gameObject.Refresh();
            }
        }
    }

    public class Component : Object
    {
        internal bool awoken, enabled, started;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        internal void Send(string message)
        {
            GetType().GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, Type.EmptyTypes)?.Invoke(this, null);
        }
    }

    public class MonoBehaviour : Component
    {
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return parentTransform; }
            // Unity keeps the world position when the parent is assigned; here localPosition is
            // kept, so the world position moves with the new parent.
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                gameObject.Refresh();
            }
        }

        public Vector3 position
        {
            // Unity also applies the parents' rotation and scale; here only local positions are
            // added up.
            get { return (parent == null ? Vector3.zero : parent.position) + localPosition; }
            set { localPosition = value - (parent == null ? Vector3.zero : parent.position); }
        }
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

        public static Vector3 zero => new Vector3(0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        /// <summary>
        /// Unity prints each component rounded to a fixed number of decimals; here the full float
        /// is printed.
        /// </summary>
        public override string ToString() => $"({x}, {y}, {z})";
    }

    public static class Input
    {
        private static bool held, down;

        public static Vector3 mousePosition { get; private set; }

        /// <summary>
        /// Only the left button is tracked here; Unity also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonDown(int button) => button == 0 && down;

        // The host's part: a press reads as GetMouseButtonDown until the next frame step has run.
        public static void SetMouse(float x, float y, bool leftButton)
        {
            down |= leftButton && !held;
            held = leftButton;
            mousePosition = new Vector3(x, y);
        }

        internal static void EndFrame()
        {
            down = false;
        }
    }

    public class Camera : Component
    {
        /// <summary>
        /// Unity's Camera.main is the first enabled camera tagged MainCamera; here any camera on an
        /// active object is returned, whatever its tag.
        /// </summary>
        public static Camera main => (Camera)FindObjectOfType(typeof(Camera));

        // Orthographic, one unit a pixel.
        public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position + position;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    // The host's part: one frame of Unity's player loop.
    public static class PlayerLoop
    {
        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            foreach (GameObject gameObject in GameObject.scene.ToArray())
            {
                foreach (Component component in gameObject.components.ToArray())
                {
                    if (!gameObject.activeInHierarchy)
                        break;
                    if (!component.started)
                    {
                        component.started = true;
                        component.Send("Start");
                    }
                    component.Send("Update");
                }
            }
            Input.EndFrame();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
    }
}

namespace UnityEngine.UI
{
    public class Image
    {
    }
}
