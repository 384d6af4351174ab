// Stand-in for the Unity engine's 2D physics queries and colliders (the engine is a host these
// machines lack): plain 2D maths on the colliders' bounds so that a point or ray finds them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public bool usedByEffector;

        public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }

        /// <summary>
        /// A collider type without its own override here has bounds of no size at its offset, so
        /// point and ray queries never find it, while Unity gives each shape its real extent.
        /// </summary>
        public virtual Bounds bounds
        {
            get { return new Bounds(transform.TransformPoint(offset), Vector3.zero); }
        }

        // A shape of no area (what a blank placeholder asked for a collider gets) holds no point.
        public virtual bool OverlapPoint(Vector2 point)
        {
            var b = bounds;
            return b.size.x > 0 && b.size.y > 0 && point.x >= b.min.x && point.x <= b.max.x && point.y >= b.min.y && point.y <= b.max.y;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        public float edgeRadius;

        /// <summary>
        /// The box is taken axis-aligned in world space, so the object's rotation and edgeRadius
        /// change nothing here, unlike Unity, where the box turns with its transform and edgeRadius
        /// rounds it.
        /// </summary>
        public override Bounds bounds
        {
            get
            {
                var s = transform.lossyScale;
                return new Bounds(transform.TransformPoint(offset), new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), 0));
            }
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        float WorldRadius
        {
            get
            {
                var s = transform.lossyScale;
                return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
            }
        }

        public override Bounds bounds
        {
            get
            {
                var r = WorldRadius;
                return new Bounds(transform.TransformPoint(offset), new Vector3(r * 2, r * 2, 0));
            }
        }

        public override bool OverlapPoint(Vector2 point)
        {
            Vector2 c = transform.TransformPoint(offset);
            return (point - c).sqrMagnitude <= WorldRadius * WorldRadius;
        }
    }

    public class PolygonCollider2D : Collider2D
    {
        [SerializeField] List<Vector2[]> m_Paths = new List<Vector2[]> { new Vector2[0] };

        public int pathCount
        {
            get { return m_Paths.Count; }
            set
            {
                while (m_Paths.Count < value) m_Paths.Add(new Vector2[0]);
                while (m_Paths.Count > value) m_Paths.RemoveAt(m_Paths.Count - 1);
            }
        }

        public Vector2[] points
        {
            get { return m_Paths.Count > 0 ? (Vector2[])m_Paths[0].Clone() : new Vector2[0]; }
            set
            {
                if (m_Paths.Count == 0) m_Paths.Add(null);
                m_Paths[0] = (Vector2[])value.Clone();
            }
        }

        public Vector2[] GetPath(int index) { return (Vector2[])m_Paths[index].Clone(); }

        public void SetPath(int index, Vector2[] points)
        {
            if (index >= m_Paths.Count) pathCount = index + 1;
            m_Paths[index] = (Vector2[])points.Clone();
        }

        public int GetTotalPointCount()
        {
            var n = 0;
            foreach (var p in m_Paths) n += p.Length;
            return n;
        }

        Vector2 World(Vector2 local) { return transform.TransformPoint(local + offset); }

        public override Bounds bounds
        {
            get
            {
                var any = false;
                var b = new Bounds(transform.TransformPoint(offset), Vector3.zero);
                foreach (var path in m_Paths)
                {
                    foreach (var p in path)
                    {
                        Vector3 w = World(p);
                        if (!any) b = new Bounds(w, Vector3.zero);
                        else b.Encapsulate(w);
                        any = true;
                    }
                }
                return b;
            }
        }

        // Even-odd rule over all paths.
        public override bool OverlapPoint(Vector2 point)
        {
            var inside = false;
            foreach (var path in m_Paths)
            {
                for (int i = 0, j = path.Length - 1; i < path.Length; j = i++)
                {
                    var a = World(path[i]);
                    var b = World(path[j]);
                    if ((a.y > point.y) != (b.y > point.y) && point.x < (b.x - a.x) * (point.y - a.y) / (b.y - a.y) + a.x) inside = !inside;
                }
            }
            return inside;
        }
    }

    public class Rigidbody2D : Component
    {
        /// <summary>
        /// velocity, gravityScale and the other fields are only stored: nothing in this stub moves
        /// the body each step as Unity's physics does.
        /// </summary>
        public Vector2 velocity;
        public float angularVelocity;
        public float gravityScale = 1f;
        public float mass = 1f;
        public bool isKinematic;
        public bool simulated = true;
        public RigidbodyType2D bodyType;

        public Vector2 position { get { return transform.position; } set { transform.position = value; } }

        /// <summary>
        /// The position is set at once here, whereas Unity moves the body during the next physics
        /// step.
        /// </summary>
        public void MovePosition(Vector2 p) { position = p; }
        /// <summary>
        /// The whole force goes into velocity at once, like an impulse, whereas Unity's default
        /// force mode spreads it over the physics step.
        /// </summary>
        public void AddForce(Vector2 force) { velocity += force / mass; }
        public void Sleep() { }
        public void WakeUp() { }
    }

    public enum RigidbodyType2D
    {
        Dynamic = 0,
        Kinematic = 1,
        Static = 2
    }

    public struct RaycastHit2D
    {
        public Vector2 point { get; set; }
        public Vector2 normal { get; set; }
        public float distance { get; set; }
        public float fraction { get; set; }
        public Collider2D collider { get; set; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
        public Rigidbody2D rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }

        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = -5;
        public const int AllLayers = -1;

        public static bool queriesHitTriggers = true;
        public static Vector2 gravity = new Vector2(0, -9.81f);

        static List<Collider2D> Colliders(int layerMask)
        {
            var list = new List<Collider2D>();
            foreach (Collider2D c in Object.FindObjectsOfType(typeof(Collider2D)))
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                if (c.isTrigger && !queriesHitTriggers) continue;
                list.Add(c);
            }
            return list;
        }

        public static Collider2D OverlapPoint(Vector2 point) { return OverlapPoint(point, DefaultRaycastLayers); }

        public static Collider2D OverlapPoint(Vector2 point, int layerMask)
        {
            var all = OverlapPointAll(point, layerMask);
            return all.Length > 0 ? all[0] : null;
        }

        public static Collider2D[] OverlapPointAll(Vector2 point) { return OverlapPointAll(point, DefaultRaycastLayers); }

        // The colliders holding the point, the nearest to the camera (lowest z) first.
        public static Collider2D[] OverlapPointAll(Vector2 point, int layerMask)
        {
            var found = new List<Collider2D>();
            foreach (var c in Colliders(layerMask))
            {
                if (c.OverlapPoint(point)) found.Add(c);
            }
            found.Sort((a, b) => a.transform.position.z != b.transform.position.z ? a.transform.position.z.CompareTo(b.transform.position.z) : Below(a, b));
            return found.ToArray();
        }

        public static Collider2D OverlapCircle(Vector2 point, float radius) { return OverlapCircle(point, radius, DefaultRaycastLayers); }

        /// <summary>
        /// The test uses each collider's bounds rather than its shape, unlike Unity, which tests
        /// the true shapes.
        /// </summary>
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            foreach (var c in Colliders(layerMask))
            {
                Vector2 closest = c.bounds.ClosestPoint(point);
                if ((closest - point).sqrMagnitude <= radius * radius) return c;
            }
            return null;
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) { return Raycast(origin, direction, float.PositiveInfinity, DefaultRaycastLayers); }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance) { return Raycast(origin, direction, distance, DefaultRaycastLayers); }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var all = RaycastAll(origin, direction, distance, layerMask);
            return all.Length > 0 ? all[0] : new RaycastHit2D();
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask, float minDepth, float maxDepth)
        {
            // minDepth and maxDepth are ignored here; Unity keeps only colliders whose z lies in
            // that range.
            return Raycast(origin, direction, distance, layerMask);
        }

        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction) { return RaycastAll(origin, direction, float.PositiveInfinity, DefaultRaycastLayers); }

        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance) { return RaycastAll(origin, direction, distance, DefaultRaycastLayers); }

        // A zero direction tests the origin point; otherwise the segment is met against each
        // collider's bounds, nearest first.
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var hits = new List<RaycastHit2D>();
            var dir = direction.normalized;
            foreach (var c in Colliders(layerMask))
            {
                float t;
                if (dir == Vector2.zero)
                {
                    if (!c.OverlapPoint(origin)) continue;
                    t = 0;
                }
                else if (!Enter(c.bounds, origin, dir, distance, out t))
                {
                    continue;
                }
                // The hit lies on the bounds' edge and the normal is always the reverse of the
                // ray, unlike Unity, which reports the shape's surface normal.
                hits.Add(new RaycastHit2D { collider = c, point = origin + dir * t, distance = t, fraction = float.IsInfinity(distance) ? 0 : t / distance, normal = -dir });
            }
            hits.Sort((a, b) => a.distance != b.distance ? a.distance.CompareTo(b.distance) : a.collider.transform.position.z != b.collider.transform.position.z ? a.collider.transform.position.z.CompareTo(b.collider.transform.position.z) : Below(a.collider, b.collider));
            return hits.ToArray();
        }

        // Of two colliders at one depth, one on an object below the other's is met first (the art draws a
        // child over its parent).
        static int Below(Collider2D a, Collider2D b)
        {
            if (a.transform != b.transform && a.transform.IsChildOf(b.transform)) return -1;
            if (a.transform != b.transform && b.transform.IsChildOf(a.transform)) return 1;
            return 0;
        }

        static bool Enter(Bounds b, Vector2 o, Vector2 d, float max, out float t)
        {
            var tMin = 0f;
            var tMax = max;
            t = 0;
            for (var axis = 0; axis < 2; axis++)
            {
                var min = b.min[axis];
                var maxB = b.max[axis];
                if (Math.Abs(d[axis]) < 1e-8f)
                {
                    if (o[axis] < min || o[axis] > maxB) return false;
                    continue;
                }
                var t1 = (min - o[axis]) / d[axis];
                var t2 = (maxB - o[axis]) / d[axis];
                if (t1 > t2)
                {
                    var tmp = t1;
                    t1 = t2;
                    t2 = tmp;
                }
                tMin = Math.Max(tMin, t1);
                tMax = Math.Min(tMax, t2);
                if (tMin > tMax) return false;
            }
            t = tMin;
            return true;
        }

        /// <summary>
        /// Only the ray's origin point is tested here and its direction is ignored, whereas Unity
        /// follows the 3D ray through the scene.
        /// </summary>
        public static RaycastHit2D GetRayIntersection(Ray ray) { return Raycast(ray.origin, Vector2.zero); }

        public static RaycastHit2D[] GetRayIntersectionAll(Ray ray) { return RaycastAll(ray.origin, Vector2.zero); }

        #region Trigger contacts

        static List<KeyValuePair<Collider2D, Collider2D>> s_Contacts = new List<KeyValuePair<Collider2D, Collider2D>>();

        // The step's trigger contacts, as Unity's 2D physics gives them: enabled colliders whose bounds
        // overlap, one a trigger and one attached to a Rigidbody2D (not the same one), get
        // OnTriggerEnter2D, then OnTriggerStay2D each step, then OnTriggerExit2D, sent to both objects.
        internal static void HostSimulate()
        {
            var all = new List<Collider2D>();
            foreach (Collider2D c in Object.FindObjectsOfType(typeof(Collider2D))) all.Add(c);
            var now = new List<KeyValuePair<Collider2D, Collider2D>>();
            for (var i = 0; i < all.Count; i++)
            {
                var a = all[i];
                if (!a.isTrigger) continue;
                var ra = a.gameObject.GetComponentInParent(typeof(Rigidbody2D));
                for (var j = 0; j < all.Count; j++)
                {
                    var b = all[j];
                    if (i == j || (b.isTrigger && j < i)) continue;
                    var rb = b.gameObject.GetComponentInParent(typeof(Rigidbody2D));
                    // Contacts are judged by bounds here, not by the colliders' true shapes as in
                    // Unity.
                    if ((ra == null && rb == null) || ra == rb || !Overlap(a.bounds, b.bounds)) continue;
                    now.Add(new KeyValuePair<Collider2D, Collider2D>(a, b));
                }
            }
            var before = s_Contacts;
            s_Contacts = now;
            foreach (var pair in before)
            {
                if (!now.Contains(pair)) SendContact(pair, "OnTriggerExit2D");
            }
            foreach (var pair in now)
            {
                SendContact(pair, before.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            }
        }

        // 2D physics: the bounds' z is not looked at.
        static bool Overlap(Bounds a, Bounds b)
        {
            return a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y;
        }

        static void SendContact(KeyValuePair<Collider2D, Collider2D> pair, string message)
        {
            if (!Object.IsNull(pair.Key)) pair.Key.gameObject.SendMessage(message, pair.Value, SendMessageOptions.DontRequireReceiver);
            if (!Object.IsNull(pair.Value)) pair.Value.gameObject.SendMessage(message, pair.Key, SendMessageOptions.DontRequireReceiver);
        }

        #endregion
    }
}
