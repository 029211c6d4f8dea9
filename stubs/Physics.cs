// Stand-in for the Unity engine's physics (Collider, BoxCollider, Rigidbody, Collision, Collider2D,
// BoxCollider2D, Physics2D): headless, for running the game's scripts under .NET. Plain box overlap tests each
// frame give OnTriggerEnter/OnTriggerExit/OnCollisionEnter; nothing moves by physics.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        /// <summary>The Rigidbody on this object or the nearest parent.</summary>
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.m_Parent)
                {
                    Rigidbody rb = t.m_GameObject.GetComponent<Rigidbody>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }

        /// <summary>World axis-aligned box.</summary>
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public Vector3 size { get; set; } = Vector3.one;

        /// <summary>The box around the eight transformed corners (position, rotation and scale applied).</summary>
        public override Bounds bounds
        {
            get
            {
                Transform t = transform;
                Vector3 h = size * 0.5f;
                Bounds b = new Bounds(t.TransformPoint(center), Vector3.zero);
                for (int i = 0; i < 8; i++)
                    b.Encapsulate(t.TransformPoint(center + new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z)));
                return b;
            }
        }
    }

    /// <summary>Marks an object as a physics body (needed for trigger and collision messages); it is not simulated.</summary>
    public class Rigidbody : Component
    {
        /// <summary>
        /// Setting velocity only stores the value, and nothing moves the object by it, unlike
        /// Unity, where a non-kinematic Rigidbody's velocity moves it each physics step.
        /// </summary>
        public Vector3 velocity { get; set; }
    }

    public class Collision
    {
        internal Collision(Collider other)
        {
            collider = other;
        }

        public Collider collider { get; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public class Collider2D : Component
    {
        public bool enabled { get; set; } = true;
        internal virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 offset { get; set; } = Vector2.zero;
        public Vector2 size { get; set; } = Vector2.one;

        internal override Bounds bounds
        {
            get
            {
                Transform t = transform;
                Vector3 s = t.lossyScale;
                // The box's size comes only from the lossy scale and ignores rotation, so a
                // rotated BoxCollider2D keeps an unrotated box here, whereas Unity's bounds
                // enclose the rotated shape.
                return new Bounds(t.TransformPoint(offset), new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), 0f));
            }
        }
    }

    public static class Physics2D
    {
        /// <summary>The enabled box of an active object containing the point; of several, the one nearest a
        /// camera looking along +z (lowest z).</summary>
        public static Collider2D OverlapPoint(Vector2 point)
        {
            Collider2D best = null;
            float bestZ = float.PositiveInfinity;
            foreach (Component c in World.Components)
            {
                if (!(c is Collider2D col) || col.m_Destroyed || !col.enabled || !col.m_GameObject.activeInHierarchy) continue;
                Bounds b = col.bounds;
                if (point.x < b.min.x || point.x > b.max.x || point.y < b.min.y || point.y > b.max.y) continue;
                float z = col.transform.position.z;
                if (z < bestZ)
                {
                    bestZ = z;
                    best = col;
                }
            }
            return best;
        }
    }

    /// <summary>The per-frame overlap test of enabled BoxColliders on active objects.</summary>
    internal static class PhysicsStep
    {
        sealed class Pair
        {
            public BoxCollider A, B;
            public bool Trigger;
        }

        static Dictionary<long, Pair> s_Touching = new Dictionary<long, Pair>();

        static bool Alive(Collider c) { return !c.m_Destroyed && c.enabled && c.m_GameObject.activeInHierarchy; }

        internal static void Run()
        {
            // Only BoxColliders take part, so 2D colliders never get OnTriggerEnter2D or
            // OnCollisionEnter2D here, unlike Unity, which sends those messages.
            List<BoxCollider> cols = new List<BoxCollider>();
            foreach (Component c in World.Components)
                if (c is BoxCollider bc && Alive(bc)) cols.Add(bc);
            Bounds[] bounds = new Bounds[cols.Count];
            Rigidbody[] bodies = new Rigidbody[cols.Count];
            for (int i = 0; i < cols.Count; i++)
            {
                bounds[i] = cols[i].bounds;
                bodies[i] = cols[i].attachedRigidbody;
            }
            Dictionary<long, Pair> now = new Dictionary<long, Pair>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    if (bodies[i] == null && bodies[j] == null) continue;
                    if (bodies[i] != null && ReferenceEquals(bodies[i], bodies[j])) continue;
                    if (!bounds[i].Intersects(bounds[j])) continue;
                    BoxCollider a = cols[i], b = cols[j];
                    if (a.GetInstanceID() > b.GetInstanceID()) { BoxCollider x = a; a = b; b = x; }
                    long key = ((long)a.GetInstanceID() << 32) | (uint)b.GetInstanceID();
                    now[key] = new Pair { A = a, B = b, Trigger = a.isTrigger || b.isTrigger };
                }
            Dictionary<long, Pair> before = s_Touching;
            s_Touching = now;
            foreach (KeyValuePair<long, Pair> kv in before)
            {
                Pair p = kv.Value;
                if (now.ContainsKey(kv.Key) || !p.Trigger || !Alive(p.A) || !Alive(p.B)) continue;
                Send(p.A, "OnTriggerExit", p.B);
                Send(p.B, "OnTriggerExit", p.A);
            }
            foreach (KeyValuePair<long, Pair> kv in now)
            {
                if (before.ContainsKey(kv.Key)) continue;
                Pair p = kv.Value;
                if (p.Trigger)
                {
                    Send(p.A, "OnTriggerEnter", p.B);
                    if (Alive(p.B) && Alive(p.A)) Send(p.B, "OnTriggerEnter", p.A);
                }
                else
                {
                    // This step sends only Enter messages and OnTriggerExit. OnTriggerStay,
                    // OnCollisionStay and OnCollisionExit are never sent, unlike Unity, which
                    // sends all three for touching colliders.
                    Send(p.A, "OnCollisionEnter", new Collision(p.B));
                    if (Alive(p.B) && Alive(p.A)) Send(p.B, "OnCollisionEnter", new Collision(p.A));
                }
            }
        }

        /// <summary>To the behaviours on the collider's object and, if different, on its Rigidbody's object
        /// (disabled behaviours too, as Unity does).</summary>
        static void Send(Collider to, string message, object arg)
        {
            if (!Alive(to)) return;
            List<GameObject> targets = new List<GameObject> { to.m_GameObject };
            Rigidbody rb = to.attachedRigidbody;
            if (rb != null && !ReferenceEquals(rb.m_GameObject, to.m_GameObject)) targets.Add(rb.m_GameObject);
            foreach (GameObject go in targets)
                foreach (Component c in go.m_Components.ToArray())
                    if (c is MonoBehaviour mb && !mb.m_Destroyed && mb.m_Awoken && go.activeInHierarchy)
                        Messages.Invoke(mb, message, arg);
        }

        internal static void Reset() { s_Touching = new Dictionary<long, Pair>(); }
    }
}
