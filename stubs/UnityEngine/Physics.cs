// Stand-in of the Unity engine (not Unity's code): plain physics. Bodies fall and slide to rest on the collider below them,
// a body at rest turns to the nearest face-down orientation, triggers report the colliders they overlap, rays hit boxes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Rigidbody attachedRigidbody
        {
            get { for (Transform t = transform; t != null; t = t.parent) { var rb = t.gameObject.GetComponent<Rigidbody>(); if (rb) return rb; } return null; }
        }
        internal virtual void Box(out Vector3 min, out Vector3 max) { min = max = transform.position; }
        internal bool live { get { return enabled && !destroyed && gameObject.inScene && gameObject.activeInHierarchy; } }
    }

    /// <summary>An axis-aligned box of the given size around the object's position plus center (rotation is ignored).</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;
        internal override void Box(out Vector3 min, out Vector3 max)
        {
            Vector3 c = transform.position + transform.rotation * center;
            min = c - size / 2f;
            max = c + size / 2f;
        }
    }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public class Rigidbody : Component
    {
        public float mass = 1f;
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public bool useGravity = true;
        public bool isKinematic;
        public int solverIterations = 6;
        public float maxAngularVelocity = 7f;
        internal Vector3 pendingVelocity, pendingAngular;
        internal HashSet<Collider> touching = new HashSet<Collider>();

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { pendingVelocity += Change(force, mode); }
        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) { pendingAngular += Change(torque, mode); }
        Vector3 Change(Vector3 v, ForceMode mode)
        {
            switch (mode)
            {
                case ForceMode.Force: return v / mass * Time.fixedDeltaTime;
                case ForceMode.Acceleration: return v * Time.fixedDeltaTime;
                case ForceMode.Impulse: return v / mass;
                default: return v;
            }
        }
        /// <summary>
        /// Empty here; Unity recomputes the inertia tensor from the attached colliders.
        /// </summary>
        public void ResetInertiaTensor() { }
        internal override void ResetClone(GameObject owner) { base.ResetClone(owner); touching = new HashSet<Collider>(); }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
        public Transform transform { get { return collider.transform; } }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        const float Friction = 0.5f;

        static List<Collider> Colliders() { return Engine.SceneObjects().SelectMany(g => g.GetComponents<Collider>()).Where(c => c.live).ToList(); }

        static bool Overlap(Vector3 amin, Vector3 amax, Vector3 bmin, Vector3 bmax, bool withY)
        {
            return amin.x < bmax.x && amax.x > bmin.x && amin.z < bmax.z && amax.z > bmin.z && (!withY || (amin.y <= bmax.y && amax.y >= bmin.y));
        }

        /// <summary>The nearest enabled collider box the ray meets within maxDistance.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default(RaycastHit);
            float best = maxDistance;
            foreach (Collider c in Colliders())
            {
                c.Box(out Vector3 min, out Vector3 max);
                // tmin starts at 0, so a ray that starts inside a box hits it at distance 0,
                // whereas Unity's Raycast does not detect colliders that contain the ray's origin.
                float tmin = 0f, tmax = best;
                bool hit = true;
                for (int axis = 0; axis < 3 && hit; axis++)
                {
                    float o = axis == 0 ? ray.origin.x : axis == 1 ? ray.origin.y : ray.origin.z;
                    float d = axis == 0 ? ray.direction.x : axis == 1 ? ray.direction.y : ray.direction.z;
                    float lo = axis == 0 ? min.x : axis == 1 ? min.y : min.z;
                    float hi = axis == 0 ? max.x : axis == 1 ? max.y : max.z;
                    if (Math.Abs(d) < 1e-8f) { hit = o >= lo && o <= hi; continue; }
                    float t1 = (lo - o) / d, t2 = (hi - o) / d;
                    tmin = Math.Max(tmin, Math.Min(t1, t2));
                    tmax = Math.Min(tmax, Math.Max(t1, t2));
                    hit = tmin <= tmax;
                }
                if (hit && tmin < best)
                {
                    best = tmin;
                    hitInfo = new RaycastHit { collider = c, distance = tmin, point = ray.origin + ray.direction * tmin };
                }
            }
            return hitInfo.collider != null;
        }

        internal static void Simulate(float dt)
        {
            List<Collider> colliders = Colliders();
            Dictionary<Collider, Rigidbody> owner = colliders.ToDictionary(c => c, c => c.attachedRigidbody);
            foreach (Rigidbody rb in Engine.SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Rigidbody>()).ToList())
            {
                if (rb.isKinematic) { rb.velocity = rb.angularVelocity = rb.pendingVelocity = rb.pendingAngular = Vector3.zero; rb.touching.Clear(); continue; }
                Move(rb, colliders, owner, dt);
            }
            // Only OnTriggerStay is sent here, on each step while the boxes overlap, and only to
            // the trigger's object; Unity also sends OnTriggerEnter and OnTriggerExit.
            foreach (Collider trigger in colliders.Where(c => c.isTrigger))
            {
                Rigidbody own = owner[trigger];
                trigger.Box(out Vector3 tmin, out Vector3 tmax);
                foreach (Collider other in colliders)
                {
                    if (other.isTrigger || !trigger.live || (own != null && owner[other] == own)) continue;
                    other.Box(out Vector3 omin, out Vector3 omax);
                    if (Overlap(tmin, tmax, omin, omax, true)) trigger.gameObject.SendMessage("OnTriggerStay", other, SendMessageOptions.DontRequireReceiver);
                }
            }
        }

        static void Move(Rigidbody rb, List<Collider> colliders, Dictionary<Collider, Rigidbody> owner, float dt)
        {
            rb.velocity += rb.pendingVelocity;
            rb.angularVelocity += rb.pendingAngular;
            rb.pendingVelocity = rb.pendingAngular = Vector3.zero;
            if (rb.angularVelocity.magnitude > rb.maxAngularVelocity) rb.angularVelocity = rb.angularVelocity.normalized * rb.maxAngularVelocity;
            if (rb.useGravity) rb.velocity += gravity * dt;

            var body = new List<(Vector3 min, Vector3 max)>();
            foreach (Collider c in colliders.Where(c => !c.isTrigger && owner[c] == rb))
            {
                c.Box(out Vector3 mn, out Vector3 mx);
                body.Add((mn, mx));
            }
            Transform t = rb.transform;
            if (body.Count == 0) { t.position += rb.velocity * dt; return; }
            float bottom = body.Min(b => b.min.y);
            Vector3 step = rb.velocity * dt;

            // The highest top below the body that it reaches in this step holds it.
            Collider support = null;
            float top = float.NegativeInfinity;
            foreach (Collider other in colliders)
            {
                if (other.isTrigger || owner[other] == rb) continue;
                other.Box(out Vector3 omin, out Vector3 omax);
                bool under = body.Any(b => Overlap(b.min + step, b.max + step, omin, omax, false));
                if (under && omax.y <= bottom + 0.01f && omax.y >= bottom + step.y - 0.01f && omax.y > top) { top = omax.y; support = other; }
            }
            t.position += step;
            var touching = new HashSet<Collider>();
            if (support != null)
            {
                t.position += new Vector3(0, top - (bottom + step.y), 0);
                if (rb.velocity.y < 0) rb.velocity = new Vector3(rb.velocity.x, 0, rb.velocity.z);
                touching.Add(support);
                // Only OnCollisionEnter is sent, and only to the moving body's object; Unity also
                // sends OnCollisionStay and OnCollisionExit, and tells both objects in the
                // contact.
                if (!rb.touching.Contains(support))
                    rb.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = support }, SendMessageOptions.DontRequireReceiver);
                var flat = new Vector3(rb.velocity.x, 0, rb.velocity.z);
                float speed = Math.Max(0f, flat.magnitude - Friction * 9.81f * dt);
                rb.velocity = flat.normalized * speed;
                rb.angularVelocity *= Math.Max(0f, 1f - 4f * dt);
            }
            rb.touching = touching;
            if (rb.angularVelocity.magnitude > 1e-4f)
                t.rotation = Quaternion.AngleAxis(rb.angularVelocity.magnitude * dt * 57.29578f, rb.angularVelocity) * t.rotation;
            if (support != null && rb.velocity.magnitude < 0.05f && rb.angularVelocity.magnitude < 0.5f && (rb.velocity.magnitude > 0f || rb.angularVelocity.magnitude > 0f))
            {
                rb.velocity = rb.angularVelocity = Vector3.zero;
                SnapFaceDown(t);
            }
        }

        /// <summary>Turns the body so the local axis nearest to world up points straight up.</summary>
        static void SnapFaceDown(Transform t)
        {
            Vector3[] axes = { t.forward, -t.forward, t.up, -t.up, t.right, -t.right };
            Vector3 best = axes.OrderByDescending(a => Vector3.Dot(a, Vector3.up)).First();
            t.rotation = Quaternion.FromToRotation(best, Vector3.up) * t.rotation;
        }
    }
}
