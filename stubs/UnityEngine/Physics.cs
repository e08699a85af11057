// Stand-in for Unity's physics and cameras, plain: colliders are axis-aligned boxes built from
// position, centre, size and scale; rays hit the nearest enabled collider of an active object; a
// CharacterController stands on the ground at y = 0; cameras are perspective views from their
// transform.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [Flags]
    public enum CollisionFlags
    {
        None = 0,
        Below = 4
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
        public Vector3 point;
        public Transform transform => collider == null ? null : collider.transform;
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 center;

        /// <summary>Half size of the box before scaling.</summary>
        internal virtual Vector3 Extents => Vector3.zero;

        internal Vector3 Center => transform.TransformPoint(center);

        internal void Box(out Vector3 min, out Vector3 max)
        {
            var s = transform.lossyScale;
            // Rotation is ignored, so boxes stay axis-aligned, whereas Unity turns a BoxCollider
            // with its transform.
            var e = Vector3.Scale(Extents, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
            min = Center - e;
            max = Center + e;
        }

        internal bool Overlaps(Collider other)
        {
            Box(out var a0, out var a1);
            other.Box(out var b0, out var b1);
            return a0.x <= b1.x && b0.x <= a1.x && a0.y <= b1.y && b0.y <= a1.y && a0.z <= b1.z && b0.z <= a1.z;
        }

        /// <summary>Distance along the ray to the box, or -1 when it misses or starts inside.</summary>
        internal float Intersect(Vector3 origin, Vector3 direction)
        {
            Box(out var min, out var max);
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            for (int axis = 0; axis < 3; axis++)
            {
                float o = axis == 0 ? origin.x : axis == 1 ? origin.y : origin.z;
                float d = axis == 0 ? direction.x : axis == 1 ? direction.y : direction.z;
                float lo = axis == 0 ? min.x : axis == 1 ? min.y : min.z;
                float hi = axis == 0 ? max.x : axis == 1 ? max.y : max.z;
                if (Math.Abs(d) < 1e-8f)
                {
                    if (o < lo || o > hi)
                        return -1;
                    continue;
                }
                float t1 = (lo - o) / d, t2 = (hi - o) / d;
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near <= far && near >= 0 ? near : -1;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal override Vector3 Extents => size / 2;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        /// <summary>
        /// A sphere is treated as the cube around it, so rays can hit corners here that Unity's
        /// round SphereCollider would miss.
        /// </summary>
        internal override Vector3 Extents => Vector3.one * radius;
    }

    public class CharacterController : Collider
    {
        public float height = 2, radius = 0.5f;
        public bool isGrounded { get; private set; }

        internal override Vector3 Extents => new Vector3(radius, height / 2, radius);

        public CollisionFlags Move(Vector3 motion)
        {
            var p = transform.position + motion;
            // The ground is the plane y = 0 under the transform's position, and no collider stops
            // the move, unlike Unity, which slides the capsule against colliders in the scene.
            isGrounded = p.y <= 0;
            if (isGrounded)
                p.y = 0;
            transform.position = p;
            return isGrounded ? CollisionFlags.Below : CollisionFlags.None;
        }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        internal static List<Collider> Enabled() =>
            Host.Live.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled && !c.destroyed).ToList();

        static IEnumerable<RaycastHit> Hits(Vector3 origin, Vector3 direction, float distance)
        {
            direction = direction.normalized;
            foreach (var c in Enabled())
            {
                float t = c.Intersect(origin, direction);
                if (t >= 0 && t <= distance)
                    yield return new RaycastHit { collider = c, distance = t, point = origin + direction * t };
            }
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
        {
            hitInfo = Hits(origin, direction, distance).OrderBy(h => h.distance).FirstOrDefault();
            return hitInfo.collider != null;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float distance) => Raycast(origin, direction, out _, distance);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) => Raycast(ray.origin, ray.direction, out hitInfo, distance);

        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance) =>
            Hits(origin, direction, distance).OrderBy(h => h.distance).ToArray();

        public static bool Linecast(Vector3 start, Vector3 end) => Linecast(start, end, out _);
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo) => Raycast(start, end - start, out hitInfo, (end - start).magnitude);

        public static Collider[] OverlapSphere(Vector3 position, float radius) => Enabled().Where(c =>
        {
            c.Box(out var min, out var max);
            var closest = new Vector3(Mathf.Clamp(position.x, min.x, max.x), Mathf.Clamp(position.y, min.y, max.y), Mathf.Clamp(position.z, min.z, max.z));
            return (closest - position).sqrMagnitude <= radius * radius;
        }).ToArray();
    }

    public sealed class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        Vector3? destination;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        void Update()
        {
            if (destination == null)
                return;
            var to = destination.Value - transform.position;
            float step = speed * Time.deltaTime;
            // The agent walks straight at constant speed through anything, where Unity plans a
            // path over the baked NavMesh and accelerates.
            transform.position = to.magnitude <= step ? destination.Value : transform.position + to.normalized * step;
        }
    }

    public sealed class Camera : Behaviour
    {
        public float fieldOfView = 60, depth;

        public static Camera main => Enabled().FirstOrDefault(c => c.tag == "MainCamera");

        /// <summary>Enabled cameras of active objects, the deepest first.</summary>
        internal static List<Camera> Enabled() =>
            Host.Live.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Camera>())
                .Where(c => c.enabled && !c.destroyed).OrderByDescending(c => c.depth).ToList();

        float TanHalf => (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
        float Aspect => (float)Screen.width / Screen.height;

        Vector3 Local(Vector3 screen) =>
            new Vector3((screen.x / Screen.width * 2 - 1) * TanHalf * Aspect, (screen.y / Screen.height * 2 - 1) * TanHalf, 1);

        /// <summary>
        /// The ray starts at the camera position, where Unity starts it on the near clip plane.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 position) => new Ray(transform.position, transform.rotation * Local(position));

        public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position + transform.rotation * (Local(position) * position.z);

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            if (local.z <= 1e-6f)
                return new Vector3(-1, -1, local.z);
            return new Vector3((local.x / (local.z * TanHalf * Aspect) + 1) / 2 * Screen.width,
                               (local.y / (local.z * TanHalf) + 1) / 2 * Screen.height, local.z);
        }
    }
}
