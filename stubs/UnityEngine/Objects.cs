// Stand-in for the Unity engine: game objects, their components and the frame loop.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class GameObject
    {
        internal static readonly List<GameObject> all = new();
        readonly List<Component> components = new();
        public string name;
        public string tag = "Untagged";
        public bool activeSelf = true;
        public readonly Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            all.Add(this);
            transform = AddComponent<Transform>();
        }

        /// <summary>
        /// Only sets the flag. Unlike Unity, Frame still sends every message to inactive objects.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            Call(component, "Awake", null);
            return component;
        }

        public T GetComponent<T>() where T : Component => (T)components.Find(c => c is T);

        public void SendMessage(string methodName, object value = null)
        {
            foreach (var component in components.ToArray())
            {
                Call(component, methodName, value);
            }
        }

        static void Call(Component component, string methodName, object value)
        {
            var method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
        }

        // One frame: physics moves the bodies, every behaviour gets Update, then FixedUpdate, then waiting coroutines go on.
        public static void Frame()
        {
            Time.frameCount++;
            var objects = all.ToArray();
            // Unity runs FixedUpdate and the physics step before Update, and may run them several
            // times or not at all in a frame. Here each runs exactly once per frame, in this
            // order.
            foreach (var message in new[] { "Move", "Update", "FixedUpdate", "Resume" })
            {
                foreach (var o in objects)
                {
                    o.SendMessage(message);
                }
            }
        }
    }

    public class Component
    {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;

        public bool CompareTag(string tag) => gameObject.tag == tag;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        readonly List<IEnumerator> waiting = new();

        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                waiting.Add(routine);
            }
        }

        internal void Resume()
        {
            foreach (var routine in waiting.ToArray())
            {
                // Unity also accepts null and other yield values. Here any yield that is not a
                // WaitForSeconds throws an InvalidCastException.
                if (((WaitForSeconds)routine.Current).frame <= Time.frameCount)
                {
                    waiting.Remove(routine);
                    StartCoroutine(routine);
                }
            }
        }
    }

    public class WaitForSeconds
    {
        internal readonly int frame;

        public WaitForSeconds(float seconds)
        {
            // Counts frames of the fixed 0.02 step rather than time. For example, 1 second gives
            // frameCount plus 50.
            frame = Time.frameCount + (int)System.Math.Round(seconds / Time.deltaTime);
        }
    }

    public class Transform : Component
    {
        public Transform parent;
        public Vector3 position;
        Vector3 angles;

        public Vector3 eulerAngles
        {
            get => angles;
            set => angles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z));
        }

        public void Rotate(Vector3 eulers) => eulerAngles = angles + eulers;

        static float Wrap(float angle) => (angle % 360 + 360) % 360;
    }

    public class Collider : Component
    {
    }

    public class Collision
    {
        public Transform transform;
    }

    public enum ForceMode
    {
        Force,
        Acceleration,
        Impulse
    }

    public class Rigidbody : Component
    {
        public float mass = 1;
        public Vector3 velocity;

        internal void Move()
        {
            velocity.y -= 9.81f * Time.deltaTime;
            transform.position += velocity * Time.deltaTime;
        }

        // The force is given in the body's own frame: turned by its yaw into world space.
        public void AddRelativeForce(float x, float y, float z, ForceMode mode)
        {
            double yaw = transform.eulerAngles.y * System.Math.PI / 180;
            float sin = (float)System.Math.Sin(yaw), cos = (float)System.Math.Cos(yaw);
            float scale = mode == ForceMode.Impulse ? 1 / mass : mode == ForceMode.Force ? Time.deltaTime / mass : Time.deltaTime;
            velocity += new Vector3(x * cos + z * sin, y, z * cos - x * sin) * scale;
        }
    }

    public class Animator : Component
    {
        public readonly Dictionary<string, object> values = new();

        public void SetInteger(string name, int value) => values[name] = value;

        public int GetInteger(string name) => values.TryGetValue(name, out var value) ? (int)value : 0;

        public void SetBool(string name, bool value) => values[name] = value;

        public void SetFloat(string name, float value) => values[name] = value;

        public void SetTrigger(string name) => values[name] = true;
    }

    public class AudioSource : Component
    {
        public void Play() => System.Console.WriteLine("sound: " + gameObject.name);
    }
}
