// Stand-in for Unity's 2D physics (UnityEngine): own code. Colliders are axis-aligned boxes; rays, lines and points
// test them; bodies move by their velocity each frame and stop at the boxes they run into.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode2D
    {
        Impulse
    }

    public class Collider2D : Behaviour
    {
        public virtual Bounds bounds
        {
            get { return new Bounds(transform.position, Vector3.zero); }
        }

        public bool OverlapPoint(Vector2 point)
        {
            Bounds b = bounds;
            return point.x >= b.min.x && point.x <= b.max.x && point.y >= b.min.y && point.y <= b.max.y;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 offset;
        private Vector2 m_Size;
        private bool m_SizeSet;

        // Until set, the size fits the object's sprite (as Unity does when the collider is added), else 1 x 1.
        public Vector2 size
        {
            get
            {
                if (m_SizeSet)
                {
                    return m_Size;
                }
                SpriteRenderer sr = GetComponent<SpriteRenderer>();
                if (sr != null && sr.sprite != null)
                {
                    return sr.sprite.bounds.size;
                }
                return new Vector2(1, 1);
            }
            set
            {
                m_Size = value;
                m_SizeSet = true;
            }
        }

        public override Bounds bounds
        {
            get
            {
                // The transform's rotation is not used here, so a rotated collider keeps an
                // unrotated box. Unity's bounds grow to enclose the rotated box.
                Vector3 scale = transform.lossyScale;
                Vector3 pos = transform.position;
                Vector2 s = size;
                Vector3 centre = new Vector3(pos.x + offset.x * scale.x, pos.y + offset.y * scale.y, pos.z);
                return new Bounds(centre, new Vector3(Math.Abs(s.x * scale.x), Math.Abs(s.y * scale.y), 0));
            }
        }
    }

    // A body of mass 1: an impulse adds to its velocity.
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;

        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            velocity += force;
        }
    }

    public class Collision2D
    {
        public Collider2D collider;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public float distance;

        public Transform transform
        {
            get { return collider != null ? collider.transform : null; }
        }

        public static implicit operator bool(RaycastHit2D hit)
        {
            return hit.collider != null;
        }
    }

    public static class Physics2D
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        public const int AllLayers = ~0;
        private const float Skin = 0.001f;
        private static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        private static List<Collider2D> Live(int layerMask)
        {
            List<Collider2D> list = new List<Collider2D>();
            foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>())
            {
                if (c != null && c.enabled && c.gameObject.activeInHierarchy && (layerMask & (1 << c.gameObject.layer)) != 0)
                {
                    list.Add(c);
                }
            }
            return list;
        }

        public static Collider2D OverlapPoint(Vector2 point, int layerMask = DefaultRaycastLayers)
        {
            Collider2D best = null;
            foreach (Collider2D c in Live(layerMask))
            {
                if (c.OverlapPoint(point) && (best == null || c.transform.position.z < best.transform.position.z))
                {
                    best = c;
                }
            }
            return best;
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            if (direction.x == 0 && direction.y == 0)
            {
                return new RaycastHit2D { collider = OverlapPoint(origin, layerMask), point = origin };
            }
            return Cast(origin, direction.normalized, distance, layerMask);
        }

        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask = DefaultRaycastLayers)
        {
            Vector2 d = end - start;
            float length = d.magnitude;
            if (length == 0)
            {
                return Raycast(start, Vector2.zero, 0, layerMask);
            }
            return Cast(start, d / length, length, layerMask);
        }

        private static RaycastHit2D Cast(Vector2 origin, Vector2 dir, float length, int layerMask)
        {
            RaycastHit2D best = new RaycastHit2D();
            foreach (Collider2D c in Live(layerMask))
            {
                float t;
                Bounds b = c.bounds;
                if (!Enter(b.min, b.max, origin, dir, 0, out t, out _) || t > length)
                {
                    continue;
                }
                if (best.collider == null || t < best.distance || (t == best.distance && c.transform.position.z < best.collider.transform.position.z))
                {
                    best = new RaycastHit2D { collider = c, point = origin + dir * t, distance = t };
                }
            }
            return best;
        }

        // Slab test of p + d * t (t >= 0) against the box; edge > 0 ignores paths that only graze the box's sides.
        private static bool Enter(Vector2 min, Vector2 max, Vector2 p, Vector2 d, float edge, out float t, out Vector2 normal)
        {
            float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
            t = 0;
            normal = Vector2.zero;
            for (int axis = 0; axis < 2; axis++)
            {
                float o = axis == 0 ? p.x : p.y, dd = axis == 0 ? d.x : d.y;
                float lo = axis == 0 ? min.x : min.y, hi = axis == 0 ? max.x : max.y;
                if (dd == 0)
                {
                    if (o < lo + edge || o > hi - edge)
                    {
                        return false;
                    }
                    continue;
                }
                float t1 = (lo - o) / dd, t2 = (hi - o) / dd;
                float near = Math.Min(t1, t2), far = Math.Max(t1, t2);
                if (near > enter)
                {
                    enter = near;
                    normal = axis == 0 ? new Vector2(-Math.Sign(dd), 0) : new Vector2(0, -Math.Sign(dd));
                }
                exit = Math.Min(exit, far);
            }
            if (enter > exit || exit <= 0)
            {
                return false;
            }
            t = Math.Max(enter, 0);
            return true;
        }

        private static bool Touching(Bounds a, Bounds b, float margin)
        {
            return a.min.x <= b.max.x + margin && a.max.x >= b.min.x - margin && a.min.y <= b.max.y + margin && a.max.y >= b.min.y - margin;
        }

        public static bool Simulate(float step)
        {
            if (step <= 0)
            {
                return false;
            }
            List<Collider2D> colliders = Live(AllLayers);
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
            {
                if (body == null || !body.gameObject.activeInHierarchy)
                {
                    continue;
                }
                Collider2D own = colliders.Find(c => c.gameObject == body.gameObject);
                // Each body moves only by its own velocity here, with no gravity, drag or mass
                // applied. In Unity, a dynamic Rigidbody2D falls under Physics2D.gravity by
                // default.
                Vector2 delta = body.velocity * step;
                Vector3 pos = body.transform.position;
                if (own == null)
                {
                    body.transform.position = pos + (Vector3)delta;
                    continue;
                }
                Bounds box = own.bounds;
                Vector2 half = new Vector2(box.size.x / 2, box.size.y / 2), centre = box.center;
                float hitT = 1;
                Vector2 hitNormal = Vector2.zero;
                if (delta.x != 0 || delta.y != 0)
                {
                    foreach (Collider2D c in colliders)
                    {
                        if (c.gameObject == body.gameObject)
                        {
                            continue;
                        }
                        Bounds b = c.bounds;
                        Vector2 min = (Vector2)b.min - half, max = (Vector2)b.max + half;
                        bool inside = centre.x > min.x + Skin && centre.x < max.x - Skin && centre.y > min.y + Skin && centre.y < max.y - Skin;
                        float t;
                        Vector2 normal;
                        if (!inside && Enter(min, max, centre, delta, Skin, out t, out normal) && t < hitT)
                        {
                            hitT = t;
                            hitNormal = normal;
                        }
                    }
                }
                body.transform.position = pos + (Vector3)(delta * hitT);
                if (hitNormal.x != 0)
                {
                    body.velocity = new Vector2(0, body.velocity.y);
                }
                else if (hitNormal.y != 0)
                {
                    body.velocity = new Vector2(body.velocity.x, 0);
                }
                box = own.bounds;
                foreach (Collider2D c in colliders)
                {
                    if (c.gameObject == body.gameObject || !Touching(box, c.bounds, Skin))
                    {
                        continue;
                    }
                    var key = own.GetInstanceID() < c.GetInstanceID() ? (own, c) : (c, own);
                    if (now.Add(key) && !contacts.Contains(key))
                    {
                        // Only OnCollisionEnter2D is sent here, once when a pair first touches.
                        // Unity also sends OnCollisionStay2D while the pair stays in contact and
                        // OnCollisionExit2D when it separates.
                        Host.SendMessage(body.gameObject, "OnCollisionEnter2D", new Collision2D { collider = c });
                        Host.SendMessage(c.gameObject, "OnCollisionEnter2D", new Collision2D { collider = own });
                    }
                }
            }
            contacts = now;
            return true;
        }
    }
}
