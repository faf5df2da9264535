/*
 * Drives an isometric character on screen: walking between grid cells, facing, draw order and
 * visibility. FindPathAndGoTo asks the pathfinder for a route from the current cell, starts it at
 * once or after the unfinished previous route completes, and on completion turns the actor toward
 * the target and stops the walk animation and sound. MoveTo starts the walk loop and a coroutine
 * that slides Position toward one cell; the Position setter updates sorting order and raises
 * PositionChanged. Movement direction chooses the front or back skeleton from the loader and
 * mirrors the transform.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TalriTec.Mvvm;
using Zallanex.DataLayer.Amf;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Infrastructure;
using Zallanex.Models;
using Zallanex.Utils;
using Ninject;
using Spine;
using UnityEngine;
using Animation = Spine.Animation;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

namespace Zallanex.ViewModels
{
	public class IsometricActor : ViewModelBase {
		public IsometricActorLoader isometricActorLoader;
		public ActorRenderer actorRenderer;
		public tk2dSprite shadowSprite;
		
		List<string> idleAnimations_;
		float sinceLastIdle_;
		float nextIdleDelay_;
		Vector3 targetPosition_;
		IEnumerator movingCoroutine_;
		PathData currentPath_;

		
		
		[Inject]
		public ICoordinateConverter Converter {
			get;
			set;
		}
		
		[Inject]
		IPathfinder Pathfinder{
			get;
			set;
		}

		float movementSpeed_ = 300f;
		
		public CharacterState State {
			get;
			set;
		}

		public event EventHandler<MovementCompleteEventArgs> MovementComplete;
		public event Action<Vector3> PositionChanged;

		/// <summary>
		/// Prefers the renderer's computed bounds and falls back to the BoxCollider when the
		/// renderer is missing or has none yet.
		/// </summary>
		public Bounds Bounds {
			get {
				if (actorRenderer != null)
				{
					if (actorRenderer.Bounds.HasValue)
					{
						return actorRenderer.Bounds.Value;
					}
				}
				return GetComponent<BoxCollider>().bounds;
			}
		}
		
		public Vector3 Position {
			get {
				return transform.localPosition;
			}
			set {
				transform.localPosition = value;
				// Sorting order follows screen position, so actors lower on screen can draw over
				// those behind them.
				ZOrder = Converter.ScreenToZOrder(value);

				if (PositionChanged != null)
				{
					PositionChanged(transform.position);
				}
			}
		}

		public int ZOrder {
			get {
				return renderer.sortingOrder;
			}
			set {
				renderer.sortingOrder = value;
				if (shadowSprite != null)
				{
					// The shadow shares the actor's sorting order so it stays at the same depth.
					shadowSprite.SortingOrder = value;
				}
			}
		}

		public bool Visible {
			get {
				return GetComponent<MeshRenderer>().enabled;
			}
			set {
				GetComponent<MeshRenderer>().enabled = value;

				// Visibility also switches every direct child object and the collider.
				if(transform != null)
				{
					foreach(Transform child in transform)
					{
						child.gameObject.SetActive(value);
					}
				}
				// hack, make invisible while disabled collider component
				collider.enabled = value;
			}
		}

		void UpdateIdleAnimations_() {
			if (State != CharacterState.Idle || actorRenderer == null) {
				return;
			}

			sinceLastIdle_ += Time.deltaTime;
			// A new idle animation is picked only when the random delay has passed and the list is
			// not empty; it plays once, and the next pick waits 2 to 4 seconds.
			if (sinceLastIdle_ >= nextIdleDelay_ && idleAnimations_.Count > 0) {
				sinceLastIdle_ = 0;
				actorRenderer.AnimationName = idleAnimations_[Random.Range(0, idleAnimations_.Count)];
				actorRenderer.loop = false;

				nextIdleDelay_ = Random.Range(2f, 4f);
			}
		}

		public float TimeScale {
			get {
				return actorRenderer.timeScale;
			}
			set {
				actorRenderer.timeScale = value;
			}
		}

		public float MovementSpeed {
			get {
				return movementSpeed_;
			}
			private set {
				movementSpeed_ = value;
			}
		}

		public Actors Actor {
			get {
				return isometricActorLoader.Actor;
			}
			set {
				isometricActorLoader.Actor = value;
				if (value != null) {
					name = string.Format("[{0}] - {1}", value.id, value.title);

					// A zero base speed falls back to the game-wide base speed setting;
					// OnPostAwake sets 300, so this value only holds if Actor is assigned
					// afterward.
					MovementSpeed = value.baseMovementSpeed != 0 ? value.baseMovementSpeed : (float)DataContext.gameSettings.playerCharacterSpeedBase;
				}
				else {
					name = "Unset character";
				}
			}
		}

		protected override void OnAwake() {
			idleAnimations_ = new List<string>();
			State = CharacterState.Idle;
		}
		
		protected override void OnPostAwake()
		{
			isometricActorLoader.SkeletonUpdated += HandleSkeletonUpdated_;
			MovementSpeed = 300;
			TimeScale = 1;
		}

		/// <summary>
		/// When idle, a zero direction selects the front skeleton without mirroring, then the
		/// renderer restarts on the new skeleton.
		/// </summary>
		public void HandleSkeletonUpdated_(object sender, EventArgs e)
		{
			if (State == CharacterState.Idle)
			{
				UpdateSkeletonByDirection_(Vector3.zero);
			}
			
			actorRenderer.Reset();
		}
		
		protected override void OnDestruction() {
			isometricActorLoader.SkeletonUpdated -= HandleSkeletonUpdated_;
		}

		public void Initialize() {
			
			Cleanup_();

		}

		[Inject]
		IAudioManager AudioManager {
			get;
			set;
		}
		
		IEnumerator StartMoving_(Vector3 worldCells) {
			// The target arrives in world cells and is converted to screen space before
			// interpolating.
			worldCells = Converter.WorldCellsToScreen(worldCells);

			Vector3 startPosition = transform.localPosition;			
			Vector3 heading = worldCells - startPosition;
			float dist = heading.magnitude;
			Vector3 direction = heading/dist;

			// A zero distance makes the direction NaN, so facing is left unchanged.
			if (!direction.IsNaN())
				UpdateSkeletonByDirection_(direction);

			// Progress grows each frame by distance travelled over total distance; for example
			// speed 300, distance 300, 0.02 s frames and time scale 1 give 0.02 per frame, about
			// 50 frames or one second.
			for (float i = 0; i < 1; i += (MovementSpeed * Time.deltaTime * TimeScale) / dist) {
				Position = Vector3.Lerp(startPosition, worldCells, i);
				yield return null;
			}

			// Snaps to the exact target, since the last interpolation step usually stops short of
			// 1.
			Position = worldCells;

			if (MovementComplete != null) {
				MovementComplete(this, new MovementCompleteEventArgs(Position));
			}
		}

		private void StartWalkingSound_()
		{
			var url = Actor.Sex != null && Actor.Sex.Sound != null ? Actor.Sex.Sound.url : null;
			AudioManager.PlayUrlWithSource(audio, url, true);
		}
		
		public PathData FindPathAndGoTo(Vector3 worldCells)
		{
			var followupService = NiftyInsert.Get<IFollowupService>();

			// Only an unfinished path counts as previous; a null or completed path is ignored.
			PathData _prevPath = currentPath_ == null || currentPath_.Complete ? null : currentPath_;

			// While quests lock movement, a request is ignored and the running path is returned
			// instead.
			if (followupService.LockByQuest && _prevPath != null)
			{
				return _prevPath;
			}

			if (followupService.LockByQuest && State != CharacterState.Idle)
			{
				return currentPath_;
			}

			// A moving actor has its current path stopped before the new one is fetched.
			if (State != CharacterState.Idle)
				currentPath_.StopWalking();

			currentPath_ = Pathfinder.GetPath(
				Converter.ScreenToWorldCells(Position), 
				worldCells);

			// An unfinished previous path delays the new one: walking sound and following start
			// only when the previous path raises PathComplete.
			if (_prevPath != null)
			{

				var nextPath = currentPath_;

				_prevPath.PathComplete += (sender, e) =>
				{
					StartWalkingSound_();
					nextPath.FollowPath(this);
				};
			}
			else
			{
				// The walking sound starts only for paths longer than one step.
				if (currentPath_.GetLength() > 1)
					StartWalkingSound_();
				currentPath_.FollowPath(this);
			}

			// Whichever route starts the path, its completion turns the actor toward the target
			// and stops animation and sound.
			currentPath_.PathComplete += (sender, e) => HandlePathComplete(worldCells);

			return currentPath_;
		}

		public PathData CurrentPath
		{
			get; private set;
		}

		private void HandlePathComplete(Vector3 worldCells)
		{
			var destination = Converter.WorldCellsToScreen(worldCells);
			
			// Facing is corrected only when the actor did not end exactly on the target.
			if (destination != Position) {
				Vector3 heading = destination - Position;
				float dist = heading.magnitude;
				Vector3 direction = heading/dist;
			
				UpdateSkeletonByDirection_(direction);
			}

			StopMovementAnimation_();
			AudioManager.StopSource(audio);
		}

		private void StartMovementAnimation_()
		{
			State = CharacterState.Moving;

			actorRenderer.AnimationName = "walk_1";
			actorRenderer.loop = true;
			
			actorRenderer.Reset();
		}

		private void StopMovementAnimation_()
		{
			if (State == CharacterState.Moving)
			{
				State = CharacterState.Idle;
			}

			// Setting walk_1 without looping and resetting to the setup pose before clearing the
			// name leaves the skeleton standing still with no animation.
			actorRenderer.AnimationName = "walk_1";
			actorRenderer.loop = false;
			actorRenderer.Reset();
			actorRenderer.skeleton.SetToSetupPose();
			actorRenderer.AnimationName = string.Empty;
		}
		
		public void MoveTo(Vector3 newPosition) {
			if (State != CharacterState.Moving)
			{
				StartMovementAnimation_();
			}
			
			StartCoroutine(StartMoving_(newPosition));
		}

		bool flipX_;
		public bool FlipX {
			get {
				return flipX_;
			}
			set {
				flipX_ = value;
				if (flipX_)
				{
					transform.localScale = new Vector3(-1, 1, 1);
				}
				else
				{
					transform.localScale = new Vector3(1, 1, 1);
				}
			}
		}
		
	    /// <summary>
	    /// Called after swapping skeleton data: a moving actor keeps the looping walk, any other
	    /// state is reset to the setup pose with no animation.
	    /// </summary>
	    void ResetRendererIfMoving_() {
			if (State == CharacterState.Moving) {
				actorRenderer.AnimationName = "walk_1";
				actorRenderer.loop = true;
			}
			else {
				actorRenderer.loop = false;
				actorRenderer.Reset();
				actorRenderer.skeleton.SetToSetupPose();

				actorRenderer.AnimationName = string.Empty;
			}

			actorRenderer.Reset();
		}

		public void UpdateSkeletonByDirection_(Vector3 direction) {
			// Positive y selects the back skeleton; the two skeletons mirror in opposite senses,
			// so (-1, 1) shows the back unflipped while (-1, -1) shows the front flipped.
			if(direction.y > 0)
			{
				// Skeleton data is swapped and the renderer reset only when it actually changes,
				// so steps in the same half keep their animation.
				if (actorRenderer.skeletonData != isometricActorLoader.BackSkeleton) {
					actorRenderer.skeletonData = isometricActorLoader.BackSkeleton;
					ResetRendererIfMoving_();
				}
				
				if(direction.x < 0)
				{
					FlipX = false;
				}
				else
				{
					FlipX = true;
				}
			}
			else
			{
				if (actorRenderer.skeletonData != isometricActorLoader.FrontSkeleton) {
					actorRenderer.skeletonData = isometricActorLoader.FrontSkeleton;
					ResetRendererIfMoving_();
				}
				
				if(direction.x < 0)
				{
					FlipX = true;
				}
				else
				{
					FlipX = false;
				}
			}
		}

		void UpdateAnimations_() {
			UpdateIdleAnimations_();
		}
		
		[Inject]
		MhlAmfTestDataContext DataContext {
			get;
			set;
		}

		

		MovementMask movementMask_;
		public MovementMask MovementMask
		{
			get {
				return movementMask_;
			}
			set
			{
				movementMask_ = value;
				// The pathfinder searches within the mask set here.
				Pathfinder.Location = MovementMask;
			}
		}
		
		
		public void Cleanup_() {
			idleAnimations_.Clear();
		}
	}
}
