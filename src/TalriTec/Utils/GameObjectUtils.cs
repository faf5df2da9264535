/*
 * Extension helpers over Unity objects that get or add a component, find a descendant by name, and
 * look shaders up again by name.
 */
using UnityEngine;

namespace TalriTec.Utils
{
    /// <summary>
    /// Helpers the generated GUI classes build their hierarchies with.
    /// </summary>
    public static class GameObjectUtils
    {
        public static T GetOrSet<T>(this GameObject gameObject) where T : Component
        {
            T component = gameObject.GetComponent<T>();
            // An existing component is returned as is; only a missing one is added.
            return component != null ? component : gameObject.AddComponent<T>();
        }

        public static T GetOrSet<T>(this Component component) where T : Component
        {
            return component.gameObject.GetOrSet<T>();
        }

        public static GameObject FindChild(this GameObject parent, string name)
        {
            if (parent == null)
            {
                return null;
            }
            foreach (Transform child in parent.transform)
            {
                // The search is depth first: each child's whole subtree is searched before the
                // next child, so a deep match under an earlier child wins over a later direct
                // child.
                if (child.name == name)
                {
                    return child.gameObject;
                }
                GameObject found = FindChild(child.gameObject, name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        public static void ReassignShaders(GameObject gameObject, bool includeInactive)
        {
            foreach (Renderer renderer in gameObject.GetComponentsInChildren<Renderer>(includeInactive))
            {
                foreach (Material material in renderer.sharedMaterials)
                {
                    if (material != null && material.shader != null)
                    {
                        // Looks the shader up again by its name and assigns it to the shared
                        // material, which changes every renderer using that material.
                        material.shader = Shader.Find(material.shader.name);
                    }
                }
            }
        }
    }
}
