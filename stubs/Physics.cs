// Stands in for the Unity engine's physics so that this project's scripts run without it: every
// collider is an axis-aligned box (its transform's position, its scale through the parents); casts
// and a simple step of rigid bodies run against those boxes. It is a plain stand-in, not Unity.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
        /// <summary>
        /// Unity's box collider bounds follow the collider's own size and centre and enclose a
        /// rotated box. Here rotation and those settings are ignored.
        /// </summary>
        public Bounds bounds => new Bounds(transform.position, transform.lossyScale);
        internal bool Live => !destroyed && gameObject.activeInHierarchy;
    }

    public class BoxCollider : Collider { }

    /// <summary>Cast against as its box, like every collider here.</summary>
    public class MeshCollider : Collider { }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;
        public Vector3 position { get => transform.position; set => transform.position = value; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point, normal;
        public float distance;
        /// <summary>From 0 to 1 across the face hit.</summary>
        public Vector2 textureCoord;
        public Transform transform => collider?.transform;
    }

    public static class LayerMask
    {
        static readonly string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

        /// <summary>
        /// Only the built-in layer names are known here, so a layer added in the project settings
        /// gives no bit, unlike Unity.
        /// </summary>
        public static int GetMask(params string[] layerNames)
            => layerNames.Select(n => System.Array.IndexOf(builtIn, n)).Where(i => i >= 0).Aggregate(0, (mask, i) => mask | 1 << i);
    }

    public static class Physics
    {
        /// <summary>Every layer but Ignore Raycast, as in Unity.</summary>
        public const int DefaultRaycastLayers = ~(1 << 2);
        const float gravity = -9.81f, skin = 1e-4f;
        static HashSet<(Collider trigger, Collider body)> contacts = new HashSet<(Collider, Collider)>();

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
            => Cast(origin, direction.normalized, 0, maxDistance, layerMask, out hitInfo);

        public static bool SphereCast(Ray ray, float radius, float maxDistance, int layerMask)
            => Cast(ray.origin, ray.direction, radius, maxDistance, layerMask, out _);

        static IEnumerable<Collider> Colliders() => Object.FindObjectsOfType<Collider>();

        /// <summary>The nearest box that the ray (or the sphere, as the box grown by its radius) meets; a box
        /// that the cast starts inside is passed over.</summary>
        static bool Cast(Vector3 origin, Vector3 dir, float radius, float maxDistance, int layerMask, out RaycastHit hit)
        {
            hit = default;
            float best = maxDistance;
            foreach (Collider c in Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) { continue; }
                Vector3 min = c.bounds.min - Vector3.one * radius, max = c.bounds.max + Vector3.one * radius;
                float near = float.NegativeInfinity, far = float.PositiveInfinity;
                int axis = -1;
                bool inside = true;
                for (int i = 0; i < 3; i++)
                {
                    inside &= origin[i] > min[i] && origin[i] < max[i];
                    if (dir[i] == 0)
                    {
                        if (origin[i] < min[i] || origin[i] > max[i]) { far = -1; }
                        continue;
                    }
                    float t1 = (min[i] - origin[i]) / dir[i], t2 = (max[i] - origin[i]) / dir[i];
                    if (System.Math.Min(t1, t2) > near) { near = System.Math.Min(t1, t2); axis = i; }
                    far = System.Math.Min(far, System.Math.Max(t1, t2));
                }
                if (inside || axis < 0 || near > far || near < 0 || near > best) { continue; }
                best = near;
                Vector3 normal = Vector3.zero, point = origin + dir * near;
                normal[axis] = dir[axis] > 0 ? -1 : 1;
                int u = axis == 0 ? 2 : 0, v = axis == 1 ? 2 : 1;
                Bounds b = c.bounds;
                // Unity fills textureCoord only for a MeshCollider, from its mesh UVs, and gives
                // zero otherwise. Here every box gets one from where the point lies on the face it
                // hit.
                hit = new RaycastHit
                {
                    collider = c, point = point, normal = normal, distance = near,
                    textureCoord = new Vector2(Mathf.Clamp((point[u] - b.min[u]) / (2 * b.extents[u]), 0, 1), Mathf.Clamp((point[v] - b.min[v]) / (2 * b.extents[v]), 0, 1)),
                };
            }
            return hit.collider != null;
        }

        static bool Overlap(Bounds a, Bounds b)
        {
            for (int i = 0; i < 3; i++)
            {
                if (a.min[i] >= b.max[i] - skin || a.max[i] <= b.min[i] + skin) { return false; }
            }
            return true;
        }

        /// <summary>Moves each body by its velocity, one axis at a time, stopped by the solid boxes that
        /// it did not already overlap; then tells the trigger contacts that began, go on and ended.</summary>
        internal static void Step(float dt)
        {
            Collider[] all = Colliders().ToArray();
            var now = new HashSet<(Collider, Collider)>();
            foreach (Rigidbody rb in Object.FindObjectsOfType<Rigidbody>())
            {
                Collider own = rb.GetComponent<Collider>();
                if (own == null || own.isTrigger) { continue; }
                if (rb.useGravity) { rb.velocity.y += gravity * dt; }
                Vector3 extents = own.bounds.extents;
                for (int axis = 0; axis < 3; axis++)
                {
                    Vector3 from = rb.position, to = from;
                    to[axis] += rb.velocity[axis] * dt;
                    if (to[axis] == from[axis]) { continue; }
                    foreach (Collider c in all.Where(c => !c.isTrigger && c.gameObject != rb.gameObject))
                    {
                        if (Overlap(new Bounds(to, extents * 2), c.bounds) && !Overlap(new Bounds(from, extents * 2), c.bounds))
                        {
                            to[axis] = rb.velocity[axis] > 0 ? c.bounds.min[axis] - extents[axis] : c.bounds.max[axis] + extents[axis];
                            rb.velocity[axis] = 0;
                        }
                    }
                    rb.position = to;
                }
                foreach (Collider trigger in all.Where(c => c.isTrigger && c.gameObject != rb.gameObject && Overlap(own.bounds, c.bounds)))
                {
                    now.Add((trigger, own));
                }
            }
            foreach (var pair in now) { Tell(pair, contacts.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter"); }
            foreach (var pair in contacts.Where(p => !now.Contains(p) && p.trigger.Live && p.body.Live).ToList()) { Tell(pair, "OnTriggerExit"); }
            contacts = now;
        }

        static void Tell((Collider trigger, Collider body) pair, string message)
        {
            Engine.Send(pair.trigger.gameObject, message, pair.body);
            Engine.Send(pair.body.gameObject, message, pair.trigger);
        }

        internal static void Clear() => contacts.Clear();
    }
}
