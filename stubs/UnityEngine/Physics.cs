// Stand-in for the Unity engine: ray casts against box and sphere colliders, in each collider's local space.
using System.Linq;
using M = System.MathF;

namespace UnityEngine
{
    /// <summary>
    /// Only the collider, point and distance are filled in this stub; Unity's RaycastHit also
    /// reports the surface normal and other data.
    /// </summary>
    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
        public Transform transform => collider?.transform;
    }

    public abstract class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        // Distance along the ray (local space) to the surface, or null; a ray from inside hits nothing.
        internal abstract float? Intersect(Vector3 o, Vector3 d);
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        internal override float? Intersect(Vector3 o, Vector3 d)
        {
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, cs = { center.x, center.y, center.z }, ss = { size.x, size.y, size.z };
            for (int i = 0; i < 3; i++)
            {
                float lo = cs[i] - ss[i] / 2, hi = cs[i] + ss[i] / 2;
                if (M.Abs(ds[i]) < 1e-9f)
                {
                    if (os[i] < lo || os[i] > hi) return null;
                    continue;
                }
                float a = (lo - os[i]) / ds[i], b = (hi - os[i]) / ds[i];
                near = M.Max(near, M.Min(a, b));
                far = M.Min(far, M.Max(a, b));
            }
            return near >= 0 && near <= far ? near : (float?)null;
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;

        /// <summary>
        /// Testing in the collider's local space turns the sphere into an ellipsoid under
        /// non-uniform scale, whereas Unity keeps it a sphere and scales the radius by the largest
        /// scale axis.
        /// </summary>
        internal override float? Intersect(Vector3 o, Vector3 d)
        {
            Vector3 oc = o - center;
            float a = Vector3.Dot(d, d), b = 2 * Vector3.Dot(oc, d), c = Vector3.Dot(oc, oc) - radius * radius;
            float disc = b * b - 4 * a * c;
            if (disc < 0) return null;
            float t = (-b - M.Sqrt(disc)) / (2 * a);
            return t >= 0 ? t : (float?)null;
        }
    }

    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            Vector3 dir = direction.normalized;
            float best = maxDistance;
            foreach (GameObject go in EngineHost.objects.Where(g => g.activeInHierarchy))
            {
                foreach (Collider c in go.components.OfType<Collider>().Where(c => c.enabled))
                {
                    float? t = c.Intersect(c.transform.InverseTransformPoint(origin), c.transform.InverseTransformVector(dir));
                    if (t <= best)
                    {
                        best = t.Value;
                        hitInfo = new RaycastHit { collider = c, point = origin + dir * best, distance = best };
                    }
                }
            }
            return hitInfo.collider != null;
        }
    }
}
