// Stand-in for Unity's UnityEngine.GameObject (no engine; see README).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum PrimitiveType
    {
        Sphere, Capsule, Cylinder, Cube, Plane, Quad
    }

    public sealed class GameObject : Object
    {
        internal List<Component> comps = new List<Component>();
        internal bool self = true, keep, asset;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, new Transform(), false)
        {
        }

        internal GameObject(string name, Transform t, bool asset)
        {
            this.name = name;
            this.asset = asset;
            Attach(t);
            if (!asset)
            {
                UnityPlayer.objects.Add(this);
            }
        }

        internal void Attach(Component c)
        {
            c.go = this;
            if (c is Transform)
            {
                transform = (Transform)c;
                comps.Insert(0, c);
            }
            else
            {
                comps.Add(c);
            }
        }

        public Transform transform { get; private set; }

        public GameObject gameObject
        {
            get { return this; }
        }

        public int layer { get; set; }

        public string tag { get; set; } = "Untagged";

        public bool activeSelf
        {
            get { return self; }
        }

        public bool activeInHierarchy
        {
            get { return !asset && self && (transform.par == null || transform.par.go.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (self != value)
            {
                self = value;
                UnityPlayer.RefreshTree(transform);
            }
        }

        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == typeof(RectTransform) && !(transform is RectTransform))
                {
                    transform.SwapTo(new RectTransform());
                }
                return transform;
            }
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (var need in new[] { r.m_Type0, r.m_Type1 })
                {
                    if (need != null && !need.IsAbstract && GetComponent(need) == null)
                    {
                        AddComponent(need);
                    }
                }
            }
            var c = (Component)Activator.CreateInstance(type, true);
            if (c is MonoBehaviour)
            {
                UnityPlayer.FillSerialized(c, 0);
            }
            Attach(c);
            UnityPlayer.Added(c);
            return c;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        internal IEnumerable<Component> Live(Type type)
        {
            return comps.Where(c => !c.destroyed && type.IsInstanceOfType(c));
        }

        public Component GetComponent(Type type)
        {
            return Live(type).FirstOrDefault();
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component[] GetComponents(Type type)
        {
            return Live(type).ToArray();
        }

        public T[] GetComponents<T>()
        {
            return Live(typeof(T)).Cast<T>().ToArray();
        }

        internal IEnumerable<Component> Down(Type type, bool inactive)
        {
            if (!inactive && !activeInHierarchy)
            {
                return Enumerable.Empty<Component>();
            }
            return Live(type).Concat(transform.kids.ToArray().SelectMany(k => k.go.Down(type, inactive)));
        }

        internal IEnumerable<Component> Up(Type type, bool inactive)
        {
            for (var t = transform; t != null; t = t.par)
            {
                if (inactive || t.go.activeInHierarchy)
                {
                    foreach (var c in t.go.Live(type))
                    {
                        yield return c;
                    }
                }
            }
        }

        public Component GetComponentInChildren(Type type)
        {
            return Down(type, false).FirstOrDefault();
        }

        public T GetComponentInChildren<T>()
        {
            return (T)(object)GetComponentInChildren(typeof(T));
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return Down(typeof(T), includeInactive).Cast<T>().ToArray();
        }

        public Component GetComponentInParent(Type type)
        {
            return Up(type, false).FirstOrDefault();
        }

        public T GetComponentInParent<T>()
        {
            return (T)(object)GetComponentInParent(typeof(T));
        }

        public T[] GetComponentsInParent<T>()
        {
            return GetComponentsInParent<T>(false);
        }

        public T[] GetComponentsInParent<T>(bool includeInactive)
        {
            return Up(typeof(T), includeInactive).Cast<T>().ToArray();
        }

        public Renderer renderer
        {
            get { return GetComponent<Renderer>(); }
        }

        public Collider collider
        {
            get { return GetComponent<Collider>(); }
        }

        public Camera camera
        {
            get { return GetComponent<Camera>(); }
        }

        public ParticleSystem particleSystem
        {
            get { return GetComponent<ParticleSystem>(); }
        }

        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                var parts = name.TrimStart('/').Split(new[] { '/' }, 2);
                bool root = name.StartsWith("/");
                return UnityPlayer.objects.ToArray()
                    .Where(g => (!root || g.transform.par == null) && g.name == parts[0] && g.activeInHierarchy)
                    .Select(g => parts.Length == 1 ? g.transform : g.transform.Find(parts[1]))
                    .Where(t => t != null && t.go.activeInHierarchy).Select(t => t.go).FirstOrDefault();
            }
            return UnityPlayer.objects.FirstOrDefault(g => !g.destroyed && g.name == name && g.activeInHierarchy);
        }

        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            var go = new GameObject(type.ToString());
            // The unit primitives' extents: a quad is flat in XY, the others fill a unit box.
            var size = type == PrimitiveType.Quad ? new Vector3(1f, 1f, 0f) : Vector3.one;
            // The mesh carries only a name and bounds, with no vertices or triangles, where
            // Unity's primitives have full geometry. A Plane also gets unit bounds here, though
            // Unity's plane is ten units wide in X and Z and flat in Y.
            go.AddComponent<MeshFilter>().sharedMesh = new Mesh { name = type.ToString(), bounds = new Bounds(Vector3.zero, size) };
            go.AddComponent<MeshRenderer>();
            if (type == PrimitiveType.Cube)
            {
                go.AddComponent<BoxCollider>();
            }
            else
            {
                // Sphere, Capsule, Cylinder, Plane and Quad all get a MeshCollider in this stub.
                // Unity gives a Sphere a SphereCollider and a Capsule or Cylinder a
                // CapsuleCollider.
                go.AddComponent<MeshCollider>();
            }
            return go;
        }
    }
}
