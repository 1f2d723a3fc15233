// Stand-in for Unity's 2D physics (UnityEngine.Physics2D and its components), written for this
// project: not Unity's engine, a plain one that lets balls fall, stack and touch. Bodies fall under
// gravity; circles and boxes that newly touch get OnCollisionEnter2D, or OnTriggerEnter2D where one
// is a trigger, and solid pairs are then pushed apart.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D
    {
        Force
    }

    public enum RigidbodyConstraints2D
    {
        None,
        FreezeAll
    }

    public class Rigidbody2D : Component
    {
        // A body of mass 1: a force acts over the next step.
        public Vector2 velocity;
        public RigidbodyConstraints2D constraints;
        internal Vector2 force;

        internal bool Free => !dying && constraints != RigidbodyConstraints2D.FreezeAll;

        public void AddForce(Vector2 f, ForceMode2D mode) => force += f;
    }

    public abstract class Collider2D : Component
    {
        public bool isTrigger;

        internal Rigidbody2D Body
        {
            get
            {
                var b = gameObject.GetComponent<Rigidbody2D>();
                return b && !b.dying ? b : null;
            }
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal float WorldRadius => radius * Math.Abs(transform.lossyScale.x);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class Collision2D
    {
        internal Collision2D(GameObject other) => gameObject = other;

        public GameObject gameObject { get; }
        public Transform transform => gameObject.transform;
    }

    public struct RaycastHit2D
    {
        internal RaycastHit2D(Collider2D collider) => this.collider = collider;

        public Collider2D collider { get; }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        // Pairs within this gap still count as touching, so resting balls don't touch anew every step.
        const float Margin = 0.02f;
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        internal static void Reset() => touching.Clear();

        static Collider2D[] Colliders() => Engine.scene.Where(g => !g.dying && g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider2D>()).Where(c => !c.dying).ToArray();

        internal static void Step(float dt)
        {
            foreach (var b in Engine.scene.Where(g => !g.dying && g.activeInHierarchy).Select(g => g.GetComponent<Rigidbody2D>()).Where(b => b && b.Free).ToArray())
            {
                b.velocity += (gravity + b.force) * dt;
                b.force = Vector2.zero;
                b.transform.position = (Vector2)b.transform.position + b.velocity * dt;
            }
            var colliders = Colliders();
            var now = new HashSet<(Collider2D, Collider2D)>();
            var fresh = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    var pair = (colliders[i], colliders[j]);
                    if ((pair.Item1.Body || pair.Item2.Body) && Separation(pair.Item1, pair.Item2, out _) > -Margin)
                    {
                        now.Add(pair);
                        if (!touching.Contains(pair))
                        {
                            fresh.Add(pair);
                        }
                    }
                }
            }
            // The remembered pairs serve only to find new contacts: this stub sends no
            // OnCollisionStay2D, OnCollisionExit2D, OnTriggerStay2D or OnTriggerExit2D, unlike
            // Unity, which sends them.
            touching = now;
            // The messages go before the push, with the velocities that the bodies had.
            foreach (var (a, b) in fresh)
            {
                if (a.isTrigger || b.isTrigger)
                {
                    Engine.Send(a.gameObject, "OnTriggerEnter2D", b);
                    Engine.Send(b.gameObject, "OnTriggerEnter2D", a);
                }
                else
                {
                    Engine.Send(a.gameObject, "OnCollisionEnter2D", new Collision2D(b.gameObject));
                    Engine.Send(b.gameObject, "OnCollisionEnter2D", new Collision2D(a.gameObject));
                }
            }
            for (int k = 0; k < 8; k++)
            {
                foreach (var (a, b) in now)
                {
                    Push(a, b);
                }
            }
        }

        // Moves the free bodies of a solid, overlapping pair apart and stops them closing.
        static void Push(Collider2D a, Collider2D b)
        {
            if (a.isTrigger || b.isTrigger || a.dying || b.dying)
            {
                return;
            }
            float depth = Separation(a, b, out var n);
            var ba = a.Body;
            var bb = b.Body;
            float ia = ba && ba.Free ? 1 : 0, ib = bb && bb.Free ? 1 : 0;
            if (depth <= 0 || ia + ib == 0)
            {
                return;
            }
            a.transform.position = (Vector2)a.transform.position - n * (depth * ia / (ia + ib));
            b.transform.position = (Vector2)b.transform.position + n * (depth * ib / (ia + ib));
            var va = ia > 0 ? ba.velocity : Vector2.zero;
            var vb = ib > 0 ? bb.velocity : Vector2.zero;
            float closing = Vector2.Dot(vb - va, n);
            if (closing < 0)
            {
                var t = new Vector2(-n.y, n.x);
                var impulse = n * (-closing / (ia + ib)) - t * (Vector2.Dot(vb - va, t) * 0.1f / (ia + ib));
                if (ia > 0)
                {
                    ba.velocity -= impulse * ia;
                }
                if (ib > 0)
                {
                    bb.velocity += impulse * ib;
                }
            }
        }

        // The overlap depth of two colliders (negative: the gap) and the normal from a to b.
        static float Separation(Collider2D a, Collider2D b, out Vector2 normal)
        {
            if (a is BoxCollider2D && b is CircleCollider2D)
            {
                float d = Separation(b, a, out normal);
                normal = -normal;
                return d;
            }
            normal = new Vector2(0, 1);
            if (!(a is CircleCollider2D ca))
            {
                // Two boxes never touch in this stub, unlike Unity, where box colliders collide
                // with each other.
                return float.NegativeInfinity;
            }
            Vector2 pa = ca.transform.position;
            if (b is CircleCollider2D cb)
            {
                var delta = (Vector2)cb.transform.position - pa;
                float dist = delta.magnitude;
                normal = dist > 1e-5f ? delta / dist : new Vector2(0, 1);
                return ca.WorldRadius + cb.WorldRadius - dist;
            }
            var box = (BoxCollider2D)b;
            Vector2 c = box.transform.position;
            var s = box.transform.lossyScale;
            float hx = box.size.x * Math.Abs(s.x) / 2, hy = box.size.y * Math.Abs(s.y) / 2;
            var closest = new Vector2(Math.Clamp(pa.x, c.x - hx, c.x + hx), Math.Clamp(pa.y, c.y - hy, c.y + hy));
            var out_ = pa - closest;
            float m = out_.magnitude;
            if (m > 1e-5f)
            {
                normal = -(out_ / m);
                return ca.WorldRadius - m;
            }
            // The centre is inside the box: out through the nearest side.
            float left = pa.x - (c.x - hx), right = c.x + hx - pa.x, down = pa.y - (c.y - hy), up = c.y + hy - pa.y;
            float least = Math.Min(Math.Min(left, right), Math.Min(down, up));
            normal = least == left ? new Vector2(1, 0) : least == right ? new Vector2(-1, 0) : least == down ? new Vector2(0, 1) : new Vector2(0, -1);
            return ca.WorldRadius + least;
        }

        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance)
        {
            var dir = direction / direction.magnitude;
            var hits = new List<(float, Collider2D)>();
            foreach (var col in Colliders())
            {
                float t = float.NaN;
                if (col is CircleCollider2D circle)
                {
                    var to = (Vector2)circle.transform.position - origin;
                    float along = Vector2.Dot(to, dir), r = circle.WorldRadius;
                    float off2 = Vector2.Dot(to, to) - along * along;
                    if (off2 <= r * r)
                    {
                        float half = (float)Math.Sqrt(r * r - off2);
                        t = along - half >= 0 ? along - half : along + half >= 0 ? 0 : float.NaN;
                    }
                }
                else if (col is BoxCollider2D box)
                {
                    t = RayBox(origin, dir, box);
                }
                if (t >= 0 && t <= distance)
                {
                    hits.Add((t, col));
                }
            }
            return hits.OrderBy(h => h.Item1).Select(h => new RaycastHit2D(h.Item2)).ToArray();
        }

        static float RayBox(Vector2 o, Vector2 d, BoxCollider2D box)
        {
            Vector2 c = box.transform.position;
            var s = box.transform.lossyScale;
            float hx = box.size.x * Math.Abs(s.x) / 2, hy = box.size.y * Math.Abs(s.y) / 2;
            float tmin = 0, tmax = float.PositiveInfinity;
            foreach (var (p, v, lo, hi) in new[] { (o.x, d.x, c.x - hx, c.x + hx), (o.y, d.y, c.y - hy, c.y + hy) })
            {
                if (Math.Abs(v) < 1e-6f)
                {
                    if (p < lo || p > hi)
                    {
                        return float.NaN;
                    }
                    continue;
                }
                float t1 = (lo - p) / v, t2 = (hi - p) / v;
                tmin = Math.Max(tmin, Math.Min(t1, t2));
                tmax = Math.Min(tmax, Math.Max(t1, t2));
            }
            return tmin <= tmax ? tmin : float.NaN;
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius)
        {
            // Each call makes a probe GameObject with a circle collider, kept out of the scene by
            // Prefab so it is never found or hit; Unity's query makes no object.
            var probe = new GameObject("overlap probe");
            Engine.Prefab(probe);
            probe.transform.position = point;
            var circle = new CircleCollider2D { radius = radius };
            probe.Attach(circle);
            return Colliders().Where(c => Separation(circle, c, out _) > 0).ToArray();
        }
    }
}
