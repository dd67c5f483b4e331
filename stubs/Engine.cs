// Stand-in for the Unity engine's player loop and 2D physics: one call runs one frame, as Unity
// runs its scene; the console program and the tests drive the level through it.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> all = new();
        internal static List<(MonoBehaviour target, string method, float time)> invokes = new();
        internal static List<(Object target, float time)> destroys = new();
        internal static HashSet<KeyCode> pressed = new(), released = new();
        static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new();

        /// <summary> Empties the scene and PlayerPrefs, for a fresh level. </summary>
        public static void NewScene()
        {
            all.Clear();
            invokes.Clear();
            destroys.Clear();
            touching.Clear();
            PlayerPrefs.values.Clear();
        }

        /// <summary> The key reads as pressed or released during the next frame. </summary>
        public static void Press(KeyCode key) => pressed.Add(key);
        public static void Release(KeyCode key) => released.Add(key);

        /// <summary> The components of type T on active, not destroyed objects. </summary>
        public static List<T> Live<T>() => all.Where(g => g.Live).SelectMany(g => g.components.OfType<T>()).ToList();

        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            foreach (MonoBehaviour b in Live<MonoBehaviour>().Where(b => !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            // FixedUpdate runs exactly once per Frame with that frame's deltaTime, unlike Unity,
            // which runs it on its own fixed timestep, zero or more times a frame.
            foreach (MonoBehaviour b in Live<MonoBehaviour>()) Send(b, "FixedUpdate");
            Physics(deltaTime);
            foreach (MonoBehaviour b in Live<MonoBehaviour>()) Send(b, "Update");
            foreach (var i in invokes.Where(i => i.time <= Time.time).ToList())
            {
                invokes.Remove(i);
                if (i.target) Send(i.target, i.method);
            }
            foreach (var d in destroys.Where(d => d.time <= Time.time).ToList())
            {
                destroys.Remove(d);
                d.target.Kill();
            }
            pressed.Clear();
            released.Clear();
        }

        internal static void Send(Component c, string method, params object[] args) =>
            c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, args);

        static void Physics(float deltaTime)
        {
            List<BoxCollider2D> colliders = Live<BoxCollider2D>();
            HashSet<(BoxCollider2D, BoxCollider2D)> now = new();
            foreach (Rigidbody2D body in Live<Rigidbody2D>())
            {
                Transform t = body.transform;
                Vector3 before = t.position;
                body.velocity.y -= body.gravityScale * 9.81f * deltaTime;
                t.position = new Vector3(before.x + body.velocity.x * deltaTime, before.y + body.velocity.y * deltaTime, before.z);
                BoxCollider2D own = body.GetComponent<BoxCollider2D>();
                if (own == null) continue;
                foreach (BoxCollider2D other in colliders.Where(o => o != own && Overlap(own, o)))
                {
                    float top = other.transform.position.y + other.size.y / 2;
                    // A falling body that reaches a static collider from above lands on it.
                    if (other.GetComponent<Rigidbody2D>() == null && body.velocity.y < 0 && before.y - own.size.y / 2 >= top - 0.0001f)
                    {
                        t.position = new Vector3(t.position.x, top + own.size.y / 2, before.z);
                        body.velocity.y = 0;
                    }
                    if (now.Contains((other, own))) continue;
                    now.Add((own, other));
                    if (touching.Contains((own, other)) || touching.Contains((other, own))) continue;
                    // Only OnCollisionEnter2D is sent, once when a pair starts touching; this stub
                    // never sends OnCollisionStay2D or OnCollisionExit2D as Unity does.
                    Collide(own, other);
                    Collide(other, own);
                }
            }
            touching = now;
        }

        static bool Overlap(BoxCollider2D a, BoxCollider2D b)
        {
            Vector3 p = a.transform.position, q = b.transform.position;
            return System.Math.Abs(p.x - q.x) <= (a.size.x + b.size.x) / 2 && System.Math.Abs(p.y - q.y) <= (a.size.y + b.size.y) / 2;
        }

        static void Collide(BoxCollider2D self, BoxCollider2D other)
        {
            Vector3 p = self.transform.position, q = other.transform.position;
            var collision = new Collision2D
            {
                gameObject = other.gameObject,
                transform = other.transform,
                contacts = new[] { new ContactPoint2D { point = new Vector2((p.x + q.x) / 2, (p.y + q.y) / 2) } }
            };
            foreach (MonoBehaviour b in self.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(b, "OnCollisionEnter2D", collision);
        }
    }
}
