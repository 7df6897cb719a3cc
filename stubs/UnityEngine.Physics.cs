// Stand-in for the Unity engine's physics (Unity 4 names), plain: Rigidbody integrated each fixed
// step, axis-aligned box colliders with isTrigger and layers, trigger and collision
// messages, a body that rests on what it hits and slows to a stop, Raycast and SphereCast.
// Not PhysX; rotation of colliders is ignored.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public float drag, angularDrag = 0.05f, mass = 1f;
        public bool isKinematic;
        internal Vector3 force;
        public void AddForce(Vector3 f) => force += f;
    }

    public class Collider : Component
    {
        public bool isTrigger, enabled = true;
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
        internal virtual Vector3 Half => Vector3.zero;
        internal Vector3 Min => transform.position - Half;
        internal Vector3 Max => transform.position + Half;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal override Vector3 Half
        {
            // The box is always centred on the transform's position, because this stub has no
            // center offset, unlike Unity's BoxCollider.
            get { var s = transform.lossyScale; return new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)) * 0.5f; }
        }
    }

    public class Collision
    {
        public Collider collider;
        public Transform transform => collider.attachedRigidbody != null ? collider.attachedRigidbody.transform : collider.transform;
    }

    public struct RaycastHit
    {
        public float distance;
        public Collider collider;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        /// <summary>How fast a body resting on a surface loses its sliding speed, in m/s².</summary>
        public static float friction = 6f;
        static HashSet<(Component, Collider)> triggers = new HashSet<(Component, Collider)>(), touching = new HashSet<(Component, Collider)>();

        static List<Collider> Colliders() => Engine.SceneObjects().Where(g => g.activeInHierarchy)
            .SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled && !c.destroyed).ToList();

        internal static void Clear() { triggers.Clear(); touching.Clear(); }

        internal static void Step()
        {
            float dt = Time.fixedDeltaTime;
            var all = Colliders();
            var newTriggers = new HashSet<(Component, Collider)>();
            var newTouching = new HashSet<(Component, Collider)>();
            var bodies = Engine.SceneObjects().Where(g => g.activeInHierarchy)
                .Select(g => g.GetComponent<Rigidbody>()).Where(r => r != null).ToList();
            foreach (var rb in bodies)
            {
                var t = rb.transform;
                if (!rb.isKinematic)
                {
                    // Gravity is applied to every non-kinematic body here, while Unity's Rigidbody
                    // applies it only when useGravity is true, which is its default.
                    rb.velocity += (gravity + rb.force / rb.mass) * dt;
                    rb.velocity *= Mathf.Clamp01(1 - rb.drag * dt);
                    rb.angularVelocity *= Mathf.Clamp01(1 - rb.angularDrag * dt);
                    if (rb.angularVelocity.sqrMagnitude > 0)
                        t.rotation = (Quaternion.AngleAxis(rb.angularVelocity.magnitude * dt * Mathf.Rad2Deg, rb.angularVelocity) * t.rotation).Normalized();
                    t.position += rb.velocity * dt;
                }
                var moved = rb.isKinematic ? Vector3.zero : rb.velocity * dt;
                rb.force = Vector3.zero;
                var own = all.Where(c => c.attachedRigidbody == rb).ToList();
                foreach (var other in all.Where(c => c.attachedRigidbody != rb))
                    foreach (var mine in own)
                    {
                        if (!Overlap(mine, other)) continue;
                        // Trigger and contact pairs are stored with the moving body as the
                        // receiver. Dispatch therefore sends enter, stay and exit messages only to
                        // the body's GameObject, while Unity also sends them to the other
                        // collider's GameObject.
                        if (mine.isTrigger || other.isTrigger) { newTriggers.Add((rb, other)); break; }
                        if (rb.isKinematic) continue;
                        Resolve(rb, mine, other, moved, dt);
                        newTouching.Add((rb, other));
                        break;
                    }
            }
            Dispatch(triggers, newTriggers, "OnTriggerEnter", "OnTriggerStay", "OnTriggerExit", p => p.Item2);
            Dispatch(touching, newTouching, "OnCollisionEnter", "OnCollisionStay", "OnCollisionExit",
                p => new Collision { collider = p.Item2 });
            triggers = newTriggers;
            touching = newTouching;
        }

        static void Dispatch(HashSet<(Component, Collider)> before, HashSet<(Component, Collider)> now,
            string enter, string stay, string exit, Func<(Component, Collider), object> arg)
        {
            foreach (var p in now)
                Send(p.Item1, before.Contains(p) ? stay : enter, arg(p));
            foreach (var p in before.Where(p => !now.Contains(p)).ToList())
                if (!p.Item1.destroyed && !p.Item2.destroyed) Send(p.Item1, exit, arg(p));
        }

        static void Send(Component body, string message, object arg)
        {
            if (!body.destroyed && body.gameObject.activeInHierarchy)
                Engine.Guard(() => Messages.Send(body.gameObject, message, arg, true));
        }

        static bool Overlap(Collider a, Collider b)
        {
            Vector3 amin = a.Min, amax = a.Max, bmin = b.Min, bmax = b.Max;
            return amin.x <= bmax.x && amax.x >= bmin.x && amin.y <= bmax.y && amax.y >= bmin.y && amin.z <= bmax.z && amax.z >= bmin.z;
        }

        // Pushes the body out through the face it came in by (else along the least overlap),
        // takes away the speed into the surface and, on a surface below it, slows its sliding
        // to a stop.
        static void Resolve(Rigidbody rb, Collider mine, Collider other, Vector3 moved, float dt)
        {
            Vector3 amin = mine.Min, amax = mine.Max, bmin = other.Min, bmax = other.Max, pmin = amin - moved, pmax = amax - moved;
            float[] push = { bmax.x - amin.x, amax.x - bmin.x, bmax.y - amin.y, amax.y - bmin.y, bmax.z - amin.z, amax.z - bmin.z };
            bool[] before = { pmin.x >= bmax.x - 1e-4f, pmax.x <= bmin.x + 1e-4f, pmin.y >= bmax.y - 1e-4f,
                              pmax.y <= bmin.y + 1e-4f, pmin.z >= bmax.z - 1e-4f, pmax.z <= bmin.z + 1e-4f };
            int k = -1;
            for (int i = 0; i < 6; i++)
                if ((before.Any(b => b) ? before[i] : true) && (k < 0 || push[i] < push[k])) k = i;
            var n = k switch { 0 => Vector3.right, 1 => -Vector3.right, 2 => Vector3.up, 3 => Vector3.down, 4 => Vector3.forward, _ => -Vector3.forward };
            rb.transform.position += n * push[k];
            float into = Vector3.Dot(rb.velocity, n);
            if (into < 0) rb.velocity -= n * into;
            if (k == 2)
            {
                var slide = new Vector3(rb.velocity.x, 0, rb.velocity.z);
                float s = slide.magnitude, slower = Math.Max(0, s - friction * dt);
                rb.velocity = s > 0 ? slide * (slower / s) + new Vector3(0, rb.velocity.y, 0) : new Vector3(0, rb.velocity.y, 0);
                if (rb.velocity.magnitude < 0.05f) rb.velocity = Vector3.zero;
                rb.angularVelocity *= 0.9f;
            }
        }

        /// <summary>
        /// A collider that already contains the origin is hit at distance 0 here, because near
        /// starts at 0. Unity's Raycast and SphereCast do not report colliders the cast starts
        /// inside. The hit also carries only distance and collider, with no point or normal as in
        /// Unity.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask) =>
            Cast(origin, 0f, direction, out hit, maxDistance, layerMask);

        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask) =>
            Cast(origin, radius, direction, out hit, maxDistance, layerMask);

        // A ray against each collider's box grown by the radius; the nearest hit wins.
        static bool Cast(Vector3 o, float radius, Vector3 dir, out RaycastHit hit, float max, int mask)
        {
            hit = new RaycastHit { distance = float.PositiveInfinity };
            dir = dir.normalized;
            var r = new Vector3(radius, radius, radius);
            foreach (var c in Colliders().Where(c => ((1 << c.gameObject.layer) & mask) != 0))
            {
                Vector3 min = c.Min - r, max2 = c.Max + r;
                float near = 0f, far = max;
                float[] oo = { o.x, o.y, o.z }, dd = { dir.x, dir.y, dir.z }, lo = { min.x, min.y, min.z }, hi = { max2.x, max2.y, max2.z };
                bool miss = false;
                for (int i = 0; i < 3 && !miss; i++)
                {
                    if (Math.Abs(dd[i]) < 1e-9) { miss = oo[i] < lo[i] || oo[i] > hi[i]; continue; }
                    float t1 = (lo[i] - oo[i]) / dd[i], t2 = (hi[i] - oo[i]) / dd[i];
                    near = Math.Max(near, Math.Min(t1, t2)); far = Math.Min(far, Math.Max(t1, t2));
                    miss = near > far;
                }
                if (!miss && near < hit.distance) hit = new RaycastHit { distance = near, collider = c };
            }
            if (hit.collider != null) return true;
            hit.distance = 0f;
            return false;
        }
    }
}
