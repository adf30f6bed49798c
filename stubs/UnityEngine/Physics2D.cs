// Stand-in for the engine's API, written from this project's calls: bodies, axis-aligned colliders,
// contacts with their messages, and the Physics2D queries.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D
    {
        Force,
        Impulse
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public float mass = 1;
        public float drag;
        public bool simulated = true;
        public bool isKinematic;

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (!isKinematic)
            {
                velocity += mode == ForceMode2D.Force ? force / mass * Time.fixedDeltaTime : force / mass;
            }
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        internal Rigidbody2D body => GetComponentInParent<Rigidbody2D>();
        internal bool live => isActiveAndEnabled && (body == null || body.simulated);

        internal virtual Vector2 Size(Vector3 scale) => Vector2.zero;

        // The axis-aligned box of the shape: centre and half size.
        internal (Vector2 centre, Vector2 half) Box()
        {
            // Every shape, circles and capsules included, is taken as an axis-aligned box that
            // ignores rotation, where Unity uses the real shape at its angle.
            Vector3 scale = transform.lossyScale;
            Vector2 size = Size(scale);
            return (transform.TransformPoint(new Vector3(offset.x, offset.y, 0)), new Vector2(Math.Abs(size.x), Math.Abs(size.y)) / 2);
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override Vector2 Size(Vector3 scale) => new Vector2(size.x * scale.x, size.y * scale.y);
    }

    public class CapsuleCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(0.5f, 1);

        internal override Vector2 Size(Vector3 scale) => new Vector2(size.x * scale.x, size.y * scale.y);
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override Vector2 Size(Vector3 scale) => new Vector2(1, 1) * 2 * radius * Math.Max(Math.Abs(scale.x), Math.Abs(scale.y));
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
    }

    public static class Physics2D
    {
        static readonly Vector2 gravity = new Vector2(0, -9.81f);
        const float touch = 0.01f;

        // A pair in contact, and whether both sides are solid (a collision) or one is a trigger.
        internal record Contact(Collider2D a, Collider2D b, bool solid);

        internal static readonly HashSet<Contact> contacts = new HashSet<Contact>();

        static List<Collider2D> Live() => Engine.components.OfType<Collider2D>().Where(c => c.live).ToList();

        static bool InMask(Collider2D c, int mask) => (mask & (1 << c.gameObject.layer)) != 0;

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            return Live().FirstOrDefault(c =>
            {
                (Vector2 centre, Vector2 half) = c.Box();
                float dx = Math.Max(Math.Abs(point.x - centre.x) - half.x, 0);
                float dy = Math.Max(Math.Abs(point.y - centre.y) - half.y, 0);
                return InMask(c, layerMask) && dx * dx + dy * dy <= radius * radius;
            });
        }

        /// <summary>
        /// The angle argument is ignored, unlike Unity, which rotates the box by it.
        /// </summary>
        public static Collider2D OverlapBox(Vector2 point, Vector2 size, float angle, int layerMask)
        {
            return Live().FirstOrDefault(c => InMask(c, layerMask) && gap(c.Box(), (point, new Vector2(Math.Abs(size.x), Math.Abs(size.y)) / 2)) <= 0);
        }

        /// <summary>
        /// The direction is not normalized, so the reach is distance times its length, unlike
        /// Unity, which normalizes it; the hit also carries only the collider.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            Collider2D nearest = null;
            float best = float.MaxValue;
            foreach (Collider2D c in Live().Where(c => InMask(c, layerMask)))
            {
                (Vector2 centre, Vector2 half) = c.Box();
                float enter = 0, leave = distance;
                if (Slab(origin.x, direction.x, centre.x - half.x, centre.x + half.x, ref enter, ref leave)
                    && Slab(origin.y, direction.y, centre.y - half.y, centre.y + half.y, ref enter, ref leave)
                    && enter <= leave && enter < best)
                {
                    best = enter;
                    nearest = c;
                }
            }
            return new RaycastHit2D { collider = nearest };
        }

        static bool Slab(float origin, float direction, float min, float max, ref float enter, ref float leave)
        {
            if (Math.Abs(direction) < 1e-9f)
            {
                return origin >= min && origin <= max;
            }
            float t1 = (min - origin) / direction, t2 = (max - origin) / direction;
            enter = Math.Max(enter, Math.Min(t1, t2));
            leave = Math.Min(leave, Math.Max(t1, t2));
            return true;
        }

        // The distance between two boxes; negative when they overlap.
        static float gap((Vector2 centre, Vector2 half) a, (Vector2 centre, Vector2 half) b)
        {
            float gx = Math.Abs(a.centre.x - b.centre.x) - a.half.x - b.half.x;
            float gy = Math.Abs(a.centre.y - b.centre.y) - a.half.y - b.half.y;
            return Math.Max(gx, gy);
        }

        // One physics step: bodies move, solid shapes push dynamic bodies out, then the contact
        // messages go out.
        internal static void Step()
        {
            List<Rigidbody2D> bodies = Engine.components.OfType<Rigidbody2D>().Where(r => r.simulated && r.gameObject.running).ToList();
            foreach (Rigidbody2D body in bodies)
            {
                if (!body.isKinematic)
                {
                    body.velocity += gravity * body.gravityScale * Time.fixedDeltaTime;
                    body.velocity *= 1 / (1 + body.drag * Time.fixedDeltaTime);
                }
                body.transform.position += (Vector3)(body.velocity * Time.fixedDeltaTime);
            }
            List<Collider2D> live = Live();
            List<Collider2D> solids = live.Where(c => !c.isTrigger).ToList();
            List<Collider2D> ground = solids.Where(c => c.body == null || c.body.isKinematic).ToList();
            // Only non-kinematic bodies are pushed out, and only from static or kinematic solids,
            // so two dynamic bodies pass through each other, unlike Unity.
            foreach (Rigidbody2D body in bodies.Where(r => !r.isKinematic))
            {
                foreach (Collider2D mine in solids.Where(c => c.body == body))
                {
                    foreach (Collider2D other in ground)
                    {
                        PushOut(body, mine, other);
                    }
                }
            }
            var now = new HashSet<Contact>();
            for (int i = 0; i < live.Count; i++)
            {
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider2D a = live[i], b = live[j];
                    Rigidbody2D ra = a.body, rb = b.body;
                    if ((ra == null && rb == null) || ra == rb)
                    {
                        continue;
                    }
                    bool solid = !a.isTrigger && !b.isTrigger;
                    float g = gap(a.Box(), b.Box());
                    if (solid ? g <= touch : g < 0)
                    {
                        now.Add(new Contact(a, b, solid));
                    }
                }
            }
            foreach (Contact c in contacts.Where(c => !now.Contains(c)).ToList())
            {
                Message(c, c.solid ? "OnCollisionExit2D" : "OnTriggerExit2D");
            }
            // A solid contact that lasts gets no OnCollisionStay2D, which Unity sends every step.
            foreach (Contact c in now)
            {
                if (!contacts.Contains(c))
                {
                    Message(c, c.solid ? "OnCollisionEnter2D" : "OnTriggerEnter2D");
                }
                else if (!c.solid)
                {
                    Message(c, "OnTriggerStay2D");
                }
            }
            contacts.Clear();
            contacts.UnionWith(now);
        }

        static void PushOut(Rigidbody2D body, Collider2D mine, Collider2D other)
        {
            (Vector2 ca, Vector2 ha) = mine.Box();
            (Vector2 cb, Vector2 hb) = other.Box();
            float dx = ca.x - cb.x, dy = ca.y - cb.y;
            float ox = ha.x + hb.x - Math.Abs(dx), oy = ha.y + hb.y - Math.Abs(dy);
            if (ox <= 0 || oy <= 0)
            {
                return;
            }
            if (ox < oy)
            {
                float side = dx >= 0 ? 1 : -1;
                body.transform.position += new Vector3(side * ox, 0, 0);
                if (body.velocity.x * side < 0)
                {
                    body.velocity.x = 0;
                }
            }
            else
            {
                float side = dy >= 0 ? 1 : -1;
                body.transform.position += new Vector3(0, side * oy, 0);
                if (body.velocity.y * side < 0)
                {
                    body.velocity.y = 0;
                }
            }
        }

        static void Message(Contact c, string message)
        {
            bool solid = message.StartsWith("OnCollision");
            Engine.SendAll(c.a.gameObject, message, solid ? new Collision2D { collider = c.b } : c.b);
            Engine.SendAll(c.b.gameObject, message, solid ? new Collision2D { collider = c.a } : c.a);
        }
    }
}
