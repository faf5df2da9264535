// Stand-in for Unity's physics types: Collider, BoxCollider, MeshCollider, Rigidbody, Ray, RaycastHit, Physics, LayerMask (no engine; see README).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        internal virtual Bounds Local
        {
            // A collider of this base type has zero-size bounds at its object's origin here,
            // whereas Unity uses the collider's own shape.
            get { return new Bounds(); }
        }

        public Bounds bounds
        {
            get { return Physics.World(transform, Local); }
        }
    }

    public sealed class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        internal override Bounds Local
        {
            get { return new Bounds(center, size); }
        }
    }

    public sealed class MeshCollider : Collider
    {
        public Mesh sharedMesh { get; set; }
        public bool convex { get; set; }

        internal override Bounds Local
        {
            get { return sharedMesh != null ? sharedMesh.bounds : new Bounds(); }
        }
    }

    public sealed class Rigidbody : Component
    {
        public bool useGravity { get; set; } = true;
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
    }

    public struct Ray
    {
        Vector3 o, d;

        public Ray(Vector3 origin, Vector3 direction)
        {
            o = origin;
            d = direction.normalized;
        }

        public Vector3 origin { get { return o; } set { o = value; } }
        public Vector3 direction { get { return d; } set { d = value.normalized; } }

        public Vector3 GetPoint(float distance)
        {
            return o + d * distance;
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
    }

    public struct LayerMask
    {
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

        public static int NameToLayer(string layerName)
        {
            // Only these built-in names resolve, so a user-defined layer gives -1 here, whereas
            // Unity also finds layers named in the project settings.
            return Array.IndexOf(names, layerName);
        }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = -5;

        internal static Bounds World(Transform t, Bounds local)
        {
            Vector3 a = local.min, b = local.max;
            var w = new Bounds(t.TransformPoint(a), Vector3.zero);
            for (int i = 1; i < 8; i++)
            {
                w.Encapsulate(t.TransformPoint(new Vector3((i & 1) != 0 ? b.x : a.x, (i & 2) != 0 ? b.y : a.y, (i & 4) != 0 ? b.z : a.z)));
            }
            return w;
        }

        static bool Hit(Ray ray, Bounds box, out float distance)
        {
            float near = 0f, far = float.MaxValue;
            distance = 0f;
            for (int i = 0; i < 3; i++)
            {
                float o = ray.origin[i], d = ray.direction[i], lo = box.min[i], hi = box.max[i];
                if (Math.Abs(d) < 1E-08f)
                {
                    if (o < lo || o > hi)
                    {
                        return false;
                    }
                    continue;
                }
                float t1 = (lo - o) / d, t2 = (hi - o) / d;
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
                if (near > far)
                {
                    return false;
                }
            }
            // A ray that starts inside a box hits it at distance 0 here, whereas Unity's raycasts
            // skip colliders that contain the ray's origin.
            distance = near;
            return true;
        }

        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance)
        {
            return RaycastAll(ray, maxDistance, DefaultRaycastLayers);
        }

        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask)
        {
            var hits = new List<RaycastHit>();
            foreach (var c in Object.FindObjectsOfType<Collider>().Where(c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                float d;
                // Colliders are hit by their world axis-aligned bounds, not by their true shape as
                // in Unity.
                if (Hit(ray, c.bounds, out d) && d <= maxDistance)
                {
                    hits.Add(new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d) });
                }
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            var all = RaycastAll(ray, maxDistance);
            hitInfo = all.FirstOrDefault();
            return all.Length > 0;
        }
    }
}
