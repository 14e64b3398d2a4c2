// Unity engine stand-in: colliders hold their shape and there is no physics world: Physics.Raycast misses, a box collider's own Raycast hits its box.
namespace UnityEngine
{
    public struct RaycastHit
    {
        public Vector3 point;
    }

    public struct LayerMask
    {
        static readonly string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

        /// <summary>
        /// Only the six built-in names resolve here; Unity's GetMask also resolves layer names set
        /// in the project.
        /// </summary>
        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string n in layerNames)
            {
                int i = System.Array.IndexOf(builtIn, n);
                if (n != "" && i >= 0) mask |= 1 << i;
            }
            return mask;
        }
    }

    public static class Physics
    {
        /// <summary>
        /// Unity tests the ray against colliders in the scene on the layers in layerMask; this stub
        /// never hits.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) { hitInfo = default; return false; }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);

        /// <summary>
        /// A MeshCollider never hits here, while in Unity it is hit on its mesh.
        /// </summary>
        public virtual bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { hitInfo = default; return false; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        /// <summary>
        /// Unity gives the world-space box that encloses the rotated collider; this stub scales the
        /// size but ignores rotation.
        /// </summary>
        public override Bounds bounds => new Bounds(transform.TransformPoint(center), Vector3.Scale(size, transform.lossyScale));

        //! The ray in the box's local space, clipped by its three slabs
        public override bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            Vector3 o = transform.InverseTransformPoint(ray.origin), d = transform.InverseTransformPoint(ray.origin + ray.direction) - o;
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, lo = { center.x - size.x / 2f, center.y - size.y / 2f, center.z - size.z / 2f };
            float[] hi = { lo[0] + size.x, lo[1] + size.y, lo[2] + size.z };
            float tMin = 0f, tMax = maxDistance;
            for (int i = 0; i < 3; i++)
            {
                if (ds[i] == 0f) { if (os[i] < lo[i] || os[i] > hi[i]) return false; continue; }
                float t1 = (lo[i] - os[i]) / ds[i], t2 = (hi[i] - os[i]) / ds[i];
                tMin = System.Math.Max(tMin, System.Math.Min(t1, t2));
                tMax = System.Math.Min(tMax, System.Math.Max(t1, t2));
                if (tMin > tMax) return false;
            }
            hitInfo.point = ray.GetPoint(tMin);
            return true;
        }
    }

    public class MeshCollider : Collider {}

    public class Collider2D : Behaviour {}
}
