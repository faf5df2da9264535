/*
 * Clones a Unity GameObject, either at an explicit position and rotation or with its own
 * transform, optionally under a parent. It then optionally reassigns shaders and completes
 * synchronously, so instance is ready as soon as Execute returns.
 */
using TalriTec.Utils;
using UnityEngine;

namespace TalriTec.Commands
{
    public class InstantiateCmd : Command
    {
        public Vector3 position;
        public Quaternion rotation;
        public GameObject source;
        public Transform parent;
        public GameObject instance;
        /// <summary>
        /// Defaults to true; set it to false before Execute to skip the shader pass.
        /// </summary>
        public bool reasignShaders = true;
        private bool usePosition;

        public InstantiateCmd(GameObject source, Vector3 position, Quaternion rotation)
        {
            this.source = source;
            this.position = position;
            this.rotation = rotation;
            // Only this constructor sets usePosition, so the parent constructor always takes the
            // plain-clone branch.
            usePosition = true;
        }

        public InstantiateCmd(GameObject source, Transform parent = null)
        {
            this.source = source;
            this.parent = parent;
        }

        public override void Execute()
        {
            if (usePosition)
            {
                instance = (GameObject) Object.Instantiate(source, position, rotation);
            }
            else
            {
                instance = (GameObject) Object.Instantiate(source);
                if (parent != null)
                {
                    // Assigning transform.parent keeps the world pose by adjusting the local
                    // values; buffering and restoring them makes the source's local offsets
                    // relative to the parent instead, e.g. local (0,1,0) under an unrotated parent
                    // at (5,0,0) ends at world (5,1,0).
                    var bufLocalRotation = instance.transform.localRotation;
                    var bufLocalPosition = instance.transform.localPosition;
                    instance.transform.parent = parent;
                    instance.transform.localPosition = bufLocalPosition;
                    instance.transform.localRotation = bufLocalRotation;
                }
            }

            if (reasignShaders)
            {
                GameObjectUtils.ReassignShaders(instance, false);
            }
            Complete();
        }
    }
}
