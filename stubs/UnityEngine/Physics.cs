// Stand-in for the Unity engine's physics and camera (UnityEngine): a plain integration of
// rigidbodies, axis-aligned box colliders that send trigger and collision messages, Raycast, and
// Camera.ScreenPointToRay. Not PhysX: no gravity, no rotation of boxes, no collision response.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyInterpolation { None, Interpolate, Extrapolate }

    public class Rigidbody : Component
    {
        internal Vector3 force;
        public Vector3 velocity { get; set; }
        public float mass { get; set; } = 1;
        public float drag { get; set; }
        public bool isKinematic { get; set; }
        public Vector3 centerOfMass { get; set; }
        public RigidbodyInterpolation interpolation { get; set; }
        public void AddForce(Vector3 f) => force += f;

        internal void Integrate(float dt)
        {
            if (!isKinematic)
            {
                velocity += force / mass * dt;
                velocity *= Math.Max(0, 1 - drag * dt);
                transform.position += velocity * dt;
            }
            force = Vector3.zero;
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; !(t is null); t = t.parent)
                {
                    Rigidbody rb = t.gameObject.GetComponent<Rigidbody>();
                    if (!(rb is null)) return rb;
                }
                return null;
            }
        }
        internal virtual (Vector3 min, Vector3 max) Bounds => (transform.position, transform.position);
    }

    /// <summary>An axis-aligned box: the object's scale sizes it, its rotation is left out.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        internal override (Vector3 min, Vector3 max) Bounds
        {
            get
            {
                Vector3 scale = Vector3.one;
                for (Transform t = transform; !(t is null); t = t.parent) scale = Vector3.Scale(scale, t.localScale);
                Vector3 c = transform.position + Vector3.Scale(center, scale);
                Vector3 half = Vector3.Scale(size, scale) / 2;
                half = new Vector3(Math.Abs(half.x), Math.Abs(half.y), Math.Abs(half.z));
                return (c - half, c + half);
            }
        }
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
        public ContactPoint[] contacts { get; internal set; }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void Reset() => touching.Clear();

        static IEnumerable<Collider> Colliders() =>
            EngineHost.objects.Where(o => o.Live).SelectMany(o => o.components.OfType<Collider>()).Where(c => c.enabled && !c.destroyed).ToList();

        /// <summary>One fixed step: rigidbodies move, then overlapping boxes send their messages.</summary>
        internal static void Step(float dt)
        {
            foreach (Rigidbody rb in EngineHost.objects.Where(o => o.Live).SelectMany(o => o.components.OfType<Rigidbody>()).ToList())
                rb.Integrate(dt);
            List<Collider> all = Colliders().ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    Rigidbody ra = a.attachedRigidbody, rbB = b.attachedRigidbody;
                    if ((ra is null && rbB is null) || (!(ra is null) && ra == rbB)) continue;
                    if (!a.isTrigger && !b.isTrigger && (ra is null || ra.isKinematic) && (rbB is null || rbB.isKinematic) && !touching.Contains((a, b))) continue;
                    if (Overlap(a.Bounds, b.Bounds)) now.Add((a, b));
                }
            // Only OnCollisionEnter is ever sent, unlike Unity, which also sends OnCollisionStay
            // and OnCollisionExit.
            foreach (var pair in now)
            {
                bool trigger = pair.Item1.isTrigger || pair.Item2.isTrigger;
                if (touching.Contains(pair))
                {
                    if (trigger) Tell(pair.Item1, pair.Item2, "OnTriggerStay");
                }
                else if (trigger) Tell(pair.Item1, pair.Item2, "OnTriggerEnter");
                else Tell(pair.Item1, pair.Item2, "OnCollisionEnter");
            }
            foreach (var pair in touching.Where(p => !now.Contains(p)).ToList())
                if ((pair.Item1.isTrigger || pair.Item2.isTrigger) && pair.Item1.gameObject.Live && pair.Item2.gameObject.Live)
                    Tell(pair.Item1, pair.Item2, "OnTriggerExit");
            touching.Clear();
            touching.UnionWith(now);
        }

        static bool Overlap((Vector3 min, Vector3 max) a, (Vector3 min, Vector3 max) b) =>
            a.min.x <= b.max.x && a.max.x >= b.min.x && a.min.y <= b.max.y && a.max.y >= b.min.y && a.min.z <= b.max.z && a.max.z >= b.min.z;

        /// <summary>Each side hears of the other: its own object, and its rigidbody's if that is another.</summary>
        static void Tell(Collider a, Collider b, string message)
        {
            Send(a, b, message);
            Send(b, a, message);
        }

        static void Send(Collider self, Collider other, string message)
        {
            object arg = other;
            if (message == "OnCollisionEnter")
            {
                var (amin, amax) = self.Bounds;
                var (bmin, bmax) = other.Bounds;
                Vector3 lo = new Vector3(Math.Max(amin.x, bmin.x), Math.Max(amin.y, bmin.y), Math.Max(amin.z, bmin.z));
                Vector3 hi = new Vector3(Math.Min(amax.x, bmax.x), Math.Min(amax.y, bmax.y), Math.Min(amax.z, bmax.z));
                arg = new Collision { collider = other, contacts = new[] { new ContactPoint { point = (lo + hi) / 2 } } };
            }
            EngineHost.SendToObject(self.gameObject, message, arg);
            Rigidbody rb = self.attachedRigidbody;
            if (!(rb is null) && rb.gameObject != self.gameObject) EngineHost.SendToObject(rb.gameObject, message, arg);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            float best = maxDistance;
            foreach (Collider c in Colliders())
            {
                var (min, max) = c.Bounds;
                // near starts at 0, so a ray whose origin lies inside a box hits that box. Unity's
                // Raycast does not detect colliders that contain the ray's origin.
                float near = 0, far = best;
                bool hit = true;
                for (int axis = 0; axis < 3 && hit; axis++)
                {
                    float o = axis == 0 ? ray.origin.x : axis == 1 ? ray.origin.y : ray.origin.z;
                    float d = axis == 0 ? ray.direction.x : axis == 1 ? ray.direction.y : ray.direction.z;
                    float lo = axis == 0 ? min.x : axis == 1 ? min.y : min.z;
                    float hi = axis == 0 ? max.x : axis == 1 ? max.y : max.z;
                    if (Math.Abs(d) < 1e-8f) { hit = o >= lo && o <= hi; continue; }
                    float t1 = (lo - o) / d, t2 = (hi - o) / d;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                    hit = near <= far;
                }
                if (hit && near <= best && (hitInfo.collider is null || near < best))
                {
                    best = near;
                    hitInfo = new RaycastHit { collider = c };
                }
            }
            return !(hitInfo.collider is null);
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60;
        public float near { get; set; } = 0.3f;

        /// <summary>The enabled camera on the live object tagged MainCamera.</summary>
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => !(c is null) && c.enabled);

        /// <summary>A ray from the camera through a screen point (pixels, origin bottom left).</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            float tan = (float)Math.Tan(fieldOfView * Math.PI / 360);
            float aspect = (float)Screen.width / Screen.height;
            var local = new Vector3((2 * position.x / Screen.width - 1) * tan * aspect, (2 * position.y / Screen.height - 1) * tan, 1);
            // The ray starts at the camera's own position, unlike Unity, where the origin lies on
            // the near clip plane. The near property is not used.
            return new Ray(transform.position, transform.rotation * local);
        }
    }
}
