// Stand-in for Unity: colliders as boxes along the world axes, raycasts and the character controller.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Behaviour
    {
        /// <summary>The box's width along each world axis, around the object's position.</summary>
        public Vector3 size = new Vector3(0.1f, 0.1f, 0.1f);

        /// <summary>Whether two boxes this far apart, with these sizes added, overlap.</summary>
        internal static bool Overlap(Vector3 d, Vector3 sizes) => Math.Abs(d.x) * 2 < sizes.x && Math.Abs(d.y) * 2 < sizes.y && Math.Abs(d.z) * 2 < sizes.z;

        internal bool Contains(Vector3 point)
        {
            Vector3 d = point - transform.position;
            return Math.Abs(d.x) * 2 <= size.x && Math.Abs(d.y) * 2 <= size.y && Math.Abs(d.z) * 2 <= size.z;
        }

        /// <summary>Where the ray enters the box, or -1 where it misses.</summary>
        internal float Entry(Vector3 origin, Vector3 direction)
        {
            float[] o = { origin.x, origin.y, origin.z }, d = { direction.x, direction.y, direction.z };
            Vector3 c = transform.position;
            float[] min = { c.x - size.x / 2, c.y - size.y / 2, c.z - size.z / 2 }, max = { c.x + size.x / 2, c.y + size.y / 2, c.z + size.z / 2 };
            float near = 0, far = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-9f)
                {
                    if (o[i] < min[i] || o[i] > max[i]) return -1;
                    continue;
                }
                float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near <= far ? near : -1;
        }
    }

    public class MeshCollider : Collider
    {
    }

    public class CharacterController : Collider
    {
        public void Move(Vector3 motion)
        {
            if (enabled) transform.position += motion;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
    }

    public static class Physics
    {
        /// <summary>The nearest enabled collider on an active object that the ray enters within maxDistance,
        /// skipping one that holds the origin.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
        {
            hit = new RaycastHit();
            direction = direction.normalized;
            float best = float.MaxValue;
            foreach (Collider c in EngineHost.Colliders())
            {
                if (!c.enabled || !c.gameObject.activeInHierarchy || c.Contains(origin)) continue;
                float t = c.Entry(origin, direction);
                if (t >= 0 && t <= maxDistance && t < best)
                {
                    best = t;
                    hit.collider = c;
                    hit.point = origin + direction * t;
                }
            }
            return hit.collider != null;
        }
    }
}
