// Stand-in for the Unity engine: plain 2D physics. Bodies move by velocity, are pushed out of
// solid colliders, and overlapping colliders get trigger and collision messages by name.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// There is no gravity, mass or drag: velocity changes only when a script sets it, whereas a
    /// dynamic Unity body falls under gravity by default.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool isKinematic;
        bool _simulated = true;

        /// <summary>Turning it off drops its contacts, so touching colliders enter again.</summary>
        public bool simulated
        {
            get { return _simulated; }
            set { _simulated = value; if (!value) Physics2D.Forget(gameObject); }
        }
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        internal Vector2 Center { get { return transform.TransformPoint(offset); } }
        /// <summary>Half size in world units; for a circle, its radius on both axes.</summary>
        internal abstract Vector2 Half { get; }
        internal bool Live { get { return enabled && gameObject.activeInHierarchy && !destroyed; } }
        internal Vector2 c, h;
        internal void Measure() { c = Center; h = Half; }

        public Bounds bounds { get { return new Bounds(Center, (Vector3)(Half * 2)); } }

        public bool IsTouchingLayers(int layerMask)
        {
            Measure();
            // Overlap is measured at the moment of the call, and ignored layer pairs still count,
            // whereas Unity checks against the contacts of the last physics step.
            return Physics2D.Live().Where(o => o.gameObject != gameObject && (layerMask & (1 << o.gameObject.layer)) != 0)
                .Any(o => { o.Measure(); return Physics2D.Depth(this, o, out _) > 0; });
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 Half
        {
            // The box stays axis-aligned whatever the rotation, unlike Unity's, which turns with
            // its transform.
            get { Vector3 s = transform.lossyScale; return new Vector2(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y)) * 0.5f; }
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override Vector2 Half
        {
            get { Vector3 s = transform.lossyScale; float r = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); return new Vector2(r, r); }
        }
    }

    public struct ContactPoint2D
    {
        public Vector2 normal;
    }

    public class Collision2D
    {
        public GameObject gameObject;
        public Collider2D collider;
        public ContactPoint2D[] contacts;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
    }

    public static class Physics2D
    {
        static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();
        static readonly Dictionary<(Collider2D, Collider2D), bool> contacts = new Dictionary<(Collider2D, Collider2D), bool>();
        const float Margin = 0.005f;

        internal static void Reset()
        {
            ignored.Clear();
            contacts.Clear();
        }

        public static void IgnoreLayerCollision(int layer1, int layer2)
        {
            ignored.Add((Math.Min(layer1, layer2), Math.Max(layer1, layer2)));
        }

        static bool Ignores(Collider2D a, Collider2D b)
        {
            int l1 = a.gameObject.layer, l2 = b.gameObject.layer;
            return a.gameObject == b.gameObject || ignored.Contains((Math.Min(l1, l2), Math.Max(l1, l2)));
        }

        internal static List<Collider2D> Live()
        {
            return Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled).ToList();
        }

        internal static void Forget(GameObject body)
        {
            foreach (var key in contacts.Keys.Where(k => k.Item1.gameObject == body || k.Item2.gameObject == body).ToList()) contacts.Remove(key);
        }

        /// <summary>How far a overlaps b (negative: the gap), and the normal pointing from b toward a.</summary>
        internal static float Depth(Collider2D a, Collider2D b, out Vector2 normal)
        {
            Vector2 ca = a.c, cb = b.c, ha = a.h, hb = b.h, d = ca - cb;
            bool circleA = a is CircleCollider2D, circleB = b is CircleCollider2D;
            if (circleA && circleB)
            {
                float m = d.magnitude;
                normal = m > 0 ? d / m : Vector2.up;
                return ha.x + hb.x - m;
            }
            if (circleA || circleB)
            {
                Vector2 c = circleA ? ca : cb, bc = circleA ? cb : ca, bh = circleA ? hb : ha;
                float r = circleA ? ha.x : hb.x, sign = circleA ? 1 : -1;
                Vector2 closest = new Vector2(Math.Clamp(c.x, bc.x - bh.x, bc.x + bh.x), Math.Clamp(c.y, bc.y - bh.y, bc.y + bh.y));
                Vector2 off = c - closest;
                float m = off.magnitude;
                if (m > 0)
                {
                    normal = off / m * sign;
                    return r - m;
                }
                return BoxDepth(c - bc, new Vector2(r, r) + bh, sign, out normal);
            }
            return BoxDepth(d, ha + hb, 1, out normal);
        }

        static float BoxDepth(Vector2 d, Vector2 half, float sign, out Vector2 normal)
        {
            float px = half.x - Math.Abs(d.x), py = half.y - Math.Abs(d.y);
            normal = px < py ? new Vector2(d.x < 0 ? -sign : sign, 0) : new Vector2(0, d.y < 0 ? -sign : sign);
            return Math.Min(px, py);
        }

        /// <summary>Moves the bodies, then sends the trigger and collision messages of the frame.</summary>
        internal static void Simulate(float dt)
        {
            List<Collider2D> live = Live();
            foreach (Collider2D c in live) c.Measure();
            foreach (Rigidbody2D body in live.Select(c => c.GetComponent<Rigidbody2D>()).Where(b => b != null).Distinct().ToList())
            {
                // Kinematic bodies are not moved at all, whereas Unity moves a kinematic body by
                // its velocity.
                if (!body.simulated || body.isKinematic) continue;
                Collider2D own = body.GetComponent<Collider2D>();
                Vector2 move = body.velocity * dt;
                int steps = own == null ? 1 : Math.Clamp((int)Math.Ceiling(move.magnitude / (Math.Min(own.h.x, own.h.y) * 0.5f)), 1, 50);
                for (int i = 0; i < steps; i++)
                {
                    body.transform.position += (Vector3)(move / steps);
                    if (own == null) continue;
                    own.Measure();
                    foreach (Collider2D other in live)
                    {
                        if (other.isTrigger || own.isTrigger || Ignores(own, other)) continue;
                        float depth = Depth(own, other, out Vector2 n);
                        if (depth <= 0) continue;
                        body.transform.position += (Vector3)(n * depth);
                        own.Measure();
                        float into = Vector2.Dot(move, n);
                        // Only the remaining move slides along the surface and body.velocity keeps
                        // its value, whereas Unity's solver changes the velocity of a body that
                        // hits something.
                        if (into < 0) move -= n * into;
                    }
                }
            }

            var now = new Dictionary<(Collider2D, Collider2D), bool>();
            for (int i = 0; i < live.Count; i++)
            {
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider2D a = live[i], b = live[j];
                    if (Ignores(a, b)) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (Math.Abs(a.c.x - b.c.x) > a.h.x + b.h.x + Margin || Math.Abs(a.c.y - b.c.y) > a.h.y + b.h.y + Margin) continue;
                    // Pairs count with no Rigidbody2D on either side, whereas Unity sends contact
                    // messages only when at least one of the two colliders has a body.
                    if (Depth(a, b, out _) > (trigger ? 0 : -Margin)) now[(a, b)] = trigger;
                }
            }
            foreach (var pair in now)
            {
                (Collider2D a, Collider2D b) = pair.Key;
                if (!a.Live || !b.Live) continue;
                bool stay = contacts.ContainsKey(pair.Key);
                if (pair.Value)
                {
                    // Triggers only get Enter messages: no OnTriggerStay2D or OnTriggerExit2D is
                    // ever sent, unlike Unity.
                    if (stay) continue;
                    Tell(a, "OnTriggerEnter2D", b);
                    Tell(b, "OnTriggerEnter2D", a);
                }
                else
                {
                    string message = stay ? "OnCollisionStay2D" : "OnCollisionEnter2D";
                    Tell(a, message, Hit(a, b));
                    Tell(b, message, Hit(b, a));
                }
            }
            foreach (var pair in contacts)
            {
                (Collider2D a, Collider2D b) = pair.Key;
                if (pair.Value || now.ContainsKey(pair.Key) || !a.Live || !b.Live) continue;
                Tell(a, "OnCollisionExit2D", Hit(a, b));
                Tell(b, "OnCollisionExit2D", Hit(b, a));
            }
            contacts.Clear();
            foreach (var pair in now) contacts[pair.Key] = pair.Value;
        }

        static Collision2D Hit(Collider2D self, Collider2D other)
        {
            Depth(self, other, out Vector2 normal);
            return new Collision2D { gameObject = other.gameObject, collider = other, contacts = new[] { new ContactPoint2D { normal = normal } } };
        }

        static void Tell(Collider2D target, string message, object arg)
        {
            foreach (MonoBehaviour b in target.gameObject.components.OfType<MonoBehaviour>().ToList()) Engine.Send(b, message, arg);
        }

        /// <summary>
        /// The first collider along the ray (a circle by its bounds), one that holds the origin
        /// included; the Ignore Raycast layer (2) is left out.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            RaycastHit2D best = new RaycastHit2D();
            float nearest = distance;
            Vector2 dir = direction.normalized;
            foreach (Collider2D c in Live().Where(c => c.gameObject.layer != 2))
            {
                c.Measure();
                Vector2 lo = c.c - c.h, hi = c.c + c.h;
                float t0 = 0, t1 = nearest;
                if (!Slab(origin.x, dir.x, lo.x, hi.x, ref t0, ref t1) || !Slab(origin.y, dir.y, lo.y, hi.y, ref t0, ref t1)) continue;
                nearest = t0;
                best = new RaycastHit2D { collider = c, point = origin + dir * t0 };
            }
            return best;
        }

        static bool Slab(float o, float d, float lo, float hi, ref float t0, ref float t1)
        {
            if (Math.Abs(d) < 1e-9f) return o >= lo && o <= hi;
            float a = (lo - o) / d, b = (hi - o) / d;
            t0 = Math.Max(t0, Math.Min(a, b));
            t1 = Math.Min(t1, Math.Max(a, b));
            return t0 <= t1;
        }
    }
}
