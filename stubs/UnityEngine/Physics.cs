// Stand-in for the engine's 2D physics (the engine is a host that is not rebuilt): bodies moved by
// their velocity, box triggers and the enter and exit messages.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        float angle;

        /// <summary>
        /// Only this velocity moves a body here, with no gravity, mass or collision response,
        /// unlike Unity's dynamic bodies.
        /// </summary>
        public Vector2 velocity;

        // Turns the transform about z at once, so transform.right follows.
        public float rotation
        {
            get { return angle; }
            set
            {
                angle = value;
                transform.rotation = Quaternion.Euler(0, 0, value);
            }
        }
    }

    public class Collider2D : Behaviour
    {
        internal int id;

        // A box centred on the transform.
        public Vector2 size = new Vector2(1, 1);

        internal Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }

        /// <summary>
        /// The box ignores the transform's rotation and scale, which Unity's BoxCollider2D follows.
        /// </summary>
        internal bool Overlaps(Collider2D other)
        {
            Vector3 d = transform.position - other.transform.position;
            return System.Math.Abs(d.x) < (size.x + other.size.x) / 2 && System.Math.Abs(d.y) < (size.y + other.size.y) / 2;
        }
    }

    public static class Physics2D
    {
        static readonly HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static void IgnoreCollision(Collider2D a, Collider2D b, bool ignore = true)
        {
            if (ignore) ignored.Add(Pair(a, b));
            else ignored.Remove(Pair(a, b));
        }

        static (Collider2D, Collider2D) Pair(Collider2D a, Collider2D b)
        {
            return a.id < b.id ? (a, b) : (b, a);
        }

        internal static void Reset()
        {
            ignored.Clear();
            touching.Clear();
        }

        internal static void Simulate(float step)
        {
            List<Collider2D> colliders = new List<Collider2D>();
            List<bool> bodies = new List<bool>();
            foreach (GameObject go in Host.All(true))
            {
                Rigidbody2D rb = go.GetComponent<Rigidbody2D>();
                if (rb != null) go.transform.position += (Vector3)(rb.velocity * step);
                foreach (Collider2D c in go.GetComponents<Collider2D>())
                {
                    if (!c.enabled) continue;
                    colliders.Add(c);
                    bodies.Add(c.attachedRigidbody != null);
                }
            }
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    (Collider2D, Collider2D) pair = Pair(colliders[i], colliders[j]);
                    bool moving = bodies[i] || bodies[j];
                    if (moving && !ignored.Contains(pair) && colliders[i].Overlaps(colliders[j])) now.Add(pair);
                }
            }
            // Each overlapping pair gets trigger messages whether or not either collider is a
            // trigger, where Unity sends collision messages instead.
            foreach ((Collider2D, Collider2D) pair in now) if (!touching.Contains(pair)) Tell(pair, "OnTriggerEnter2D");
            foreach ((Collider2D, Collider2D) pair in touching) if (!now.Contains(pair)) Tell(pair, "OnTriggerExit2D");
            touching = now;
        }

        // Both objects hear of the other's collider, and so does a rigidbody's object where that is another.
        static void Tell((Collider2D, Collider2D) pair, string message)
        {
            Tell(pair.Item1, pair.Item2, message);
            Tell(pair.Item2, pair.Item1, message);
        }

        static void Tell(Collider2D self, Collider2D other, string message)
        {
            Host.SendTo(self.gameObject, message, other);
            Rigidbody2D rb = self.attachedRigidbody;
            if (rb != null && rb.gameObject != self.gameObject) Host.SendTo(rb.gameObject, message, other);
        }
    }
}
