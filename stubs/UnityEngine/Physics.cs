// Stand-in for the Unity engine's physics (Rigidbody2D, colliders, Physics2D, Physics): no solver,
// boxes only. Bodies fall, land on static ground and report the contacts the scripts listen for.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    [Flags]
    public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezeRotation = 4, FreezeAll = 7 }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity, mass = 1f, gravityScale = 1f;
        public RigidbodyConstraints2D constraints;

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            velocity += force / mass * (mode == ForceMode2D.Force ? Time.fixedDeltaTime : 1f);
        }

        public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force)
        {
            // Torque is divided by mass here where Unity divides by the body's rotational inertia,
            // and Step never turns the transform, so angularVelocity has no visible effect.
            angularVelocity += torque / mass * (mode == ForceMode2D.Force ? Time.fixedDeltaTime : 1f);
        }
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t; t = t.parent) { Rigidbody2D rb = t.GetComponent<Rigidbody2D>(); if (rb) return rb; }
                return null;
            }
        }
        internal abstract void Bounds(out Vector2 min, out Vector2 max);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one, offset;

        internal override void Bounds(out Vector2 min, out Vector2 max)
        {
            Vector3 s = transform.lossyScale;
            // The transform's rotation is ignored here, so a rotated box keeps its unrotated
            // bounds, unlike Unity.
            Vector2 c = transform.position + Vector3.Scale(offset, s), half = new Vector2(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y)) / 2f;
            min = c - half;
            max = c + half;
        }
    }

    public class Collision2D
    {
        public GameObject gameObject;
        public Transform transform;
        public Rigidbody2D rigidbody;
        public Collider2D collider;
        internal Collision2D(Collider2D other) { collider = other; gameObject = other.gameObject; transform = other.transform; rigidbody = other.attachedRigidbody; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
    }

    public static class Physics2D
    {
        const float gravity = -9.81f, contact = 0.01f;
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        static List<Collider2D> Colliders() { return Engine.Live().SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled).ToList(); }

        static bool Overlap(Collider2D a, Collider2D b, float margin)
        {
            a.Bounds(out Vector2 amin, out Vector2 amax);
            b.Bounds(out Vector2 bmin, out Vector2 bmax);
            return amin.x < bmax.x + margin && bmin.x < amax.x + margin && amin.y < bmax.y + margin && bmin.y < amax.y + margin;
        }

        /// <summary>One fixed step: gravity and velocity move the bodies, a falling body lands on static ground, then contacts are reported.</summary>
        internal static void Step()
        {
            float dt = Time.fixedDeltaTime;
            List<Collider2D> cols = Colliders();
            foreach (Rigidbody2D rb in Engine.Live().SelectMany(g => g.components.OfType<Rigidbody2D>()).ToArray())
            {
                if ((rb.constraints & RigidbodyConstraints2D.FreezePositionX) != 0) rb.velocity.x = 0f;
                if ((rb.constraints & RigidbodyConstraints2D.FreezePositionY) != 0) rb.velocity.y = 0f;
                else rb.velocity.y += gravity * rb.gravityScale * dt;
                if ((rb.constraints & RigidbodyConstraints2D.FreezeRotation) != 0) rb.angularVelocity = 0f;
                rb.transform.position += (Vector3)(rb.velocity * dt);
                if (rb.velocity.y >= 0f) continue;
                // Only a falling body that overlaps a static collider is moved out of it; bodies
                // never push one another, unlike Unity's solver.
                foreach (Collider2D own in cols.Where(c => !c.isTrigger && c.gameObject == rb.gameObject))
                    foreach (Collider2D ground in cols.Where(c => !c.isTrigger && c.attachedRigidbody == null && Overlap(own, c, 0f)))
                    {
                        own.Bounds(out Vector2 omin, out _);
                        ground.Bounds(out _, out Vector2 gmax);
                        rb.transform.position += new Vector3(0f, gmax.y - omin.y);
                        rb.velocity.y = 0f;
                    }
            }
            Rigidbody2D[] bodies = cols.Select(c => c.attachedRigidbody).ToArray();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                    if ((bodies[i] || bodies[j]) && bodies[i] != bodies[j] && Overlap(cols[i], cols[j], contact)) now.Add((cols[i], cols[j]));
            var old = contacts;
            contacts = now;
            foreach (var p in now) Report(p.Item1, p.Item2, old.Contains(p) ? "Stay" : "Enter");
            foreach (var p in old.Where(p => !now.Contains(p))) Report(p.Item1, p.Item2, "Exit");
        }

        static void Report(Collider2D a, Collider2D b, string phase)
        {
            if (a.isTrigger || b.isTrigger)
            {
                // Unity also sends OnTriggerStay2D each step while a trigger overlaps; this stub
                // sends only Enter and Exit.
                if (phase == "Stay") return;
                Engine.Dispatch(a.gameObject, "OnTrigger" + phase + "2D", b);
                Engine.Dispatch(b.gameObject, "OnTrigger" + phase + "2D", a);
            }
            else
            {
                Engine.Dispatch(a.gameObject, "OnCollision" + phase + "2D", new Collision2D(b));
                Engine.Dispatch(b.gameObject, "OnCollision" + phase + "2D", new Collision2D(a));
            }
        }

        /// <summary>
        /// The default of -1 takes every layer, including the Ignore Raycast layer that Unity's
        /// default mask leaves out.
        /// </summary>
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = -1)
        {
            return Colliders().Where(c =>
            {
                c.Bounds(out Vector2 min, out Vector2 max);
                Vector2 d = point - new Vector2(Math.Clamp(point.x, min.x, max.x), Math.Clamp(point.y, min.y, max.y));
                return (layerMask & (1 << c.gameObject.layer)) != 0 && d.magnitude <= radius;
            }).ToArray();
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            var hit = new RaycastHit2D();
            float best = float.MaxValue;
            Vector3 dir = ((Vector3)direction).normalized;
            // Every enabled collider on every layer is tested here, while Unity's default mask
            // skips the Ignore Raycast layer.
            foreach (Collider2D c in Colliders())
            {
                c.Bounds(out Vector2 min, out Vector2 max);
                if (Physics.Hit(origin, dir, distance, min, max, out float t) && t < best) { best = t; hit = new RaycastHit2D { collider = c, point = (Vector3)origin + dir * t }; }
            }
            return hit;
        }
    }

    public class Collider : Component { }

    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            float best = float.MaxValue;
            foreach (BoxCollider c in Engine.Live().SelectMany(g => g.components.OfType<BoxCollider>()))
            {
                Vector3 s = c.transform.lossyScale, mid = c.transform.position + Vector3.Scale(c.center, s);
                Vector3 half = Vector3.Scale(c.size, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z))) / 2f;
                // A ray that starts inside a box hits it at distance 0 here, while Unity's 3D
                // raycast does not detect a collider that its ray starts in.
                if (Hit(ray.origin, ray.direction, maxDistance, mid - half, mid + half, out float t) && t < best)
                {
                    best = t;
                    hitInfo = new RaycastHit { collider = c, point = ray.origin + ray.direction * t };
                }
            }
            return hitInfo.collider != null;
        }

        /// <summary>Where a ray meets a box (slab test); a zero direction only tests the origin.</summary>
        internal static bool Hit(Vector3 o, Vector3 d, float distance, Vector3 min, Vector3 max, out float t)
        {
            float t0 = 0f, t1 = distance;
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, mins = { min.x, min.y, min.z }, maxs = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(ds[i]) < 1e-9f)
                {
                    if (os[i] < mins[i] || os[i] > maxs[i]) { t = 0f; return false; }
                    continue;
                }
                float a = (mins[i] - os[i]) / ds[i], b = (maxs[i] - os[i]) / ds[i];
                t0 = Math.Max(t0, Math.Min(a, b));
                t1 = Math.Min(t1, Math.Max(a, b));
            }
            t = t0;
            return t0 <= t1;
        }
    }
}
