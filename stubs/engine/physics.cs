// Stand-in for Unity's 2D physics: bodies move by their velocity each fixed step; collider overlaps are reported as
// OnTriggerEnter2D/Stay2D/Exit2D and OnCollisionEnter2D/Stay2D/Exit2D to the scripts of both objects. No collision response.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints2D
    {
        None = 0,
        FreezePositionX = 1,
        FreezePositionY = 2,
        FreezePosition = 3,
        FreezeRotation = 4,
        FreezeAll = 7
    }

    public sealed class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public RigidbodyConstraints2D constraints;
        /// <summary>
        /// gravityScale is read nowhere: step moves a body by its velocity alone, unlike Unity,
        /// which also pulls it by gravity times this scale.
        /// </summary>
        public float gravityScale = 1f;
        public Vector2 position { get => transform.position; set => transform.position = new Vector3(value.x, value.y, transform.position.z); }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>(true);
        internal virtual Vector2 half_size => Vector2.zero;
        internal Vector2 center => transform.TransformPoint(offset);
        /// <summary>
        /// Rotation is ignored: each shape is sized by half_size times lossyScale on the world
        /// axes, so a turned collider stays axis-aligned in this stub, while Unity's colliders turn
        /// with their transform.
        /// </summary>
        internal Vector2 extents
        {
            get
            {
                Vector3 s = transform.lossyScale;
                Vector2 h = half_size;
                return new Vector2(Math.Abs(h.x * s.x), Math.Abs(h.y * s.y));
            }
        }
        public Bounds bounds => new Bounds(center, extents * 2f);
        internal virtual bool round => false;
        internal bool overlaps(Collider2D o)
        {
            Vector2 d = o.center - center;
            if (round && o.round)
            {
                float r = extents.x + o.extents.x;
                return d.sqrMagnitude <= r * r;
            }
            if (round || o.round)
            {
                Collider2D box = round ? o : this, circle = round ? this : o;
                Vector2 c = circle.center, b = box.center, e = box.extents;
                Vector2 nearest = new Vector2(Mathf.Clamp(c.x, b.x - e.x, b.x + e.x), Mathf.Clamp(c.y, b.y - e.y, b.y + e.y));
                return (c - nearest).sqrMagnitude <= circle.extents.x * circle.extents.x;
            }
            Vector2 sum = extents + o.extents;
            return Math.Abs(d.x) <= sum.x && Math.Abs(d.y) <= sum.y;
        }
        internal bool contains(Vector2 p)
        {
            Vector2 d = p - center, e = extents;
            if (round) return d.sqrMagnitude <= e.x * e.x;
            return Math.Abs(d.x) <= e.x && Math.Abs(d.y) <= e.y;
        }
    }

    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        public float edgeRadius;
        internal override Vector2 half_size => size * 0.5f + new Vector2(edgeRadius, edgeRadius);
    }

    /// <summary>
    /// A capsule is tested as its whole box, with square corners, unlike Unity, which rounds its
    /// ends.
    /// </summary>
    public sealed class CapsuleCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Vector2 half_size => size * 0.5f;
    }

    public sealed class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override Vector2 half_size => new Vector2(radius, radius);
        internal override bool round => true;
    }

    public sealed class PolygonCollider2D : Collider2D
    {
        public Vector2[] points = { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) };
        /// <summary>
        /// The polygon is tested as a box centred on the collider that reaches as far as its
        /// farthest point on each axis, not as its true outline as in Unity; points (-1,0) and
        /// (2,1) give half size (2,1).
        /// </summary>
        internal override Vector2 half_size
        {
            get
            {
                float x = 0, y = 0;
                foreach (Vector2 p in points) { x = Math.Max(x, Math.Abs(p.x)); y = Math.Max(y, Math.Abs(p.y)); }
                return new Vector2(x, y);
            }
        }
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public Rigidbody2D rigidbody => collider.attachedRigidbody;
        public GameObject gameObject => rigidbody != null ? rigidbody.gameObject : collider.gameObject;
        public Transform transform => gameObject.transform;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform => collider != null ? collider.transform : null;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };
        static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        /// <summary>Unity's built-in layers, then user layers from 8 in the order they are first named.</summary>
        public static int NameToLayer(string name)
        {
            // A name not yet known is given a new layer in this stub, whereas Unity returns -1 for
            // a layer that is not set up.
            int i = names.IndexOf(name);
            if (i >= 0) return i;
            while (names.Count < 8) names.Add("");
            names.Add(name);
            return names.Count - 1;
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        static readonly HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        static readonly HashSet<(int, int)> ignored_layers = new HashSet<(int, int)>();

        /// <summary>The layer collision matrix: colliders of two ignored layers never touch.</summary>
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            if (ignore) { ignored_layers.Add((layer1, layer2)); ignored_layers.Add((layer2, layer1)); }
            else { ignored_layers.Remove((layer1, layer2)); ignored_layers.Remove((layer2, layer1)); }
        }

        static List<Collider2D> colliders(int mask)
        {
            List<Collider2D> list = new List<Collider2D>();
            foreach (Component c in Engine.live_components(false))
                if (c is Collider2D col && col.enabled && (mask & (1 << col.gameObject.layer)) != 0) list.Add(col);
            return list;
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) => Raycast(origin, direction, Mathf.Infinity, DefaultRaycastLayers);
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance) => Raycast(origin, direction, distance, DefaultRaycastLayers);
        /// <summary>The nearest collider along the ray (a ray that starts inside one hits it at distance 0), as boxes and circles.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layer_mask)
        {
            RaycastHit2D best = new RaycastHit2D { distance = float.MaxValue };
            Vector2 dir = direction.normalized;
            foreach (Collider2D c in colliders(layer_mask))
            {
                float t = enter(c, origin, dir);
                if (t < 0f || t > distance || t >= best.distance) continue;
                best = new RaycastHit2D { collider = c, distance = t, point = origin + dir * t };
            }
            return best.collider != null ? best : new RaycastHit2D();
        }
        static float enter(Collider2D c, Vector2 o, Vector2 d)
        {
            if (c.contains(o)) return 0f;
            if (d == Vector2.zero) return -1f;
            Vector2 center = c.center, e = c.extents;
            if (c.round)
            {
                Vector2 m = o - center;
                float b = Vector2.Dot(m, d), q = m.sqrMagnitude - e.x * e.x;
                float disc = b * b - q;
                if (disc < 0f) return -1f;
                float t = -b - (float)Math.Sqrt(disc);
                return t >= 0f ? t : -1f;
            }
            float tmin = 0f, tmax = float.MaxValue;
            for (int i = 0; i < 2; i++)
            {
                float oi = o[i], di = d[i], lo = center[i] - e[i], hi = center[i] + e[i];
                if (Math.Abs(di) < 1e-8f) { if (oi < lo || oi > hi) return -1f; continue; }
                float t1 = (lo - oi) / di, t2 = (hi - oi) / di;
                if (t1 > t2) (t1, t2) = (t2, t1);
                tmin = Math.Max(tmin, t1); tmax = Math.Min(tmax, t2);
                if (tmin > tmax) return -1f;
            }
            return tmin;
        }

        /// <summary>
        /// angle is ignored and each collider, a circle too, counts as its axis-aligned box, unlike
        /// Unity, which turns the query box by angle and tests true shapes.
        /// </summary>
        public static Collider2D OverlapBox(Vector2 point, Vector2 size, float angle, int layer_mask)
        {
            Vector2 half = size * 0.5f;
            foreach (Collider2D c in colliders(layer_mask))
            {
                Vector2 d = c.center - point, sum = c.extents + half;
                if (Math.Abs(d.x) <= sum.x && Math.Abs(d.y) <= sum.y) return c;
            }
            return null;
        }

        /// <summary>One fixed step: bodies move by velocity, then overlaps begin, stay or end.</summary>
        internal static void step(float dt)
        {
            foreach (Component c in Engine.live_components(false))
            {
                if (!(c is Rigidbody2D rb)) continue;
                Vector2 v = rb.velocity;
                if ((rb.constraints & RigidbodyConstraints2D.FreezePositionX) != 0) v.x = 0;
                if ((rb.constraints & RigidbodyConstraints2D.FreezePositionY) != 0) v.y = 0;
                if (v != Vector2.zero) rb.transform.position += (Vector3)(v * dt);
            }
            List<Collider2D> all = colliders(~0);
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    Rigidbody2D ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if (ra == null && rb == null) continue;
                    if (ra != null && ra == rb) continue;
                    if (ignored_layers.Contains((a.gameObject.layer, b.gameObject.layer))) continue;
                    if (!a.overlaps(b)) continue;
                    now.Add((a, b));
                }
            }
            foreach (var pair in now)
            {
                bool trigger = pair.Item1.isTrigger || pair.Item2.isTrigger;
                if (!contacts.Contains(pair)) report(pair, trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D");
                else report(pair, trigger ? "OnTriggerStay2D" : "OnCollisionStay2D");
            }
            foreach (var pair in contacts)
            {
                if (now.Contains(pair)) continue;
                bool trigger = pair.Item1.isTrigger || pair.Item2.isTrigger;
                report(pair, trigger ? "OnTriggerExit2D" : "OnCollisionExit2D");
            }
            contacts.Clear();
            contacts.UnionWith(now);
        }

        static void report((Collider2D, Collider2D) pair, string message)
        {
            deliver(pair.Item1, pair.Item2, message);
            deliver(pair.Item2, pair.Item1, message);
        }

        static void deliver(Collider2D self, Collider2D other, string message)
        {
            if (self.destroyed || other.destroyed || !self.gameObject.activeInHierarchy) return;
            object arg = message.StartsWith("OnTrigger") ? other : new Collision2D { collider = other };
            List<GameObject> targets = new List<GameObject> { self.gameObject };
            Rigidbody2D body = self.attachedRigidbody;
            if (body != null && body.gameObject != self.gameObject) targets.Add(body.gameObject);
            foreach (GameObject g in targets)
                foreach (Component c in g.components.ToArray())
                    if (c is MonoBehaviour mb && !mb.destroyed && mb.awoken) Engine.send(mb, message, arg);
        }

        /// <summary>
        /// An object's colliders going away (Destroy) end their contacts: the exit callbacks go to both sides before it
        /// is gone, as Physics2D.callbacksOnDisable (on by default) has it.
        /// </summary>
        internal static void gone(GameObject g)
        {
            foreach (var pair in new List<(Collider2D, Collider2D)>(contacts))
            {
                if (pair.Item1.gameObject != g && pair.Item2.gameObject != g) continue;
                contacts.Remove(pair);
                report(pair, pair.Item1.isTrigger || pair.Item2.isTrigger ? "OnTriggerExit2D" : "OnCollisionExit2D");
            }
        }

        internal static void reset() { contacts.Clear(); }
    }
}
