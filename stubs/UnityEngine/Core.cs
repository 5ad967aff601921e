// Stand-in for the Unity engine (not the engine): objects, maths, time, input and the frame loop,
// only as far as the scripts in src/ and the host's part call them.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // As in the engine, a destroyed GameObject compares equal to null.
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a is GameObject { destroyed: true } ? null : a, b is GameObject { destroyed: true } ? null : b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        // A destroyed GameObject leaves the world: no more messages, collisions or query hits.
        public static void Destroy(Object obj)
        {
            // Only a GameObject is marked, and at once. Unity defers destruction to the end of the
            // frame and also removes a component passed to Destroy, which this stub ignores.
            if (obj is GameObject go)
                go.destroyed = true;
        }
    }

    public class GameObject : Object
    {
        /// <summary>
        /// Any string is accepted as a tag here, whereas Unity throws for a tag not defined in the
        /// project.
        /// </summary>
        public string tag = "Untagged";
        public int layer;
        public Transform transform;
        public bool activeSelf { get; private set; } = true;
        internal List<Component> components = new List<Component>();
        internal bool destroyed;

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
            transform = AddComponent<Transform>();
        }

        internal bool live => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.live);

        public void SetActive(bool value)
        {
            // Only the flag changes. Unity also calls OnEnable or OnDisable on the object's
            // scripts, which this stub does not.
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // Awake runs only at the next Engine.Frame here, whereas Unity calls it inside
            // AddComponent on an active object.
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        internal bool seen;
    }

    public class MonoBehaviour : Behaviour { }

    // There is no rotation, and a child's position is its parent's plus its local position scaled
    // by the parent's scale.
    public class Transform : Component
    {
        /// <summary>
        /// Setting parent leaves localPosition as it is, so the world position moves with the new
        /// parent. Unity's parent setter keeps the world position instead.
        /// </summary>
        public Transform parent;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + new Vector3(localPosition.x * parent.localScale.x, localPosition.y * parent.localScale.y, 0);
            set => localPosition = parent == null ? value : new Vector3((value.x - parent.position.x) / parent.localScale.x, (value.y - parent.position.y) / parent.localScale.y, 0);
        }

        public Vector3 TransformDirection(Vector3 direction) => direction;
    }

    public class SerializeField : System.Attribute { }
    public class RangeAttribute : System.Attribute { public RangeAttribute(float min, float max) { } }
    public class HeaderAttribute : System.Attribute { public HeaderAttribute(string header) { } }
    public class SpaceAttribute : System.Attribute { public SpaceAttribute(float height = 8) { } }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 up => new Vector2(0, 1);
        public static Vector2 down => new Vector2(0, -1);
        public static Vector2 left => new Vector2(-1, 0);
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public override string ToString() => $"({x:0.00}, {y:0.00})";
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

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

        // The exact critically damped spring, at a rate that settles on the target in about smoothTime.
        public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime)
        {
            float omega = 2 / smoothTime, t = Time.deltaTime, decay = System.MathF.Exp(-omega * t);
            Vector3 offset = current - target, rate = currentVelocity + offset * omega;
            currentVelocity = (currentVelocity - rate * (omega * t)) * decay;
            return target + (offset + rate * t) * decay;
        }
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public static class Time
    {
        public static float deltaTime, fixedDeltaTime = 0.02f, timeScale = 1;
        public static int frameCount;
    }

    public enum KeyCode { A, D, F, Q, W, Escape, F1, F2, F3 }

    public static class Input
    {
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !before.Contains(key);
        public static bool GetKeyUp(KeyCode key) => !held.Contains(key) && before.Contains(key);
        // Only the Horizontal axis is set up: A is -1, D is +1.
        public static float GetAxisRaw(string axisName) => (GetKey(KeyCode.D) ? 1 : 0) - (GetKey(KeyCode.A) ? 1 : 0);
    }

    public static class Application
    {
        public static bool hasQuit;

        public static void Quit()
        {
            hasQuit = true;
        }
    }

    // The host's side of the engine: it clears the world and runs frames.
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();

        public static void Reset()
        {
            objects.Clear();
            Physics2D.touching.Clear();
            Input.held.Clear();
            Time.timeScale = 1;
            Time.frameCount = 0;
            SceneManagement.SceneManager.active = new SceneManagement.Scene { buildIndex = -1 };
            Application.hasQuit = false;
        }

        // One frame with these keys held: Awake, then Start, on what is new; a physics step unless
        // the time scale is 0; Update.
        public static void Frame(params KeyCode[] held)
        {
            Input.before = Input.held;
            Input.held = new HashSet<KeyCode>(held);
            Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
            All<Animator>().ForEach(a => a.triggers.Clear());
            List<Behaviour> fresh = All<Behaviour>().Where(b => !b.seen).ToList();
            fresh.ForEach(b => b.seen = true);
            fresh.ForEach(b => Send(b, "Awake"));
            fresh.ForEach(b => Send(b, "Start"));
            // Unity may run several fixed steps in one frame, or none. Here there is exactly one
            // per frame unless the time scale is 0.
            if (Time.timeScale > 0)
            {
                All<Behaviour>().ForEach(b => Send(b, "FixedUpdate"));
                Physics2D.Step();
            }
            All<Behaviour>().ForEach(b => Send(b, "Update"));
            Time.frameCount++;
        }

        internal static List<T> All<T>() => objects.Where(o => o.live).SelectMany(o => o.components.OfType<T>()).ToList();

        // Calls the script's own method of that name, private or public, while its object is active.
        internal static void Send(Component component, string message, params object[] args)
        {
            MethodInfo method = component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null && component.gameObject.live)
                method.Invoke(component, args);
        }
    }
}
