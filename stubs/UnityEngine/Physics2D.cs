// Stand-in for the Unity engine: plain 2D physics. Boxes only, no rotation: bodies fall, are pushed out
// of the solid colliders of objects with no body, and get collision and trigger messages.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;
        public float gravityScale = 1;
        public bool isKinematic;
        Vector2 force;

        /// <summary>The force acts in the next physics step, after FixedUpdate has set the velocity.</summary>
        public void AddForce(Vector2 force) => this.force += force;

        internal void Move()
        {
            // Gravity is a fixed -9.81 times gravityScale, where Unity uses the settable
            // Physics2D.gravity.
            if (!isKinematic)
                velocity += force / mass * Engine.FrameTime + new Vector2(0, -9.81f * gravityScale * Engine.FrameTime);
            force = new Vector2();
            transform.position += (Vector3)(velocity * Engine.FrameTime);
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        internal virtual Vector2 half => new Vector2();

        internal Vector2 center => (Vector2)transform.position + offset;

        // The body that moves this collider: its own or its parent's.
        internal Rigidbody2D body => GetComponent<Rigidbody2D>() ?? transform.parent?.GetComponent<Rigidbody2D>();

        // How far the boxes overlap on each axis; touching gives zero.
        internal Vector2 Overlap(Collider2D o) => new Vector2(
            half.x + o.half.x - Mathf.Abs(center.x - o.center.x),
            half.y + o.half.y - Mathf.Abs(center.y - o.center.y));
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override Vector2 half => size / 2;
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    public static class Physics2D
    {
        const float Touch = -0.0001f;
        static readonly HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)>();
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        static HashSet<(Collider2D, Collider2D)> triggers = new HashSet<(Collider2D, Collider2D)>();

        static (Collider2D, Collider2D) Pair(Collider2D a, Collider2D b) => a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a);

        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2) => ignored.Add(Pair(collider1, collider2));

        static List<Collider2D> Colliders() => Engine.objects.Where(go => go.activeInHierarchy)
            .SelectMany(go => go.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();

        static bool Touching(Collider2D a, Collider2D b)
        {
            var o = a.Overlap(b);
            return o.x >= Touch && o.y >= Touch;
        }

        internal static void Step()
        {
            var all = Colliders();
            foreach (var body in Engine.objects.Where(go => go.activeInHierarchy).Select(go => go.GetComponent<Rigidbody2D>()).Where(b => b != null).ToList())
            {
                body.Move();
                if (body.isKinematic)
                    continue;
                // Only colliders with no body act as walls, so two bodies pass through each other,
                // unlike Unity, which separates them.
                foreach (var c in all.Where(c => c.gameObject == body.gameObject && !c.isTrigger))
                    foreach (var wall in all.Where(w => !w.isTrigger && w.body == null && !ignored.Contains(Pair(c, w))))
                    {
                        var o = c.Overlap(wall);
                        if (o.x <= 0 || o.y <= 0)
                            continue;
                        // Out along the axis of least overlap; the velocity on that axis stops.
                        if (o.x < o.y)
                        {
                            body.transform.position += new Vector3(c.center.x < wall.center.x ? -o.x : o.x, 0);
                            body.velocity.x = 0;
                        }
                        else
                        {
                            body.transform.position += new Vector3(0, c.center.y < wall.center.y ? -o.y : o.y);
                            body.velocity.y = 0;
                        }
                    }
            }

            var newContacts = new HashSet<(Collider2D, Collider2D)>();
            var newTriggers = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    var pair = Pair(a, b);
                    if (a.gameObject == b.gameObject || a.body == b.body || ignored.Contains(pair) || !Touching(a, b))
                        continue;
                    (a.isTrigger || b.isTrigger ? newTriggers : newContacts).Add(pair);
                }

            // Collisions send only OnCollisionEnter2D; OnCollisionStay2D and OnCollisionExit2D,
            // which Unity sends, never come.
            foreach (var (a, b) in newContacts.Except(contacts).ToList())
            {
                Send(a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
                Send(b.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
            }
            foreach (var (a, b) in newTriggers.ToList())
            {
                string message = triggers.Contains((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
                Send(a.gameObject, message, b);
                Send(b.gameObject, message, a);
            }
            foreach (var (a, b) in triggers.Except(newTriggers).ToList())
                if (a != null && b != null)
                {
                    Send(a.gameObject, "OnTriggerExit2D", b);
                    Send(b.gameObject, "OnTriggerExit2D", a);
                }
            contacts = newContacts;
            triggers = newTriggers;
        }

        static void Send(GameObject go, string message, object value) =>
            go.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);

        static Collider2D[] Query(int layerMask, System.Func<Collider2D, bool> hit) =>
            Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0 && hit(c)).ToArray();

        /// <summary>Colliders of the masked layers that the circle touches, triggers included.</summary>
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask) => Query(layerMask, c =>
        {
            float dx = Mathf.Abs(point.x - c.center.x) - c.half.x, dy = Mathf.Abs(point.y - c.center.y) - c.half.y;
            dx = dx < 0 ? 0 : dx;
            dy = dy < 0 ? 0 : dy;
            return dx * dx + dy * dy <= radius * radius + 1e-8f;
        });

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) =>
            OverlapCircleAll(point, radius, layerMask).FirstOrDefault();

        /// <summary>Colliders of the masked layers that the box between two corners touches.</summary>
        public static Collider2D[] OverlapAreaAll(Vector2 pointA, Vector2 pointB, int layerMask) => Query(layerMask, c =>
        {
            var middle = (pointA + pointB) / 2;
            float hx = Mathf.Abs(pointA.x - pointB.x) / 2, hy = Mathf.Abs(pointA.y - pointB.y) / 2;
            return hx + c.half.x - Mathf.Abs(middle.x - c.center.x) >= 0 && hy + c.half.y - Mathf.Abs(middle.y - c.center.y) >= 0;
        });
    }
}
