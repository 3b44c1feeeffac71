// Stand-in for the Unity engine: plain physics. Axis-aligned box colliders and sphere colliders,
// ray and sphere casts, rigidbodies moved by velocity and gravity and pushed out of colliders,
// and the trigger and collision messages. No rotation dynamics.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
        FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
    }

    public abstract class Collider : Component
    {
        bool on = true;
        public bool isTrigger;
        public bool enabled { get => on; set => on = value; }
        internal override bool IsOn => on;

        // The rigidbody on this object or the nearest parent: a body's colliders are its own and its children's.
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; !ReferenceEquals(t, null); t = t.parentField)
                    foreach (Component c in t.gameObject.components)
                        if (c is Rigidbody rb && !rb.destroyed) return rb;
                return null;
            }
        }
        internal abstract Shape World();
    }

    // An axis-aligned box: center and size times the object's scale; rotation is ignored.
    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;
        internal override Shape World()
        {
            Vector3 s = transform.lossyScale, h = Vector3.Scale(size, s) * 0.5f;
            return new Shape { col = this, body = attachedRigidbody, c = transform.position + Vector3.Scale(center, s),
                h = new Vector3(Mathf.Abs(h.x), Mathf.Abs(h.y), Mathf.Abs(h.z)) };
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;
        internal override Shape World()
        {
            Vector3 s = transform.lossyScale;
            return new Shape { col = this, body = attachedRigidbody, sphere = true, c = transform.position + Vector3.Scale(center, s),
                r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z))) };
        }
    }

    // A collider's shape in the world for one query or step.
    internal struct Shape
    {
        public Collider col;
        public Rigidbody body;
        public bool sphere;
        public Vector3 c, h;
        public float r;
        public Vector3 Clamp(Vector3 p) => new Vector3(Mathf.Clamp(p.x, c.x - h.x, c.x + h.x),
            Mathf.Clamp(p.y, c.y - h.y, c.y + h.y), Mathf.Clamp(p.z, c.z - h.z, c.z + h.z));
        // Distance from a point to the shape, 0 inside.
        public float Distance(Vector3 p) => sphere ? Mathf.Max(0, (p - c).magnitude - r) : (p - Clamp(p)).magnitude;
        // Whether the bounding boxes come within margin of each other: a cheap test before the exact one.
        public bool Near(in Shape o, float margin)
        {
            Vector3 e = sphere ? new Vector3(r, r, r) : h, f = o.sphere ? new Vector3(o.r, o.r, o.r) : o.h;
            return Mathf.Abs(c.x - o.c.x) <= e.x + f.x + margin && Mathf.Abs(c.y - o.c.y) <= e.y + f.y + margin
                && Mathf.Abs(c.z - o.c.z) <= e.z + f.z + margin;
        }
    }

    public class Rigidbody : Component
    {
        Vector3 v;
        bool kinematic;
        // As in Unity, a kinematic body has no velocity: setting one is ignored
        public Vector3 velocity { get => v; set { if (!kinematic) v = value; } }
        public float mass = 1;
        public bool useGravity = true;
        public bool isKinematic { get => kinematic; set { kinematic = value; if (value) v = Vector3.zero; } }
        public RigidbodyConstraints constraints;
        public bool freezeRotation
        {
            get => (constraints & RigidbodyConstraints.FreezeRotation) == RigidbodyConstraints.FreezeRotation;
            set => constraints = value ? constraints | RigidbodyConstraints.FreezeRotation : constraints & ~RigidbodyConstraints.FreezeRotation;
        }

        public void AddForce(Vector3 force) => AddForce(force, ForceMode.Force);
        public void AddForce(Vector3 force, ForceMode mode)
        {
            // The velocity changes at once here, scaled by Time.fixedDeltaTime; Unity stores the
            // force and applies it in the next physics step, so a velocity read right after the
            // call is still unchanged there.
            if (isKinematic) return;
            float dt = Time.fixedDeltaTime;
            velocity += mode == ForceMode.VelocityChange ? force : mode == ForceMode.Impulse ? force / mass
                : mode == ForceMode.Acceleration ? force * dt : force * dt / mass;
        }

        // A movement with the frozen position axes taken out.
        internal Vector3 Constrain(Vector3 v) => new Vector3(
            (constraints & RigidbodyConstraints.FreezePositionX) != 0 ? 0 : v.x,
            (constraints & RigidbodyConstraints.FreezePositionY) != 0 ? 0 : v.y,
            (constraints & RigidbodyConstraints.FreezePositionZ) != 0 ? 0 : v.z);
    }

    public class Collision
    {
        public Collider collider { get; }
        public Rigidbody rigidbody { get; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => rigidbody != null ? rigidbody.transform : collider.transform;
        internal Collision(Collider other) { collider = other; rigidbody = other.attachedRigidbody; }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get; internal set; }
        public Rigidbody rigidbody => collider == null ? null : collider.attachedRigidbody;
        public Transform transform => collider == null ? null : rigidbody != null ? rigidbody.transform : collider.transform;
    }

    public static class Physics
    {
        public const int IgnoreRaycastLayer = 1 << 2, DefaultRaycastLayers = ~IgnoreRaycastLayer, AllLayers = ~0;
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        // Pairs (lower instance id first) in collision contact and overlapping with a trigger.
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly HashSet<(Collider, Collider)> inside = new HashSet<(Collider, Collider)>();
        const float EnterGap = 0.01f, ExitGap = 0.05f;

        internal static void Reset()
        {
            gravity = new Vector3(0, -9.81f, 0);
            touching.Clear();
            inside.Clear();
        }

        // Only colliders that are enabled on active objects count.
        static Shape[] Shapes() => Engine.Components(false).OfType<Collider>().Where(c => c.IsOn).Select(c => c.World()).ToArray();

        // ---- queries ----

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) =>
            SphereCast(origin, 0, direction, out hitInfo, maxDistance, layerMask);
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) =>
            Raycast(origin, direction, out _, maxDistance, layerMask);

        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            List<RaycastHit> hits = Cast(origin, radius, direction, maxDistance, layerMask);
            hitInfo = hits.FirstOrDefault();
            return hits.Count > 0;
        }

        /// <summary>
        /// Colliders that the sphere starts inside are left out, as in the single cast, while
        /// Unity's SphereCastNonAlloc returns them with distance 0. Results also come nearest first
        /// here, an order Unity does not promise.
        /// </summary>
        public static int SphereCastNonAlloc(Vector3 origin, float radius, Vector3 direction, RaycastHit[] results, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            List<RaycastHit> hits = Cast(origin, radius, direction, maxDistance, layerMask);
            int n = Math.Min(hits.Count, results.Length);
            hits.CopyTo(0, results, 0, n);
            return n;
        }

        public static int OverlapSphereNonAlloc(Vector3 position, float radius, Collider[] results, int layerMask = AllLayers)
        {
            int n = 0;
            foreach (Shape s in Shapes())
                if (n < results.Length && (layerMask & 1 << s.col.gameObject.layer) != 0 && s.Distance(position) <= radius) results[n++] = s.col;
            return n;
        }

        // Sweeps a sphere (radius 0: a ray) by conservative advancement (steps as long as the gap); nearest hit first.
        // A collider the sphere starts in is not hit, as in Unity.
        static List<RaycastHit> Cast(Vector3 origin, float radius, Vector3 direction, float maxDistance, int layerMask)
        {
            var hits = new List<RaycastHit>();
            Vector3 dir = direction.normalized;
            if (dir == Vector3.zero) return hits;
            foreach (Shape s in Shapes())
            {
                if ((layerMask & 1 << s.col.gameObject.layer) == 0) continue;
                float t = 0, d = s.Distance(origin) - radius;
                if (d <= 0) continue;
                for (int i = 0; i < 200; i++)
                {
                    t += d;
                    float last = d;
                    if (t > maxDistance) break;
                    d = s.Distance(origin + dir * t) - radius;
                    if (d < 1e-4f) { hits.Add(Hit(s, origin + dir * t, t)); break; }
                    if (d >= last) break; // going away: the shapes are convex, so it never comes nearer
                }
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits;
        }

        static RaycastHit Hit(Shape s, Vector3 p, float t)
        {
            Vector3 n;
            if (s.sphere) n = (p - s.c).normalized;
            else
            {
                // A face gives its own normal; an edge or corner the direction from it.
                Vector3 q = p - s.c;
                int outside = 0, k = 0;
                for (int i = 0; i < 3; i++)
                {
                    float o = Mathf.Abs(q[i]) - s.h[i];
                    if (o > 1e-3f) outside++;
                    if (o > Mathf.Abs(q[k]) - s.h[k]) k = i;
                }
                n = Vector3.zero;
                if (outside >= 2) n = (p - s.Clamp(p)).normalized;
                else n[k] = Mathf.Sign(q[k]);
            }
            return new RaycastHit { point = s.sphere ? s.c + n * s.r : s.Clamp(p), normal = n, distance = t, collider = s.col };
        }

        // How far shape a sinks into b (negative: the gap between them), and the way out for a.
        static float Depth(in Shape a, in Shape b, out Vector3 n)
        {
            n = Vector3.up;
            if (a.sphere && b.sphere)
            {
                Vector3 d = a.c - b.c;
                float m = d.magnitude;
                if (m > 1e-6f) n = d / m;
                return a.r + b.r - m;
            }
            if (!a.sphere && b.sphere)
            {
                float depth = Depth(b, a, out n);
                n = -n;
                return depth;
            }
            float best = float.MaxValue, gap = 0;
            if (a.sphere)
            {
                Vector3 diff = a.c - b.Clamp(a.c);
                float m = diff.magnitude;
                if (m > 1e-6f) { n = diff / m; return a.r - m; }
            }
            // Boxes (or a sphere centre inside a box): out along the axis of least overlap.
            for (int i = 0; i < 3; i++)
            {
                float d = a.c[i] - b.c[i], o = (a.sphere ? a.r : a.h[i]) + b.h[i] - Mathf.Abs(d);
                if (o < 0) gap += o * o;
                else if (o < best) { best = o; n = Vector3.zero; n[i] = d < 0 ? -1 : 1; }
            }
            return gap > 0 ? -Mathf.Sqrt(gap) : best;
        }

        // ---- the fixed step ----

        internal static void Simulate(float dt)
        {
            Shape[] all = Shapes();
            foreach (Rigidbody rb in Engine.Components(false).OfType<Rigidbody>().ToList())
            {
                if (rb.isKinematic) continue;
                if (rb.useGravity) rb.velocity += gravity * dt;
                rb.velocity = rb.Constrain(rb.velocity);
                rb.transform.position += rb.velocity * dt;
                var mine = new List<int>();
                for (int i = 0; i < all.Length; i++)
                    if (ReferenceEquals(all[i].body, rb)) { all[i] = all[i].col.World(); mine.Add(i); }
                // Only this body is moved out of the others, dynamic bodies included, with no
                // regard to mass and no push on them, unlike Unity's solver, which moves both;
                // there is no bounce or friction either.
                Vector3 shift = Resolve(rb, all, mine);
                if (shift == Vector3.zero) continue;
                rb.transform.position += shift;
                foreach (int i in mine) all[i].c += shift;
            }
            Contacts(all);
        }

        // How far a body must move out of the solid colliders of everything else; its velocity into them is removed.
        static Vector3 Resolve(Rigidbody rb, Shape[] all, List<int> mine)
        {
            Vector3 shift = Vector3.zero;
            bool pushed = true;
            for (int pass = 0; pass < 3 && pushed; pass++)
            {
                pushed = false;
                foreach (int i in mine)
                {
                    if (all[i].col.isTrigger) continue;
                    Shape s = all[i];
                    s.c += shift;
                    for (int j = 0; j < all.Length; j++)
                    {
                        if (!s.Near(in all[j], 0) || ReferenceEquals(all[j].body, rb) || all[j].col.isTrigger) continue;
                        float depth = Depth(in s, in all[j], out Vector3 n);
                        if (depth <= 0) continue;
                        Vector3 push = rb.Constrain(n * depth);
                        pushed = true;
                        shift += push;
                        s.c += push;
                        float into = Vector3.Dot(rb.velocity, n);
                        if (into < 0) rb.velocity -= n * into;
                    }
                }
            }
            return shift;
        }

        static bool Dynamic(Rigidbody rb) => !ReferenceEquals(rb, null) && !rb.isKinematic;
        static bool Live(Collider c) => c != null && c.IsOn && c.gameObject.activeInHierarchy;

        // Finds the new and ended contacts of the step, then sends their messages to both sides.
        static void Contacts(Shape[] all)
        {
            var touchNow = new HashSet<(Collider, Collider)>();
            var insideNow = new HashSet<(Collider, Collider)>();
            // Only OnTriggerEnter, OnTriggerExit and OnCollisionEnter are sent; there is no
            // OnCollisionExit and no Stay message, both of which Unity also sends.
            var events = new List<(Collider a, Collider b, string message)>();
            for (int i = 0; i < all.Length; i++)
            {
                ref Shape a = ref all[i];
                if (ReferenceEquals(a.body, null)) continue;
                for (int j = 0; j < all.Length; j++)
                {
                    ref Shape b = ref all[j];
                    if (j == i || ReferenceEquals(a.body, b.body) || !ReferenceEquals(b.body, null) && j < i || !a.Near(b, ExitGap)) continue;
                    var key = a.col.GetInstanceID() < b.col.GetInstanceID() ? (a.col, b.col) : (b.col, a.col);
                    float depth = Depth(in a, in b, out _);
                    if (a.col.isTrigger || b.col.isTrigger)
                    {
                        if (depth <= 0) continue;
                        insideNow.Add(key);
                        if (!inside.Contains(key)) events.Add((a.col, b.col, "OnTriggerEnter"));
                    }
                    else if ((Dynamic(a.body) || Dynamic(b.body)) && depth > (touching.Contains(key) ? -ExitGap : -EnterGap))
                    {
                        touchNow.Add(key);
                        if (!touching.Contains(key)) events.Add((a.col, b.col, "OnCollisionEnter"));
                    }
                }
            }
            foreach (var (a, b) in inside)
                if (!insideNow.Contains((a, b)) && Live(a) && Live(b)) events.Add((a, b, "OnTriggerExit"));
            inside.Clear(); inside.UnionWith(insideNow);
            touching.Clear(); touching.UnionWith(touchNow);
            foreach (var e in events)
            {
                bool collision = e.message == "OnCollisionEnter";
                Notify(e.a, e.message, collision ? new Collision(e.b) : (object)e.b);
                Notify(e.b, e.message, collision ? new Collision(e.a) : (object)e.a);
            }
        }

        // A collider's messages go to its object and to its rigidbody's object.
        static void Notify(Collider self, string message, object arg)
        {
            Engine.SendToObject(self.gameObject, message, arg);
            Rigidbody rb = self.attachedRigidbody;
            if (rb != null && rb.gameObject != self.gameObject) Engine.SendToObject(rb.gameObject, message, arg);
        }
    }
}
