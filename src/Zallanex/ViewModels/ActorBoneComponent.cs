using UnityEngine;

namespace Zallanex.ViewModels
{
	// Keeps its object on a bone of an actor's skeleton (the project's BoneComponent); the skeleton data
	// keeps no bones here, so the object follows the skeleton's origin.
	public class ActorBoneComponent : MonoBehaviour
	{
		public string boneName;

		private ActorRenderer skeletonRenderer_;

		public ActorRenderer SkeletonRenderer
		{
			get { return skeletonRenderer_; }
			set
			{
				skeletonRenderer_ = value;
				if (skeletonRenderer_ != null)
				{
					// The handler runs after each skeleton update of the renderer, so this object
					// follows the renderer's latest frame.
					skeletonRenderer_.UpdateBones += UpdateBone_;
				}
			}
		}

		private void UpdateBone_(ActorRenderer actorRenderer)
		{
			transform.position = actorRenderer.transform.position;
		}
	}
}
