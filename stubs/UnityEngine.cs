// Stand-in for the Unity engine: the members the game's scripts call, nothing more. Engine.cs
// runs the frames that Unity's player loop would.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        static bool Dead(Object o) => (object)o == null || o.destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : !Dead(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);

        /// <summary>
        /// The rotation argument is ignored, as this stub has no rotation.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Instantiate(original);
            copy.transform.position = position;
            return copy;
        }

        public static GameObject Instantiate(GameObject original)
        {
            Dictionary<Object, Object> map = new();
            GameObject copy = Copy(original, null, map);
            copy.name = original.name + "(Clone)";
            // The copy is always made active, unlike Unity, whose clone keeps the original's
            // active state; so Level's inactive templates give live copies.
            copy.SetActive(true);
            var components = map.Values.OfType<Component>().Where(c => !(c is Transform)).ToList();
            // Fields that point into the copied hierarchy are pointed at the copies.
            foreach (Component c in components)
                for (System.Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(c) is Object o && map.TryGetValue(o, out Object copied)) f.SetValue(c, copied);
            foreach (Component c in components) Engine.Send(c, "Awake");
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name) { tag = original.tag };
            copy.SetActive(original.activeSelf);
            map[original] = copy;
            map[original.transform] = copy.transform;
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            foreach (Component c in original.components.Where(c => !(c is Transform)))
            {
                // MemberwiseClone copies private fields too and shares lists and arrays with the
                // original, unlike Unity, which copies only serialized fields and gives the clone
                // its own lists and arrays.
                var k = (Component)c.MemberwiseClone();
                k.started = false;
                copy.components.Add(k);
                map[c] = k;
            }
            foreach (Transform child in original.transform.children) Copy(child.gameObject, copy.transform, map);
            return copy;
        }

        public static void Destroy(Object obj, float t = 0) => Engine.destroys.Add((obj, Time.time + t));

        internal void Kill()
        {
            destroyed = true;
            if (!(this is GameObject g)) return;
            Engine.all.Remove(g);
            foreach (Component c in g.components) c.Kill();
            foreach (Transform child in g.transform.children) child.gameObject.Kill();
        }

        public static T FindObjectOfType<T>() => Engine.Live<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new();
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.all.Add(this);
        }

        internal bool Live => !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.Live);
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            // Awake runs at once even on an inactive object, unlike Unity, which waits until the
            // object is first active.
            Engine.Send(c, "Awake");
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public static GameObject FindGameObjectWithTag(string tag) => Engine.all.FirstOrDefault(g => g.Live && g.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool started;
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.GetComponent<T>();
                if (c != null) return c;
            }
            return default;
        }
    }

    public class MonoBehaviour : Component
    {
        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));
    }

    public class Transform : Component
    {
        public Vector3 localPosition, localScale = Vector3.one;
        Transform up;
        internal List<Transform> children = new();

        public Transform parent
        {
            get => up;
            set { up?.children.Remove(this); up = value; value?.children.Add(this); }
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        Vector3 lossyScale => up == null ? localScale : Vector3.Scale(up.lossyScale, localScale);

        public Vector3 position
        {
            // Neither position nor scale takes rotation into account, since this stub's Transform
            // has none, unlike Unity's.
            get => up == null ? localPosition : up.position + Vector3.Scale(up.lossyScale, localPosition);
            set
            {
                if (up == null) { localPosition = value; return; }
                Vector3 s = up.lossyScale;
                localPosition = Vector3.Scale(value - up.position, new Vector3(1 / s.x, 1 / s.y, 1 / s.z));
            }
        }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new(0, 0);
        public static Vector2 one => new(1, 1);
        public static implicit operator Vector3(Vector2 v) => new(v.x, v.y);
        public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 one => new(1, 1, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 Scale(Vector3 a, Vector3 b) => new(a.x * b.x, a.y * b.y, a.z * b.z);
    }

    public struct Quaternion
    {
        public static Quaternion identity;
    }

    public struct LayerMask { }

    public enum KeyCode { LeftControl }

    public class RequireComponentAttribute : System.Attribute
    {
        public RequireComponentAttribute(System.Type type) { }
    }

    public static class Time
    {
        public static float deltaTime, time;
    }

    public static class Random
    {
        static readonly System.Random random = new();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Debug
    {
        public static void Log(object message) => System.Console.WriteLine(message);
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory for the process, unlike Unity, which saves PlayerPrefs
        /// between runs.
        /// </summary>
        internal static Dictionary<string, int> values = new();
        public static int GetInt(string key) => values.GetValueOrDefault(key);
        public static void SetInt(string key, int value) => values[key] = value;
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.pressed.Contains(key);
        public static bool GetKeyUp(KeyCode key) => Engine.released.Contains(key);
    }

    public class Animator : Component
    {
        Dictionary<string, float> parameters = new();
        /// <summary>
        /// A trigger stays set until it is overwritten, unlike Unity, where a transition that uses
        /// it resets it.
        /// </summary>
        public void SetTrigger(string name) => parameters[name] = 1;
        public void SetBool(string name, bool value) => parameters[name] = value ? 1 : 0;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.GetValueOrDefault(name) != 0;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
    }

    public class BoxCollider2D : Component
    {
        public Vector2 size = Vector2.one;
    }

    public struct ContactPoint2D
    {
        public Vector2 point;
    }

    public class Collision2D
    {
        public GameObject gameObject;
        public Transform transform;
        public ContactPoint2D[] contacts;
    }

    public class AndroidJavaObject
    {
        readonly object instance;

        /// <summary>
        /// The class name is looked up as a .NET type and made in this process, unlike Unity, which
        /// makes a Java object on Android.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args) =>
            instance = System.Activator.CreateInstance(System.Type.GetType(className), args);

        public void Call(string methodName, params object[] args) => Call<object>(methodName, args);
        public T Call<T>(string methodName, params object[] args) => (T)instance.GetType().GetMethod(methodName).Invoke(instance, args);
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        float fill = 1;
        public float fillAmount { get => fill; set => fill = System.Math.Clamp(value, 0, 1); }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction<T>(T arg);

    public class UnityEvent<T>
    {
        UnityAction<T> calls;
        public void AddListener(UnityAction<T> call) => calls += call;
        public void Invoke(T arg) => calls?.Invoke(arg);
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData { }

    public enum EventTriggerType { PointerDown, PointerUp }

    public class EventTrigger : MonoBehaviour
    {
        public class Entry
        {
            public EventTriggerType eventID;
            public UnityEvent<BaseEventData> callback = new();
        }

        public List<Entry> triggers = new();
        public void OnPointerDown(BaseEventData eventData) => Run(EventTriggerType.PointerDown, eventData);
        public void OnPointerUp(BaseEventData eventData) => Run(EventTriggerType.PointerUp, eventData);

        void Run(EventTriggerType id, BaseEventData eventData)
        {
            foreach (Entry e in triggers.Where(e => e.eventID == id).ToList()) e.callback.Invoke(eventData);
        }
    }
}
