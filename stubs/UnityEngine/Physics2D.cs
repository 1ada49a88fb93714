// Stand-in for UnityEngine's 2D physics: box, circle and polygon colliders in world space (from the transform),
// point/ray/box/circle queries, Rigidbody2D motion under gravity with linear drag and sleep, OnTrigger*2D messages, and a
// plain contact response between solid colliders (closing speed removed along the line between centres: bounciness 0,
// no friction, no push-out, equal masses). Not the real engine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        static Collider2D()
        {
            Physics2D.Hook();
        }

        public Vector2 offset { get; set; }
        public bool isTrigger { get; set; }

        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();

        public Bounds bounds => Shape2D.BoundsOf(WorldShape(), transform.position.z);

        internal abstract Shape2D WorldShape();

        internal Vector2 World(Vector2 local)
        {
            return transform.TransformPoint(new Vector3(local.x + offset.x, local.y + offset.y, 0f));
        }
    }

    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;

        internal override Shape2D WorldShape()
        {
            float hx = size.x / 2f;
            float hy = size.y / 2f;
            return Shape2D.Polygon(new[] { World(new Vector2(-hx, -hy)), World(new Vector2(hx, -hy)), World(new Vector2(hx, hy)), World(new Vector2(-hx, hy)) });
        }
    }

    public sealed class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;

        internal override Shape2D WorldShape()
        {
            Vector3 s = transform.lossyScale;
            return Shape2D.Circle(World(Vector2.zero), radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)));
        }
    }

    public sealed class PolygonCollider2D : Collider2D
    {
        private List<Vector2[]> paths = new List<Vector2[]> { new[] { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) } };

        public int pathCount
        {
            get => paths.Count;
            set
            {
                while (paths.Count < value)
                {
                    paths.Add(new Vector2[0]);
                }
                paths.RemoveRange(value, paths.Count - value);
            }
        }

        public Vector2[] points
        {
            get => pathCount > 0 ? (Vector2[])paths[0].Clone() : new Vector2[0];
            set => SetPath(0, value);
        }

        public void SetPath(int index, Vector2[] points)
        {
            if (index >= pathCount)
            {
                pathCount = index + 1;
            }
            paths[index] = (Vector2[])points.Clone();
        }

        internal override Shape2D WorldShape()
        {
            return new Shape2D { paths = paths.Select(p => p.Select(World).ToArray()).ToArray() };
        }
    }

    public sealed class Rigidbody2D : Component
    {
        static Rigidbody2D()
        {
            Physics2D.Hook();
        }

        private Vector2 force;
        private float still;

        public Vector2 velocity { get; set; }
        public float gravityScale { get; set; } = 1f;
        public float drag { get; set; }

        // Mass 1: the force is applied over the next physics step.
        public void AddForce(Vector2 force) => this.force += force;

        internal void Integrate(float dt)
        {
            velocity += (Physics2D.gravity * gravityScale + force) * dt;
            velocity *= 1f / (1f + dt * drag);
            force = Vector2.zero;
            // A body slower than the sleep tolerance (0.01) for half a second falls asleep: its velocity is zero.
            still = velocity.sqrMagnitude < 0.0001f ? still + dt : 0f;
            if (still >= 0.5f)
            {
                velocity = Vector2.zero;
            }
            transform.position += (Vector3)(velocity * dt);
        }
    }

    /// <summary>
    /// Only collider, point, distance and transform are given here; Unity's RaycastHit2D also
    /// carries normal, fraction, rigidbody and centroid.
    /// </summary>
    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; set; }
        public float distance { get; set; }
        public Transform transform => collider != null ? collider.transform : null;

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        /// <summary>
        /// Gravity is fixed here and cannot be set; in Unity, Physics2D.gravity is a public
        /// property that scripts can read and change at run time.
        /// </summary>
        internal static readonly Vector2 gravity = new Vector2(0f, -9.81f);
        private static Dictionary<(int, int), (Collider2D a, Collider2D b)> touching = new Dictionary<(int, int), (Collider2D, Collider2D)>();

        static Physics2D()
        {
            Engine.PhysicsStep += Step;
            Engine.Resetting += () => touching.Clear();
        }

        internal static void Hook()
        {
        }

        // A zero direction asks which collider holds the origin; otherwise the nearest collider along the ray.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            Vector2 dir = direction.normalized;
            RaycastHit2D best = default;
            foreach (Collider2D c in Live(layerMask))
            {
                Shape2D shape = c.WorldShape();
                float t = dir == Vector2.zero ? (Shape2D.Contains(shape, origin) ? 0f : -1f) : Shape2D.RayEntry(shape, origin, dir, distance);
                if (t >= 0f && (best.collider == null || t < best.distance))
                {
                    best = new RaycastHit2D { collider = c, point = origin + dir * t, distance = t };
                }
            }
            return best;
        }

        public static Collider2D OverlapBox(Vector2 point, Vector2 size, float angle, int layerMask = DefaultRaycastLayers)
        {
            return OverlapBoxAll(point, size, angle, layerMask).FirstOrDefault();
        }

        public static Collider2D[] OverlapBoxAll(Vector2 point, Vector2 size, float angle, int layerMask = DefaultRaycastLayers)
        {
            Quaternion rot = Quaternion.Euler(0f, 0f, angle);
            Vector2 Corner(float sx, float sy) => point + (Vector2)(rot * new Vector3(sx * size.x / 2f, sy * size.y / 2f, 0f));
            return Overlapping(Shape2D.Polygon(new[] { Corner(-1, -1), Corner(1, -1), Corner(1, 1), Corner(-1, 1) }), layerMask);
        }

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask = DefaultRaycastLayers)
        {
            return OverlapCircleAll(point, radius, layerMask).FirstOrDefault();
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = DefaultRaycastLayers)
        {
            return Overlapping(Shape2D.Circle(point, radius), layerMask);
        }

        private static Collider2D[] Overlapping(Shape2D shape, int layerMask)
        {
            return Live(layerMask).Where(c => Shape2D.Overlaps(shape, c.WorldShape())).ToArray();
        }

        // Enabled colliders on active objects in the mask, nearest the camera (smallest z) first, then the newest.
        private static IEnumerable<Collider2D> Live(int layerMask)
        {
            return Object.FindObjectsOfType<Collider2D>()
                .Where(c => (layerMask & (1 << c.gameObject.layer)) != 0)
                .OrderBy(c => c.transform.position.z)
                .ThenByDescending(c => c.GetInstanceID());
        }

        private static void Step()
        {
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
            {
                body.Integrate(Time.deltaTime);
            }

            // Trigger pairs: at least one trigger and at least one Rigidbody2D, as Unity requires.
            Collider2D[] all = Live(~0).ToArray();
            Shape2D[] shapes = all.Select(c => c.WorldShape()).ToArray();
            Rigidbody2D[] bodies = all.Select(c => c.attachedRigidbody).ToArray();
            var now = new Dictionary<(int, int), (Collider2D a, Collider2D b)>();
            for (int i = 0; i < all.Length; i++)
            {
                for (int j = i + 1; j < all.Length; j++)
                {
                    Collider2D a = all[i];
                    Collider2D b = all[j];
                    if (!a.isTrigger && !b.isTrigger && (bodies[i] != null || bodies[j] != null) && bodies[i] != bodies[j]
                        && Shape2D.Overlaps(shapes[i], shapes[j]))
                    {
                        // Solid contacts here only change velocities and send no message; Unity
                        // also sends OnCollisionEnter2D, OnCollisionStay2D and OnCollisionExit2D
                        // to the objects involved.
                        Contact(shapes[i], shapes[j], bodies[i], bodies[j]);
                    }
                    if ((a.isTrigger || b.isTrigger) && (bodies[i] != null || bodies[j] != null) && bodies[i] != bodies[j]
                        && a.gameObject != b.gameObject && Shape2D.Overlaps(shapes[i], shapes[j]))
                    {
                        int ia = a.GetInstanceID();
                        int ib = b.GetInstanceID();
                        now[(Math.Min(ia, ib), Math.Max(ia, ib))] = (a, b);
                    }
                }
            }
            var previous = touching;
            touching = now;
            foreach (var pair in now)
            {
                Send(previous.ContainsKey(pair.Key) ? "OnTriggerStay2D" : "OnTriggerEnter2D", pair.Value.a, pair.Value.b);
            }
            foreach (var pair in previous)
            {
                if (!now.ContainsKey(pair.Key))
                {
                    Send("OnTriggerExit2D", pair.Value.a, pair.Value.b);
                }
            }
        }

        // Takes out the speed at which two solid colliders close along the line between their centres: two bodies
        // share it, a collider without a body stops the other one.
        private static void Contact(Shape2D sa, Shape2D sb, Rigidbody2D a, Rigidbody2D b)
        {
            Vector2 n = ((Vector2)(Shape2D.BoundsOf(sb, 0f).center - Shape2D.BoundsOf(sa, 0f).center)).normalized;
            Vector2 va = a != null ? a.velocity : Vector2.zero;
            Vector2 vb = b != null ? b.velocity : Vector2.zero;
            float closing = Vector2.Dot(vb - va, n);
            if (n == Vector2.zero || closing >= 0f)
            {
                return;
            }
            Vector2 dv = n * closing;
            if (a != null && b != null)
            {
                a.velocity += dv / 2f;
                b.velocity -= dv / 2f;
            }
            else if (a != null)
            {
                a.velocity += dv;
            }
            else
            {
                b.velocity -= dv;
            }
        }

        private static void Send(string message, Collider2D a, Collider2D b)
        {
            if (a != null)
            {
                a.gameObject.SendMessage(message, b);
            }
            if (b != null)
            {
                b.gameObject.SendMessage(message, a);
            }
        }
    }

    // A world-space shape: a circle, or one or more closed polygon paths (even-odd fill).
    internal struct Shape2D
    {
        private const float Eps = 1e-5f;
        public Vector2[][] paths;
        public Vector2 center;
        public float radius;

        public static Shape2D Polygon(Vector2[] points) => new Shape2D { paths = new[] { points } };

        public static Shape2D Circle(Vector2 center, float radius) => new Shape2D { center = center, radius = radius };

        private IEnumerable<(Vector2 p, Vector2 q)> Edges()
        {
            foreach (Vector2[] path in paths)
            {
                for (int i = 0; i < path.Length; i++)
                {
                    yield return (path[i], path[(i + 1) % path.Length]);
                }
            }
        }

        private static float Cross(Vector2 a, Vector2 b) => a.x * b.y - a.y * b.x;

        private static Vector2 ClosestOnSegment(Vector2 p, Vector2 a, Vector2 b)
        {
            Vector2 ab = b - a;
            float t = ab.sqrMagnitude > 0f ? Mathf.Clamp01(Vector2.Dot(p - a, ab) / ab.sqrMagnitude) : 0f;
            return a + ab * t;
        }

        public static bool Contains(Shape2D s, Vector2 p)
        {
            if (s.paths == null)
            {
                return (p - s.center).sqrMagnitude <= s.radius * s.radius + Eps;
            }
            bool inside = false;
            foreach (var (a, b) in s.Edges())
            {
                if ((ClosestOnSegment(p, a, b) - p).sqrMagnitude < Eps * Eps)
                {
                    return true;
                }
                if ((a.y > p.y) != (b.y > p.y) && p.x < a.x + (p.y - a.y) / (b.y - a.y) * (b.x - a.x))
                {
                    inside = !inside;
                }
            }
            return inside;
        }

        public static Vector2 Closest(Shape2D s, Vector2 p)
        {
            if (Contains(s, p))
            {
                return p;
            }
            if (s.paths == null)
            {
                return s.center + (p - s.center).normalized * s.radius;
            }
            Vector2 best = p;
            float bestSq = float.PositiveInfinity;
            foreach (var (a, b) in s.Edges())
            {
                Vector2 c = ClosestOnSegment(p, a, b);
                if ((c - p).sqrMagnitude < bestSq)
                {
                    bestSq = (c - p).sqrMagnitude;
                    best = c;
                }
            }
            return best;
        }

        // The smallest t in [0, max] where origin + t * dir is in the shape, or -1.
        public static float RayEntry(Shape2D s, Vector2 origin, Vector2 dir, float max)
        {
            if (Contains(s, origin))
            {
                return 0f;
            }
            float best = -1f;
            if (s.paths == null)
            {
                Vector2 oc = origin - s.center;
                float a = Vector2.Dot(dir, dir);
                float b = 2f * Vector2.Dot(dir, oc);
                float disc = b * b - 4f * a * (oc.sqrMagnitude - s.radius * s.radius);
                float t = disc >= 0f && a > 0f ? (-b - (float)Math.Sqrt(disc)) / (2f * a) : -1f;
                return t >= 0f && t <= max ? t : -1f;
            }
            foreach (var (p, q) in s.Edges())
            {
                Vector2 e = q - p;
                float denom = Cross(dir, e);
                if (Math.Abs(denom) < 1e-9f)
                {
                    continue;
                }
                float t = Cross(p - origin, e) / denom;
                float u = Cross(p - origin, dir) / denom;
                if (t >= 0f && t <= max && u >= -Eps && u <= 1f + Eps && (best < 0f || t < best))
                {
                    best = t;
                }
            }
            return best;
        }

        public static bool Overlaps(Shape2D a, Shape2D b)
        {
            if (a.paths == null)
            {
                return (Closest(b, a.center) - a.center).sqrMagnitude <= a.radius * a.radius + Eps;
            }
            if (b.paths == null)
            {
                return Overlaps(b, a);
            }
            Shape2D other = b;
            if (a.paths.Any(path => path.Any(p => Contains(other, p))) || b.paths.Any(path => path.Any(p => Contains(a, p))))
            {
                return true;
            }
            foreach (var (p, q) in a.Edges())
            {
                if (RayEntry(new Shape2D { paths = b.paths }, p, q - p, 1f) >= 0f)
                {
                    return true;
                }
            }
            return false;
        }

        public static Bounds BoundsOf(Shape2D s, float z)
        {
            if (s.paths == null)
            {
                return new Bounds(new Vector3(s.center.x, s.center.y, z), new Vector3(s.radius * 2f, s.radius * 2f, 0f));
            }
            Vector2[] all = s.paths.SelectMany(p => p).ToArray();
            if (all.Length == 0)
            {
                return new Bounds(new Vector3(0f, 0f, z), Vector3.zero);
            }
            Vector2 lo = new Vector2(all.Min(p => p.x), all.Min(p => p.y));
            Vector2 hi = new Vector2(all.Max(p => p.x), all.Max(p => p.y));
            return new Bounds(new Vector3((lo.x + hi.x) / 2f, (lo.y + hi.y) / 2f, z), new Vector3(hi.x - lo.x, hi.y - lo.y, 0f));
        }
    }
}
