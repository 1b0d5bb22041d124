// Part of the Unity engine stand-in: colliders and ray tests against axis-aligned boxes, no simulation.
namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity, where Physics.Raycast tests every kind of collider, this stub only tests
    /// BoxColliders, and the RaycastHit it fills carries only the collider, with no point, normal
    /// or distance.
    /// </summary>
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        public Vector3 center = Vector3.zero;
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
    }

    public static class Physics
    {
        // The nearest enabled, active BoxCollider on a layer in the mask, hit within maxDistance.
        // Boxes are axis-aligned (rotation ignored); a ray starting inside one hits it at 0.
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
        {
            hit = default(RaycastHit);
            bool found = false;
            float nearest = 0f;
            foreach (BoxCollider box in Object.Live<BoxCollider>())
            {
                GameObject go = box.gameObject;
                if (!box.enabled || !go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0)
                {
                    continue;
                }
                Vector3 scale = box.transform.lossyScale;
                Vector3 absScale = new Vector3(System.Math.Abs(scale.x), System.Math.Abs(scale.y), System.Math.Abs(scale.z));
                // The box centre offset is scaled but not rotated, so the box only lines up with
                // Unity's result when the transform has no rotation.
                Vector3 center = box.transform.position + Vector3.Scale(box.center, scale);
                Vector3 extents = Vector3.Scale(box.size, absScale) * 0.5f;
                float t;
                if (HitBox(ray, center - extents, center + extents, maxDistance, out t) && (!found || t < nearest))
                {
                    found = true;
                    nearest = t;
                    hit.collider = box;
                }
            }
            return found;
        }

        // Slab test, with t limited to [0, maxDistance].
        static bool HitBox(Ray ray, Vector3 min, Vector3 max, float maxDistance, out float t)
        {
            float tMin = 0f;
            float tMax = maxDistance;
            t = 0f;
            for (int i = 0; i < 3; i++)
            {
                float o = Axis(ray.origin, i);
                float d = Axis(ray.direction, i);
                float lo = Axis(min, i);
                float hi = Axis(max, i);
                if (System.Math.Abs(d) < 1e-8f)
                {
                    if (o < lo || o > hi)
                    {
                        return false;
                    }
                    continue;
                }
                float t1 = (lo - o) / d;
                float t2 = (hi - o) / d;
                if (t1 > t2)
                {
                    float swap = t1;
                    t1 = t2;
                    t2 = swap;
                }
                tMin = System.Math.Max(tMin, t1);
                tMax = System.Math.Min(tMax, t2);
                if (tMin > tMax)
                {
                    return false;
                }
            }
            t = tMin;
            return true;
        }

        static float Axis(Vector3 v, int i)
        {
            return i == 0 ? v.x : (i == 1 ? v.y : v.z);
        }
    }
}
