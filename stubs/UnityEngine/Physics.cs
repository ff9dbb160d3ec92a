// Stand-in for the Unity engine: 2D physics with axis-aligned boxes. Not Unity; only what the game's scripts call.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool isKinematic;
        public float gravityScale = 1;
        public float mass = 1;
        internal Vector2 force;

        /// <summary>Applied at the next physics step as force / mass x step.</summary>
        public void AddForce(Vector2 force) => this.force += force;
    }

    /// <summary>An axis-aligned box of size around its object's position.</summary>
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 size = new Vector2(1, 1);
        internal Rigidbody2D body => gameObject.GetComponentInParent<Rigidbody2D>();
        internal bool dynamic => body != null && !body.isKinematic;
    }

    public class Collision2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        private static HashSet<(Collider2D, Collider2D)> contacts = new(), touching = new();

        internal static void Clear() { contacts.Clear(); touching.Clear(); }

        /// <summary>Moves the bodies, pushes solid dynamic boxes out of static ones, then sends the messages.</summary>
        internal static void Step(float step)
        {
            foreach (var rb in Object.FindObjectsOfType<Rigidbody2D>())
            {
                if (!rb.isKinematic) rb.velocity += (gravity * rb.gravityScale + rb.force / rb.mass) * step;
                rb.force = Vector2.zero;
                // Only position moves; a body never rotates, unlike Unity, where contacts can turn
                // a Rigidbody2D unless its rotation is frozen.
                rb.transform.position += (Vector3)(rb.velocity * step);
            }

            var colliders = Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled).ToList();
            var nowContacts = new HashSet<(Collider2D, Collider2D)>();
            var nowTouching = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = 0; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (a.body == b.body) continue;
                    // Only a dynamic solid box meeting one with no dynamic body is pushed out, so
                    // two dynamic bodies pass through each other, unlike Unity, which separates
                    // them.
                    if (a.isTrigger || b.isTrigger)
                    {
                        if (i < j && Overlap(a, b, out _, out _)) nowTouching.Add((a, b));
                    }
                    else if (a.dynamic && !b.dynamic && Overlap(a, b, out float dx, out float dy))
                    {
                        PushOut(a, b, dx, dy);
                        nowContacts.Add((a, b));
                    }
                }

            foreach (var (a, b) in touching.Except(nowTouching)) Send(a, b, "OnTriggerExit2D");
            foreach (var (a, b) in nowTouching) Send(a, b, touching.Contains((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            foreach (var (a, b) in nowContacts.Except(contacts))
            {
                Engine.Send(a.gameObject, "OnCollisionEnter2D", new Collision2D { collider = b });
                Engine.Send(b.gameObject, "OnCollisionEnter2D", new Collision2D { collider = a });
            }
            touching = nowTouching;
            contacts = nowContacts;
        }

        private static void Send(Collider2D a, Collider2D b, string message)
        {
            Engine.Send(a.gameObject, message, b);
            Engine.Send(b.gameObject, message, a);
        }

        private static bool Overlap(Collider2D a, Collider2D b, out float dx, out float dy)
        {
            Vector3 d = b.transform.position - a.transform.position;
            dx = (a.size.x + b.size.x) / 2 - Mathf.Abs(d.x);
            dy = (a.size.y + b.size.y) / 2 - Mathf.Abs(d.y);
            return dx > 0 && dy > 0;
        }

        /// <summary>Along the shorter way, zeroing the body's velocity on that axis.</summary>
        private static void PushOut(Collider2D a, Collider2D b, float dx, float dy)
        {
            var rb = a.body;
            bool left = a.transform.position.x < b.transform.position.x, below = a.transform.position.y < b.transform.position.y;
            if (dx < dy)
            {
                rb.transform.position += new Vector3(left ? -dx : dx, 0);
                rb.velocity.x = 0;
            }
            else
            {
                rb.transform.position += new Vector3(0, below ? -dy : dy);
                rb.velocity.y = 0;
            }
        }
    }
}
