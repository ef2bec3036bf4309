// Stand-in for Unity's physics, kept plain: every collider is an axis-aligned box; rigidbodies fall
// and stop on static solids; overlaps that begin send OnTriggerEnter or OnCollisionEnter.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
        FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        [SerializeField] bool kinematic;

        /// <summary>A kinematic body is moved only by its transform and keeps no velocity.</summary>
        public bool isKinematic { get { return kinematic; } set { kinematic = value; if (value) velocity = Vector3.zero; } }

        public bool useGravity = true;
        /// <summary>
        /// Only the FreezePosition flags take effect, since bodies here never rotate; Unity also
        /// applies the rotation flags.
        /// </summary>
        public RigidbodyConstraints constraints;
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

        /// <summary>The world box as min and max corners.</summary>
        internal virtual (Vector3, Vector3) box() { return (transform.position, transform.position); }

        internal bool live { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override (Vector3, Vector3) box()
        {
            Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = -min;
            for (int i = 0; i < 8; i++)
            {
                var corner = center + Vector3.Scale(size / 2, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
                var p = transform.TransformPoint(corner);
                for (int a = 0; a < 3; a++) { min[a] = Math.Min(min[a], p[a]); max[a] = Math.Max(max[a], p[a]); }
            }
            return (min, max);
        }
    }

    public class CharacterController : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2f;

        public bool isGrounded { get; private set; }

        internal override (Vector3, Vector3) box()
        {
            var s = transform.lossyScale;
            var c = transform.TransformPoint(center);
            var half = new Vector3(radius * Math.Abs(s.x), height / 2 * Math.Abs(s.y), radius * Math.Abs(s.z));
            return (c - half, c + half);
        }

        /// <summary>Moves axis by axis, stopped by solid colliders that have no Rigidbody.</summary>
        public void Move(Vector3 motion)
        {
            // There is no step offset, slope limit or skin width, and nothing is returned; Unity's
            // Move climbs steps and returns CollisionFlags.
            if (!live) return;
            var moved = Physics.sweep(new List<Collider> { this }, motion, out int blocked);
            isGrounded = (blocked & 2) != 0 && motion.y < 0;
            transform.position += moved;
        }
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Collider collider { get; internal set; }
        public Transform transform { get { return collider.transform; } }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        static readonly bool[,] ignored = new bool[32, 32];
        static HashSet<(int, int)> touching = new HashSet<(int, int)>();

        /// <summary>The project's layer collision matrix.</summary>
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            ignored[layer1, layer2] = ignored[layer2, layer1] = ignore;
        }

        internal static void Reset()
        {
            Array.Clear(ignored, 0, ignored.Length);
            touching.Clear();
            gravity = new Vector3(0, -9.81f, 0);
        }

        internal static bool overlap(Vector3 amin, Vector3 amax, Vector3 bmin, Vector3 bmax, float eps)
        {
            for (int a = 0; a < 3; a++)
                if (amin[a] > bmax[a] + eps || bmin[a] > amax[a] + eps) return false;
            return true;
        }

        static List<Collider> live() { return Engine.components.OfType<Collider>().Where(c => c.live).ToList(); }

        static bool layersMeet(Collider a, Collider b) { return !ignored[a.gameObject.layer, b.gameObject.layer]; }

        /// <summary>Solid colliders without a Rigidbody that block the given collider.</summary>
        static IEnumerable<Collider> solids(Collider mover)
        {
            // Colliders on rigidbodies never block here, so bodies pass through one another, which
            // Unity's physics does not allow.
            return live().Where(c => c != mover && !c.isTrigger && !(c is CharacterController) && c.attachedRigidbody == null && layersMeet(c, mover));
        }

        internal static void Simulate(float dt)
        {
            if (dt > 0)
                foreach (var rb in Engine.components.OfType<Rigidbody>().Where(r => !r.isKinematic && !r.destroyed && r.gameObject.activeInHierarchy).ToList())
                    moveBody(rb, dt);
            var colliders = live();
            var now = new HashSet<(int, int)>();
            var begun = new List<(Collider, Collider)>();
            var boxes = colliders.Select(c => c.box()).ToList();
            var bodies = colliders.Select(c => c.attachedRigidbody).ToList();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    bool aMoves = a is CharacterController || bodies[i] != null, bMoves = b is CharacterController || bodies[j] != null;
                    if (!(aMoves || bMoves) || !layersMeet(a, b) || a.gameObject == b.gameObject) continue;
                    if (bodies[i] != null && bodies[i] == bodies[j]) continue;
                    if (!overlap(boxes[i].Item1, boxes[i].Item2, boxes[j].Item1, boxes[j].Item2, 1e-3f)) continue;
                    var key = (a.id, b.id);
                    now.Add(key);
                    if (!touching.Contains(key)) begun.Add((a, b));
                }
            touching = now;
            foreach (var (a, b) in begun)
            {
                if (!a.live || !b.live) continue;
                // Only Enter messages are sent; Unity also sends Stay and Exit messages while
                // pairs keep touching and when they separate.
                if (a.isTrigger || b.isTrigger) { send(a, "OnTriggerEnter", b); send(b, "OnTriggerEnter", a); }
                else { send(a, "OnCollisionEnter", new Collision { collider = b }); send(b, "OnCollisionEnter", new Collision { collider = a }); }
            }
        }

        /// <summary>
        /// Moves the colliders' boxes by motion axis by axis (y, x, z), each axis stopped where a box would
        /// enter one of its solids; blocked gets a bit for each axis that was stopped.
        /// </summary>
        internal static Vector3 sweep(List<Collider> movers, Vector3 motion, out int blocked)
        {
            var boxes = movers.Select(m => (box: m.box(), solids: solids(m).Select(c => c.box()).ToList())).ToList();
            var moved = Vector3.zero;
            blocked = 0;
            foreach (int a in new[] { 1, 0, 2 })
            {
                float d = motion[a];
                if (d == 0) continue;
                foreach (var ((min, max), solidBoxes) in boxes)
                    foreach (var (smin, smax) in solidBoxes)
                    {
                        var offset = moved; offset[a] += d;
                        if (!overlap(min + offset, max + offset, smin, smax, -1e-4f)) continue;
                        d = d > 0 ? Math.Max(0, Math.Min(d, smin[a] - max[a] - moved[a])) : Math.Min(0, Math.Max(d, smax[a] - min[a] - moved[a]));
                        blocked |= 1 << a;
                    }
                moved[a] += d;
            }
            return moved;
        }

        static void send(Collider to, string message, object arg)
        {
            foreach (var mb in to.gameObject.GetComponents<MonoBehaviour>()) Engine.call(mb, message, arg);
        }

        static void moveBody(Rigidbody rb, float dt)
        {
            var c = rb.constraints;
            var v = rb.velocity;
            if (rb.useGravity) v += gravity * dt;
            if ((c & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0;
            if ((c & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0;
            if ((c & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0;
            var own = bodyColliders(rb.gameObject).Where(col => !col.isTrigger && col.live).ToList();
            var moved = sweep(own, v * dt, out int blocked);
            for (int a = 0; a < 3; a++)
                if ((blocked & 1 << a) != 0) v[a] = 0;
            rb.velocity = v;
            rb.transform.position += moved;
        }

        static IEnumerable<Collider> bodyColliders(GameObject go)
        {
            foreach (var col in go.GetComponents<Collider>()) yield return col;
            foreach (var child in go.transform.children)
                if (child.gameObject.GetComponent<Rigidbody>() == null)
                    foreach (var col in bodyColliders(child.gameObject)) yield return col;
        }

        /// <summary>Hits the nearest box of the masked layers, triggers included.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default(RaycastHit);
            var dir = direction.normalized;
            float best = float.MaxValue;
            foreach (var c in live().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                var (min, max) = c.box();
                // Starting at zero makes a box around the origin a hit at distance 0; Unity's
                // raycast does not detect colliders that contain its origin.
                float tmin = 0, tmax = maxDistance;
                bool hit = true;
                for (int a = 0; a < 3 && hit; a++)
                {
                    if (Math.Abs(dir[a]) < 1e-8f) { hit = origin[a] >= min[a] && origin[a] <= max[a]; continue; }
                    float t1 = (min[a] - origin[a]) / dir[a], t2 = (max[a] - origin[a]) / dir[a];
                    tmin = Math.Max(tmin, Math.Min(t1, t2));
                    tmax = Math.Min(tmax, Math.Max(t1, t2));
                    hit = tmin <= tmax;
                }
                if (hit && tmin < best)
                {
                    best = tmin;
                    hitInfo = new RaycastHit { point = origin + dir * tmin, distance = tmin, collider = c };
                }
            }
            return best < float.MaxValue;
        }
    }
}
