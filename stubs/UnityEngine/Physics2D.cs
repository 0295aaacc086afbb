// Engine stand-in: 2D colliders and queries with plain geometry in world space (transform position, rotation and
// lossyScale); OnTriggerEnter2D is sent once when a trigger starts to overlap another collider.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        /// <summary>
        /// Triggers are checked once per Step, after Update, coroutines and timers, not in a
        /// physics step before Update as in Unity.
        /// </summary>
        static Collider2D() { Player.FrameHook += Physics2D.CheckTriggers; }

        public bool isTrigger { get; set; }

        public bool OverlapPoint(Vector2 point) => Contains(point);

        internal abstract bool Contains(Vector2 point);
        internal abstract bool Overlaps(Vector2 center, float radius);
        // The world-space outline (null for a circle).
        internal abstract Vector2[] Outline();
        internal bool Live => !destroyed && isActiveAndEnabled;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;

        internal override Vector2[] Outline()
        {
            float x = size.x / 2, y = size.y / 2;
            return new Vector2[] { transform.TransformPoint(new Vector3(-x, -y, 0)), transform.TransformPoint(new Vector3(x, -y, 0)),
                transform.TransformPoint(new Vector3(x, y, 0)), transform.TransformPoint(new Vector3(-x, y, 0)) };
        }
        internal override bool Contains(Vector2 point) => Physics2D.InPolygon(point, Outline());
        internal override bool Overlaps(Vector2 center, float radius) => Physics2D.PolygonTouchesCircle(Outline(), center, radius);
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;

        /// <summary>
        /// There is no offset, so the circle is centred on the transform's position, and boxes and
        /// polygons likewise ignore any offset that Unity's colliders have.
        /// </summary>
        internal Vector2 Center => transform.position;
        internal float WorldRadius { get { var s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); } }
        internal override Vector2[] Outline() => null;
        internal override bool Contains(Vector2 point) => Vector2.Distance(point, Center) <= WorldRadius;
        internal override bool Overlaps(Vector2 center, float r) => Vector2.Distance(center, Center) <= WorldRadius + r;
    }

    public class PolygonCollider2D : Collider2D
    {
        // Local-space points; a unit square by default.
        public Vector2[] points { get; set; } = { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) };

        internal override Vector2[] Outline() => Array.ConvertAll(points, p => (Vector2)transform.TransformPoint(p));
        internal override bool Contains(Vector2 point) => Physics2D.InPolygon(point, Outline());
        internal override bool Overlaps(Vector2 center, float radius) => Physics2D.PolygonTouchesCircle(Outline(), center, radius);
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public Transform transform => collider != null ? collider.transform : null;
    }

    public struct LayerMask
    {
        static readonly Dictionary<string, int> layers = new Dictionary<string, int> { { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 } };

        // Built-in layers keep Unity's numbers; a project layer gets the next free number from 8 on first use.
        public static int NameToLayer(string layerName)
        {
            lock (layers)
            {
                // An unknown name never gives -1 as it does in Unity; it is added instead, so the
                // first project layer gets 8 + 5 - 5 = 8 and the next gets 9.
                if (!layers.TryGetValue(layerName, out int layer)) layers[layerName] = layer = 8 + layers.Count - 5;
                return layer;
            }
        }
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        static IEnumerable<Collider2D> Colliders(int layerMask)
        {
            foreach (var c in Player.components.ToArray())
                if (c is Collider2D col && col.Live && (layerMask & (1 << col.gameObject.layer)) != 0) yield return col;
        }

        public static Collider2D OverlapPoint(Vector2 point) => OverlapPoint(point, DefaultRaycastLayers);
        public static Collider2D OverlapPoint(Vector2 point, int layerMask)
        {
            foreach (var c in Colliders(layerMask))
                if (c.Contains(point)) return c;
            return null;
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius)
        {
            var list = new List<Collider2D>();
            foreach (var c in Colliders(DefaultRaycastLayers))
                if (c.Overlaps(point, radius)) list.Add(c);
            return list.ToArray();
        }

        // Only a ray of zero length is cast here: the colliders that contain the origin are hit, whatever the direction.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            var hits = RaycastAll(origin, direction);
            return hits.Length > 0 ? hits[0] : new RaycastHit2D();
        }

        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction)
        {
            var list = new List<RaycastHit2D>();
            foreach (var c in Colliders(DefaultRaycastLayers))
                if (c.Contains(origin)) list.Add(new RaycastHit2D { collider = c, point = origin });
            return list.ToArray();
        }

        // ---- triggers ----
        static readonly HashSet<(int, int)> touching = new HashSet<(int, int)>();

        internal static void CheckTriggers()
        {
            var all = new List<Collider2D>(Colliders(-1));
            var now = new HashSet<(int, int)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    // No Rigidbody2D is needed for a trigger to fire, unlike in Unity, two solid
                    // colliders raise no collision message, and OnTriggerStay2D and
                    // OnTriggerExit2D are never sent.
                    if (!a.isTrigger && !b.isTrigger || a.gameObject == b.gameObject || !Touch(a, b)) continue;
                    var key = a.GetInstanceID() < b.GetInstanceID() ? (a.GetInstanceID(), b.GetInstanceID()) : (b.GetInstanceID(), a.GetInstanceID());
                    now.Add(key);
                    if (touching.Contains(key)) continue;
                    Enter(a, b);
                    Enter(b, a);
                }
            touching.Clear();
            touching.UnionWith(now);
        }

        static void Enter(Collider2D self, Collider2D other)
        {
            if (self.destroyed || other.destroyed) return;
            foreach (var c in self.gameObject.components.ToArray())
                if (!c.destroyed) Player.Send(c, "OnTriggerEnter2D", other, true);
        }

        static bool Touch(Collider2D a, Collider2D b)
        {
            if (a is CircleCollider2D ca) return b.Overlaps(ca.Center, ca.WorldRadius);
            if (b is CircleCollider2D cb) return a.Overlaps(cb.Center, cb.WorldRadius);
            Vector2[] pa = a.Outline(), pb = b.Outline();
            foreach (var p in pa) if (InPolygon(p, pb)) return true;
            foreach (var p in pb) if (InPolygon(p, pa)) return true;
            for (int i = 0; i < pa.Length; i++)
                for (int j = 0; j < pb.Length; j++)
                    if (SegmentsCross(pa[i], pa[(i + 1) % pa.Length], pb[j], pb[(j + 1) % pb.Length])) return true;
            return false;
        }

        // ---- geometry ----
        internal static bool InPolygon(Vector2 p, Vector2[] poly)
        {
            bool inside = false;
            for (int i = 0, j = poly.Length - 1; i < poly.Length; j = i++)
                if ((poly[i].y > p.y) != (poly[j].y > p.y) && p.x < (poly[j].x - poly[i].x) * (p.y - poly[i].y) / (poly[j].y - poly[i].y) + poly[i].x)
                    inside = !inside;
            return inside;
        }

        internal static bool PolygonTouchesCircle(Vector2[] poly, Vector2 center, float radius)
        {
            if (InPolygon(center, poly)) return true;
            for (int i = 0; i < poly.Length; i++)
                if (SegmentDistance(center, poly[i], poly[(i + 1) % poly.Length]) <= radius) return true;
            return false;
        }

        static float SegmentDistance(Vector2 p, Vector2 a, Vector2 b)
        {
            var ab = b - a;
            float t = ab.sqrMagnitude > 0 ? Mathf.Clamp01(Vector2.Dot(p - a, ab) / ab.sqrMagnitude) : 0f;
            return Vector2.Distance(p, a + ab * t);
        }

        static float Cross(Vector2 o, Vector2 a, Vector2 b) => (a.x - o.x) * (b.y - o.y) - (a.y - o.y) * (b.x - o.x);

        static bool SegmentsCross(Vector2 a, Vector2 b, Vector2 c, Vector2 d)
        {
            float d1 = Cross(c, d, a), d2 = Cross(c, d, b), d3 = Cross(a, b, c), d4 = Cross(a, b, d);
            return (d1 > 0) != (d2 > 0) && (d3 > 0) != (d4 > 0);
        }
    }
}
