// Stand-in for Unity's 2D physics: bodies and joints keep their values (no simulation), colliders
// have axis-aligned bounds, and Physics2D answers OverlapCircle and Raycast as plain geometry
// against enabled colliders on active objects in the layer mask.
using System;

namespace UnityEngine
{
    public enum RigidbodyType2D
    {
        Dynamic,
        Kinematic,
        Static
    }

    public enum ForceMode2D
    {
        Force,
        Impulse
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public RigidbodyType2D bodyType { get; set; }
        public float gravityScale { get; set; } = 1;

        public Vector2 position
        {
            get { return transform.position; }
            set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
        }

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (bodyType != RigidbodyType2D.Dynamic)
            {
                return;
            }
            // Velocity changes at once and mass plays no part; Unity applies the force at the next
            // physics step and divides it by the body's mass.
            velocity += mode == ForceMode2D.Impulse ? force : force * Time.deltaTime;
        }
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }

        internal abstract void Bounds(out Vector2 min, out Vector2 max);

        /// <summary>
        /// Polygon and edge colliders are tested as their axis-aligned box around the points, and
        /// scale and rotation are ignored, so a ray through an empty corner of a triangle still
        /// hits; Unity tests the real shape.
        /// </summary>
        internal void PointBounds(Vector2[] points, out Vector2 min, out Vector2 max)
        {
            Vector2 origin = (Vector2)transform.position + offset;
            min = new Vector2(float.MaxValue, float.MaxValue);
            max = new Vector2(float.MinValue, float.MinValue);
            foreach (Vector2 p in points)
            {
                min = new Vector2(Math.Min(min.x, origin.x + p.x), Math.Min(min.y, origin.y + p.y));
                max = new Vector2(Math.Max(max.x, origin.x + p.x), Math.Max(max.y, origin.y + p.y));
            }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;

        internal override void Bounds(out Vector2 min, out Vector2 max)
        {
            Vector2 center = (Vector2)transform.position + offset;
            min = center - size / 2;
            max = center + size / 2;
        }
    }

    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points { get; set; } =
        {
            new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f)
        };

        internal override void Bounds(out Vector2 min, out Vector2 max)
        {
            PointBounds(points, out min, out max);
        }
    }

    public class EdgeCollider2D : Collider2D
    {
        public Vector2[] points { get; set; } = { new Vector2(-0.5f, 0), new Vector2(0.5f, 0) };

        internal override void Bounds(out Vector2 min, out Vector2 max)
        {
            PointBounds(points, out min, out max);
        }
    }

    public class Joint2D : Behaviour
    {
        public Rigidbody2D connectedBody { get; set; }
    }

    public class SpringJoint2D : Joint2D
    {
        public float frequency { get; set; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public float distance { get; internal set; }

        public Transform transform
        {
            get { return collider ? collider.transform : null; }
        }

        public static implicit operator bool(RaycastHit2D hit)
        {
            return hit.collider;
        }
    }

    public static class Physics2D
    {
        /// <summary>
        /// The default mask of -1 includes the Ignore Raycast layer, which Unity's default,
        /// Physics2D.DefaultRaycastLayers, leaves out; Raycast's default here does the same.
        /// </summary>
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask = -1)
        {
            foreach (Collider2D c in Colliders(layerMask))
            {
                c.Bounds(out Vector2 min, out Vector2 max);
                Vector2 nearest = new Vector2(Math.Clamp(point.x, min.x, max.x), Math.Clamp(point.y, min.y, max.y));
                if (Vector2.Distance(nearest, point) <= radius)
                {
                    return c;
                }
            }
            return null;
        }

        /// <summary>
        /// Nearest hit along the ray within distance; a ray that starts inside a collider hits it at
        /// its origin, as Unity does by default.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = -1)
        {
            RaycastHit2D best = new RaycastHit2D();
            float bestT = float.PositiveInfinity;
            direction = direction.normalized;
            foreach (Collider2D c in Colliders(layerMask))
            {
                c.Bounds(out Vector2 min, out Vector2 max);
                float tMin = 0f;
                float tMax = distance;
                if (Slab(origin.x, direction.x, min.x, max.x, ref tMin, ref tMax) &&
                    Slab(origin.y, direction.y, min.y, max.y, ref tMin, ref tMax) && tMin < bestT)
                {
                    bestT = tMin;
                    best = new RaycastHit2D { collider = c, point = origin + direction * tMin, distance = tMin };
                }
            }
            return best;
        }

        static bool Slab(float origin, float direction, float min, float max, ref float tMin, ref float tMax)
        {
            if (Math.Abs(direction) < 1e-8f)
            {
                return origin >= min && origin <= max;
            }
            float t1 = (min - origin) / direction;
            float t2 = (max - origin) / direction;
            tMin = Math.Max(tMin, Math.Min(t1, t2));
            tMax = Math.Min(tMax, Math.Max(t1, t2));
            return tMin <= tMax;
        }

        static System.Collections.Generic.IEnumerable<Collider2D> Colliders(int layerMask)
        {
            foreach (GameObject go in Engine.objects.ToArray())
            {
                if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0)
                {
                    continue;
                }
                foreach (Collider2D c in go.GetComponents<Collider2D>())
                {
                    if (c.enabled)
                    {
                        yield return c;
                    }
                }
            }
        }
    }
}
