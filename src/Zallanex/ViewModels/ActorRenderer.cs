/*
 * Drives track 0 of a skeleton's animation state. Reset builds a fresh skeleton and state from
 * skeletonData, Update advances the state by the scaled frame time, and each advance poses
 * ActorSkeleton and then calls UpdateBones. While valid is false nothing advances, and
 * AnimationName only stores the name for Reset to start.
 */
using System;
using UnityEngine;

namespace Zallanex.ViewModels
{
	// Plays the animations of an actor's skeleton (the project's SkeletonAnimation).
	public class ActorRenderer : TalriTec.Mvvm.ViewModelBase
	{
		public Spine.SkeletonData skeletonData;
		public string initialSkinName;
		public bool calculateNormals;
		public bool calculateTangents;
		public float zSpacing;
		public bool renderMeshes = true;
		public bool immutableTriangles;
		public bool valid;

		public float timeScale = 1f;
		public bool loop;
		public string _animationName;

		// Called each frame after the animation is applied (bone followers hang on it).
		public Action<ActorRenderer> UpdateBones;

		public ActorSkeleton skeleton;
		private Spine.AnimationState state;

		public string AnimationName
		{
			get
			{
				// Before Reset succeeds there is no state, so the stored name is returned instead
				// of the playing one.
				if (!valid)
				{
					return _animationName;
				}
				Spine.TrackEntry entry = state.GetCurrent(0);
				return entry == null ? null : entry.Animation.Name;
			}
			set
			{
				// Setting the stored name again does nothing, so a playing animation is not
				// restarted.
				if (_animationName == value)
				{
					return;
				}
				_animationName = value;
				if (!valid)
				{
					return;
				}
				// An empty name clears the track by replacing the state with a fresh one.
				if (string.IsNullOrEmpty(value))
				{
					state = new Spine.AnimationState(skeletonData);
				}
				else
				{
					state.SetAnimation(0, value, loop);
				}
			}
		}

		// Bounds of the mesh drawn last, none while nothing is drawn.
		public Bounds? Bounds
		{
			get
			{
				var meshFilter = GetComponent<MeshFilter>();
				if (meshFilter == null || meshFilter.sharedMesh == null || meshFilter.sharedMesh.vertices.Length == 0)
				{
					return null;
				}
				Bounds bounds = meshFilter.sharedMesh.bounds;
				// Only the centre is moved into world space; the size stays the mesh's local size.
				return new Bounds(transform.TransformPoint(bounds.center), bounds.size);
			}
		}

		public void Reset()
		{
			valid = skeletonData != null;
			if (!valid)
			{
				return;
			}
			skeleton = new ActorSkeleton();
			state = new Spine.AnimationState(skeletonData);
			if (!string.IsNullOrEmpty(_animationName))
			{
				state.SetAnimation(0, _animationName, loop);
				// Applies the first frame at once, so the pose and the bone followers are set
				// before the next Update.
				UpdateSkeleton_(0f);
			}
		}

		void Update()
		{
			if (!valid)
			{
				return;
			}
			UpdateSkeleton_(Time.deltaTime * timeScale);
		}

		void UpdateSkeleton_(float delta)
		{
			state.Update(delta);
			skeleton.Apply(state.GetCurrent(0));
			if (UpdateBones != null)
			{
				UpdateBones(this);
			}
		}
	}

	// The pose of an actor's skeleton: the setup pose or a moment of one animation.
	public class ActorSkeleton
	{
		private Spine.Animation animation_;
		private float time_;

		public void Apply(Spine.TrackEntry entry)
		{
			if (entry == null)
			{
				return;
			}
			animation_ = entry.Animation;
			// Looping entries wrap, so with a 2 s animation time 5 gives 1; other entries hold at
			// the end, so time 5 gives 2.
			time_ = entry.Loop && animation_.Duration > 0f ? entry.Time % animation_.Duration : Mathf.Min(entry.Time, animation_.Duration);
		}

		public void SetToSetupPose()
		{
			animation_ = null;
			time_ = 0f;
		}
	}
}
