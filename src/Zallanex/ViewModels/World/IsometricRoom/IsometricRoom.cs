/*
 * Drives the camera inside an isometric room: it follows the player, lets the user drag the view,
 * and pulls the view back with a rubber band when it leaves an optional border read from the
 * room's JSON. A pointer down starts a drag from the recorded mouse and camera positions,
 * UpdateDrag moves the camera each frame, and pointer up tweens back inside the border if the drag
 * overshot it. After a drag or border tween, the next player position change eases the camera back
 * toward the player instead of snapping. The flags tweening_, draggin_, dragged_, returnFromDrag_
 * and returnFromBroder_ coordinate these phases, and externalLock or a running tween blocks new
 * drags.
 */
using System;
using System.Linq;
using System.Threading;
using TalriTec.Utils;
using TalriTec.EventModel;
using TalriTec.EventModelUtils;
using Holoville.HOTween;
using Zallanex.Events;
using Zallanex.Infrastructure;
using TalriTec.Infrastructure;
using Ninject;
using UnityEngine;
namespace Zallanex.ViewModels.World.IsometricRoom {

	// Controller that follows the isometric player.
 	public class IsometricCameraController : IDisposable, ICameraController {		
		[Inject]
		public IsometricCameraController(IsometricRoomViewModel isometricRoom, ISceneInput sceneInput) {			
			isometricRoom_ = isometricRoom;
			useBorder=false;			
			closestPointInBorder = Vector3.zero;

			JSONObject json = new JSONObject(isometricRoom.Room.json);
			if (json != null && json.HasField("borderX")) {
				// With RubberSize 150, the border is grown by -(1024 + 225) = -1249 horizontally
				// and -(768 + 225) = -993 vertically, then moved by (64, 32).
				float w = 2048;
				float h = 1536;
				border = new Rect();
				Rect border_orig
				 	= new Rect(json.GetField("borderX").f, json.GetField("borderY").f, json.GetField("borderW").f, json.GetField("borderH").f);
				// A zero width or height disables the border and leaves rubberDrag unset, which
				// CameraLock and Move then skip.
				if (border_orig.width == 0 || border_orig.height == 0)
				{
					useBorder = false;
				}
				else
				{
					border = new Rect( border_orig );
					// Shifts the rect down by its height, so it spans from the given y downward.
					border.y -= border.height;
					border = GUIHelpers.Move(GUIHelpers.Grow(border, -(w * 0.5f + RubberSize * 1.5f), -(h * 0.5f + RubberSize * 1.5f)), new Vector2(64f, 32f));

					closestPointInBorder = new Vector3(border.center.x, border.center.y, 0f);
					useBorder = true;
					rubberDrag = new RubberDrag(border, RubberSize, RubberSize);
				}
			}

			draggin_ = false;			
			returnFromDrag_ = false;
			var isometricRoomParent = isometricRoom_.gameObject.transform.parent;
			cameraTransform_ = isometricRoom_.isometricCamera.transform;
			// The camera is reparented beside the room object so its world position can be set
			// directly.
			cameraTransform_.parent = isometricRoomParent;
			sceneInput_ = sceneInput;
			sceneInput_.PointerUp += HandlePointerUp_;
			sceneInput_.PointerDown += HandlePointerDown_;

            var eventAggregator = Zallanex.Infrastructure.NiftyInsert.Get<IEventAggregator>();
			eventAggregator.GetEvent<ChangeLockUserInterface>().Subscribe(ChangeLock);

			playerTransform_ = isometricRoom_.Player.transform;
			isometricRoom.player.PositionChanged += HandlePositionChanged;
			tweening_ = false;
			cameraAnimationValue_ = new BlankValueObject();
			// UpdateDrag runs every frame, but moves the camera only while a drag is active.
			OneSceneOnlyEvent<MainUpdate>.GlobalSubscribe(UpdateDrag);
			// Places the camera on the player before any input arrives.
			ResetCameraPosition_();
		}

		private Vector2 startMousePosition_;
		private bool tweening_;
		private bool returnFromDrag_;
		private bool returnFromBroder_;
		private bool dragged_;
		private Tweener tween_;
		private BlankValueObject cameraAnimationValue_;
		private IsometricRoomViewModel isometricRoom_;
		private Transform cameraTransform_;
		private Transform playerTransform_;
		private bool externalLock;
		private bool draggin_;

		private void ChangeLock(ChangeLockUserInterfaceArgs obj) {
			externalLock = obj.Lock;
		}

		private SubscriptionToken loadingSubscription_;
		private ISceneInput sceneInput_;

		public static readonly float VerticalCameraOffsetHack = (float)300;

		Rect border;
		private bool useBorder;
		private RubberDrag rubberDrag;
		public static readonly float RubberSize = 150;
		void HandlePointerDown_(object sender, PointerEventArgs args) {
			if ( tweening_ || externalLock )
				return;
			draggin_ = true;
			startMousePosition_ = Input.mousePosition;
			lastCameraPosition_ = cameraTransform_.position;
		}

		public void ResetCameraPosition_() {
			HandlePositionChanged(playerTransform_.position);
		}


		void HandlePointerUp_(object sender, PointerEventArgs args) {
			if (draggin_) {
				
				// After an overshoot the camera tweens to the clamped point, and the target then
				// resets to the border center for the next drag.
				if (returnFromBroder_) {
					returnFromBroder_ = false;
					TweenCameraTo( closestPointInBorder );

					closestPointInBorder = new Vector3( border.center.x, border.center.y, 0 );
				}
				// A release more than 20 pixels from the start is marked used, so it is not
				// handled further as a click.
				if ( Vector3.Distance(args.PointerEventData.position, startMousePosition_) > 20f )
					args.Use();
			}

			draggin_ = false;
			dragged_ = false;
		}

		Vector3 closestPointInBorder;
		private void UpdateDrag() {
			if (draggin_) {
				Move((Vector2)Input.mousePosition);
			}
		}

		void HandlePositionChanged(Vector3 obj) {
			if (cameraTransform_ == null)
				return;
			if (!tweening_ && !draggin_) {
				// After a drag, a one-second eased tween of cameraAnimationValue_ from 0 to 1
				// calls SetCameraPosition() on each update to glide toward the player; otherwise
				// the camera snaps.
				if (returnFromDrag_) {
					draggin_ = false;
					tweening_ = true;
					cameraAnimationValue_.value = 0;
					tween_ = HOTween.To(cameraAnimationValue_, 1, new TweenParms()
					                    .Prop("value", 1)
					                    .Ease( EaseType.EaseInOutQuad )
					                    .OnComplete( FreeFromDrag )
					                    .OnUpdate( SetCameraPosition ));
				}
				else {
					SetCameraPosition( obj );
					draggin_ = false;
				}
			}
		}

		Vector3 CameraLock(Vector3 d) {
			// Without a border the position passes through unchanged; with one, the rubber band is
			// applied and z is set to 0.
			if (!useBorder)
				return d;
			Vector2 v = new Vector2( d.x, d.y );
			v = rubberDrag.Apply( v );
			return new Vector3( v.x, v.y, 0 );
		}

		public void TweenCameraTo(Vector3 pos, Action onComplete=null) {
			if (tween_ != null) 
				tween_.Kill();
			tweening_ = true;
			returnFromDrag_ = false;
			dragged_ = false;
			pos = CameraLock(pos);
			// FreeFromBorder runs at the end and sets returnFromDrag_, so the next player move
			// eases back to the player instead of snapping.
			tween_ = HOTween.To(cameraTransform_, (float) .5, new TweenParms()
			                    .Prop("position", pos)
			                    .Ease(EaseType.EaseInOutQuad)
			                    .OnComplete(FreeFromBorder));
		}

		public void TweenCameraTo(GameObject pos, Action onComplete=null) {
			TweenCameraTo(pos.transform.position, onComplete);
		}

		public void SetCameraPosition() {
			// Each step lerps from the camera's current position, so the camera closes in on the
			// player target as the animation value approaches 1.
			var newPos = Vector3.Lerp(cameraTransform_.position, playerTransform_.position + new Vector3(0, VerticalCameraOffsetHack, 0), cameraAnimationValue_.value);
			cameraTransform_.position = CameraLock( newPos );
			closestPointInBorder = cameraTransform_.position;
		}
		public void SetCameraPosition(Vector3 pos) {
			// Example: a player at (100, 200, 0) gives a target of (100, 500, 0) before the border
			// lock.
			cameraTransform_.position = CameraLock( pos + new Vector3(0, VerticalCameraOffsetHack) );

			closestPointInBorder = cameraTransform_.position;	
		}

		private void FreeFromDrag() {
			tweening_ = false;
			dragged_ = false;
			returnFromDrag_ = false;
		}
		private void FreeFromBorder() {
			tweening_ = false;
			returnFromBroder_ = false;
			returnFromDrag_ = true;
		}

		private void Move(Vector2 currentMousePosition) {
			if (draggin_) {
				// The camera moves opposite to the pointer at twice its speed: a mouse move of
				// (+10, 0) from the start shifts the camera by (-20, 0) from its position at
				// pointer down.
				var vectorToDrag = (Vector3)((startMousePosition_- currentMousePosition) * 2);
				// Until the pointer first leaves the click radius, nothing moves; after that,
				// dragged_ keeps movement going even back inside the radius.
				if (!dragged_ && Vector2.Distance(startMousePosition_, currentMousePosition) < SceneInputProxy.clickPixelError)
					return;
				
				if (vectorToDrag.x != 0 || vectorToDrag.y != 0)
				{
					var newPos = lastCameraPosition_ + vectorToDrag;
					if (useBorder) {
						Vector2 v = new Vector2( newPos.x, newPos.y );
						// Outside the border the rubber band is applied, and the point clamped
						// into the border becomes the tween target for release.
						if (!border.Contains(v )) {
							v = rubberDrag.Apply( v );
							newPos = new Vector3( v.x, v.y, 0 );
							returnFromBroder_ = true;
						    v.x = Mathf.Clamp(v.x, border.x, border.max.x);
						    v.y = Mathf.Clamp(v.y, border.y, border.max.y);
							closestPointInBorder = v;
						}	
						else {
							returnFromBroder_ = false;
						}
					}

					cameraTransform_.position = newPos;
					returnFromDrag_ = true;
					dragged_ = true;
				}
				else
				{
					// A zero delta clears returnFromDrag_, so the next player move snaps instead
					// of easing.
					returnFromDrag_ = false;
				}
			}
		}

		Vector3 lastCameraPosition_;
		
		public void LockMovement() {
			// Blocks new drags until a ChangeLockUserInterface event sets externalLock again.
			externalLock = true;
		}

		/// <summary>
		/// Detaches the input and player handlers, kills any running tween and destroys the
		/// camera's game object.
		/// </summary>
		public void Dispose() {
			sceneInput_.PointerDown -= HandlePointerDown_;
			sceneInput_.PointerUp -= HandlePointerUp_;
			if ( isometricRoom_ != null && isometricRoom_.player )
				isometricRoom_.player.PositionChanged -= HandlePositionChanged;
			isometricRoom_ = null;
			if (loadingSubscription_!=null) {
				loadingSubscription_.Dispose();
			}

			loadingSubscription_ = null;
			if (tween_ != null) {
				tween_.Kill();
			}
			UnityEngine.Object.DestroyImmediate(cameraTransform_.gameObject);
		}
	}
}
