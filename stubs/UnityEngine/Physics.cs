// Stand-in for Unity's physics: axis-aligned box colliders, Rigidbody motion from gravity and
// forces, trigger messages, Raycast and OverlapSphere. No solid contacts. Unity is the scripts'
// host and is not on this machine; see README.md.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 center;
        /// <summary>The Rigidbody on this object or its nearest parent that has one.</summary>
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.gameObject.GetComponent<Rigidbody>() is Rigidbody rb) return rb;
                return null;
            }
        }
        internal virtual Vector3 HalfSize => Vector3.zero;
        /// <summary>
        /// The box is the center offset plus fixed half-extents, so it never turns with the
        /// object's rotation or grows with its scale. In Unity, a collider rotates and scales with
        /// its transform.
        /// </summary>
        internal Vector3 Min => transform.position + transform.rotation * center - HalfSize;
        internal Vector3 Max => transform.position + transform.rotation * center + HalfSize;
        internal bool Live => enabled && !destroyed && gameObject.activeInHierarchy;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal override Vector3 HalfSize => size * 0.5f;
    }

    public class CapsuleCollider : Collider
    {
        public float radius = 0.5f, height = 2f;
        /// <summary>
        /// A capsule is treated as the axis-aligned box that holds it, so its rounded ends overlap
        /// and stop rays where Unity's capsule would not.
        /// </summary>
        internal override Vector3 HalfSize => new Vector3(radius, Math.Max(height * 0.5f, radius), radius);
    }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezePosition = 14, FreezeRotation = 112
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity, centerOfMass;
        public float mass = 1f;
        public bool useGravity = true, isKinematic;
        public RigidbodyConstraints constraints;
        Vector3 force;
        public void AddForce(Vector3 f) => force += f;
        /// <summary>
        /// Empty: bodies here never sleep, whereas in Unity WakeUp wakes a sleeping body.
        /// </summary>
        public void WakeUp() { }

        internal void Step(float dt)
        {
            if (isKinematic) { force = Vector3.zero; return; }
            velocity += (force / mass + (useGravity ? Physics.gravity : Vector3.zero)) * dt;
            force = Vector3.zero;
            if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) velocity.x = 0;
            if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) velocity.y = 0;
            if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) velocity.z = 0;
            if ((constraints & RigidbodyConstraints.FreezeRotation) != 0) angularVelocity = Vector3.zero;
            // Only position is integrated. angularVelocity is never applied to rotation, while
            // Unity turns the body by it.
            transform.position += velocity * dt;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        public float distance;
        public Collider collider;
        public Transform transform => collider.attachedRigidbody ? collider.attachedRigidbody.transform : collider.transform;
    }

    public class Collision { }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void Reset() => touching.Clear();
        /// <summary>An object that goes inactive leaves its contacts at once, so it enters anew when it comes back.</summary>
        internal static void Drop(GameObject g) => touching.RemoveWhere(p => p.Item1.gameObject == g || p.Item2.gameObject == g);

        static List<Collider> LiveColliders() =>
            Engine.components.OfType<Collider>().Where(c => c.Live && !c.transform.root.gameObject.isPrefab).ToList();

        static bool Overlap(Collider a, Collider b)
        {
            Vector3 amin = a.Min, amax = a.Max, bmin = b.Min, bmax = b.Max;
            return amin.x <= bmax.x && bmin.x <= amax.x && amin.y <= bmax.y && bmin.y <= amax.y && amin.z <= bmax.z && bmin.z <= amax.z;
        }

        /// <summary>Moves the bodies, then sends OnTriggerEnter, Stay and Exit.</summary>
        internal static void Step()
        {
            foreach (var rb in Engine.components.OfType<Rigidbody>().Where(r => r.gameObject.activeInHierarchy).ToList())
                rb.Step(Time.fixedDeltaTime);
            var cols = LiveColliders();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider a = cols[i], b = cols[j];
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if ((a.isTrigger || b.isTrigger) && (ra || rb) && (ra == null || ra != rb) && Overlap(a, b)) now.Add((a, b));
                }
            foreach (var p in now) Notify(p, touching.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter");
            // A pair lost to a disabled, inactive or destroyed collider ends without a message.
            foreach (var p in touching.Where(p => !now.Contains(p) && p.Item1.Live && p.Item2.Live).ToList()) Notify(p, "OnTriggerExit");
            touching = now;
        }

        static void Notify((Collider a, Collider b) p, string message)
        {
            void To(Collider self, Collider other)
            {
                if (!self.Live || !other.Live) return;
                var targets = new List<GameObject> { self.gameObject };
                var rb = self.attachedRigidbody;
                if (rb && rb.gameObject != self.gameObject) targets.Add(rb.gameObject);
                foreach (var g in targets)
                    foreach (var mb in g.components.OfType<MonoBehaviour>().ToList())
                        if (Engine.Method(mb.GetType(), message, 1) is var m && m != null && !mb.destroyed)
                            Engine.Invoke(mb, m, new object[] { other });
            }
            To(p.a, p.b);
            To(p.b, p.a);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray.origin, ray.direction, out hitInfo, Mathf.Infinity);
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) => Raycast(origin, direction, out hitInfo, Mathf.Infinity);

        /// <summary>The nearest non-trigger collider the ray enters; colliders that hold the origin are passed over.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            Vector3 d = direction.normalized;
            float best = maxDistance;
            bool found = false;
            float[] o = { origin.x, origin.y, origin.z }, dir = { d.x, d.y, d.z };
            // Trigger colliders are never hit and there is no layer mask. Unity's Raycast hits
            // triggers by default (queriesHitTriggers) and filters by layers.
            foreach (var c in LiveColliders().Where(c => !c.isTrigger))
            {
                Vector3 mn = c.Min, mx = c.Max;
                float[] lo = { mn.x, mn.y, mn.z }, hi = { mx.x, mx.y, mx.z };
                if (Enumerable.Range(0, 3).All(i => o[i] >= lo[i] && o[i] <= hi[i])) continue;
                float tin = float.NegativeInfinity, tout = float.PositiveInfinity;
                int axis = -1;
                for (int i = 0; i < 3; i++)
                {
                    if (Math.Abs(dir[i]) < 1e-8f) { if (o[i] < lo[i] || o[i] > hi[i]) tin = float.PositiveInfinity; continue; }
                    float t1 = (lo[i] - o[i]) / dir[i], t2 = (hi[i] - o[i]) / dir[i];
                    if (t1 > t2) (t1, t2) = (t2, t1);
                    if (t1 > tin) { tin = t1; axis = i; }
                    tout = Math.Min(tout, t2);
                }
                if (axis < 0 || tin > tout || tin < 0 || tin > best) continue;
                best = tin;
                found = true;
                var n = new float[3];
                n[axis] = dir[axis] > 0 ? -1 : 1;
                hitInfo = new RaycastHit { collider = c, distance = tin, point = origin + d * tin, normal = new Vector3(n[0], n[1], n[2]) };
            }
            return found;
        }

        /// <summary>Colliders whose box meets the sphere.</summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius) =>
            LiveColliders().Where(c =>
            {
                Vector3 mn = c.Min, mx = c.Max;
                var closest = new Vector3(Mathf.Clamp(position.x, mn.x, mx.x), Mathf.Clamp(position.y, mn.y, mx.y), Mathf.Clamp(position.z, mn.z, mx.z));
                return (closest - position).sqrMagnitude <= radius * radius;
            }).ToArray();
    }
}
