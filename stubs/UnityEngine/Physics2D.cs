// Stand-in for the Unity engine's 2D physics (not the engine): box colliders, bodies that fall and
// stop at solid colliders, trigger messages and the two queries that the scripts make.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;

        // The mass is 1.
        public void AddForce(Vector2 force)
        {
            velocity += force * Time.fixedDeltaTime;
        }
    }

    // Every collider is a box of this size round its transform's position.
    public class Collider2D : Component
    {
        public Vector2 size = new Vector2(1, 1);
        public bool isTrigger;
        public Bounds bounds => new Bounds { center = transform.position, extents = size * 0.5f };
    }

    public class CapsuleCollider2D : Collider2D { }

    public struct Bounds
    {
        public Vector3 center, extents;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        internal static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask)
        {
            return Colliders(layerMask).Where(c =>
            {
                float dx = Math.Max(Math.Abs(point.x - c.bounds.center.x) - c.bounds.extents.x, 0);
                float dy = Math.Max(Math.Abs(point.y - c.bounds.center.y) - c.bounds.extents.y, 0);
                return dx * dx + dy * dy <= radius * radius;
            }).ToArray();
        }

        // The nearest collider along the ray; one that the ray starts in is hit at once.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            RaycastHit2D hit = new RaycastHit2D();
            foreach (Collider2D c in Colliders(layerMask))
            {
                float near = 0, far = distance;
                if (Slab(origin.x, direction.x, c.bounds.center.x, c.bounds.extents.x, ref near, ref far)
                    && Slab(origin.y, direction.y, c.bounds.center.y, c.bounds.extents.y, ref near, ref far))
                {
                    hit.collider = c;
                    distance = near;
                }
            }
            return hit;
        }

        static bool Slab(float origin, float direction, float center, float extent, ref float near, ref float far)
        {
            if (direction == 0)
                return Math.Abs(origin - center) <= extent;
            float t1 = (center - extent - origin) / direction, t2 = (center + extent - origin) / direction;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
            return near <= far;
        }

        static List<Collider2D> Colliders(int layerMask) => Engine.All<Collider2D>().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0).ToList();

        static bool Overlap(Collider2D a, Collider2D b)
        {
            Vector3 d = a.bounds.center - b.bounds.center, e = a.bounds.extents + b.bounds.extents;
            return Math.Abs(d.x) < e.x && Math.Abs(d.y) < e.y;
        }

        // Moves the body unless that overlaps a solid collider of another object; then it stops along
        // that axis.
        static void Move(Rigidbody2D body, Vector3 step, ref float speed)
        {
            Collider2D own = body.GetComponent<Collider2D>();
            body.transform.position += step;
            if (own != null && Colliders(~0).Any(c => !c.isTrigger && c.gameObject != body.gameObject && Overlap(own, c)))
            {
                body.transform.position -= step;
                speed = 0;
            }
        }

        // One step: each body falls and moves along x, then y; then each trigger overlap with a body
        // in it is told to both objects.
        internal static void Step()
        {
            float dt = Time.fixedDeltaTime;
            foreach (Rigidbody2D body in Engine.All<Rigidbody2D>())
            {
                body.velocity.y -= 9.81f * dt;
                Move(body, new Vector3(body.velocity.x * dt, 0, 0), ref body.velocity.x);
                Move(body, new Vector3(0, body.velocity.y * dt, 0), ref body.velocity.y);
            }

            List<Collider2D> all = Colliders(~0);
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && Overlap(a, b)
                        && (a.GetComponent<Rigidbody2D>() != null || b.GetComponent<Rigidbody2D>() != null))
                    {
                        string message = touching.Contains((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
                        now.Add((a, b));
                        a.gameObject.components.ToList().ForEach(c => Engine.Send(c, message, b));
                        b.gameObject.components.ToList().ForEach(c => Engine.Send(c, message, a));
                    }
                }
            }
            touching = now;
        }
    }
}
