/*
 * Playfield state for one isometric room. Setting PlayfieldId to a new id clears any previous room
 * view, instantiates the room prefab under the playfield and makes its camera the game camera; the
 * room data is assigned later in a posted dispatcher task. When RoomLoadedEvent arrives, the state
 * creates the camera controller, publishes RoomEnteredEvent and runs the room's impact if one is
 * set. Dispose releases both event subscriptions, destroys the room view and disposes the
 * controller.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TalriTec.EventModel;
using TalriTec.Threading;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Events;
using Zallanex.Infrastructure;
using Zallanex.Managers;
using Object = UnityEngine.Object;

namespace Zallanex.ViewModels.World.IsometricRoom {
	public class PlayfieldIsometricState : IDisposable, IPlayfieldState {
		private	readonly Playfield playfield_;
		private	Rooms currentRoom_;
		private	readonly MhlAmfTestDataContext dataContext_;
		private readonly List<SubscriptionToken> m_arSubscriptionToken = new List<SubscriptionToken>();

		public	PlayfieldIsometricState() {
			playfield_ = NiftyInsert.Get<Playfield>();

			dataContext_ = NiftyInsert.Get<MhlAmfTestDataContext>();

			eventAggregator_ = NiftyInsert.Get<IEventAggregator>();
			// The tokens are kept so Dispose can end both subscriptions. The camera event is
			// delivered on the UI thread.
			var roomLoadedToken = eventAggregator_.GetEvent<RoomLoadedEvent>().Subscribe(
				OnRoomEntered_);
			var roomCameraToken = eventAggregator_.GetEvent<RoomCameraEvent>().Subscribe(
				OnRoomCameraChanged_, ThreadOption.UIThread);

			m_arSubscriptionToken.Add(roomLoadedToken);
			m_arSubscriptionToken.Add(roomCameraToken);
		}

		public void Dispose() {
			foreach (var subscriptionToken in m_arSubscriptionToken) {
				subscriptionToken.Dispose();
			}

			if (roomViewModel_ != null) {
				Object.DestroyImmediate(roomViewModel_.gameObject);
			}

			if (CameraController != null) {
				CameraController.Dispose();
			}
			CameraController = null;
		}

		public void Update() {
			
		}

		public PlayfieldStateType Type {
			get { return PlayfieldStateType.IsometricRoom; }
		}

		public ICameraController CameraController {
			get;
			set;
		}
		public Bounds ContentBounds {
			get	{
				return bounds_;
			}
		}
		public int PlayfieldId {
			get {
				// Reads 0 while no room is loaded, so setting 0 on a fresh state loads nothing.
				return currentRoom_ == null ? 0 : currentRoom_.id;
			}
			set {
				if (PlayfieldId == value) return;
				LoadPlayfield(value);
			}
		}
		private	void OnRoomCameraChanged_(RoomCameraEventArgs obj) {
			if (obj.FollowingCharacter) {
				// Goes through the playfield's current state, which is this one while it is
				// active.
				playfield_.State.CameraController.SetCameraPosition(Vector3.zero);
			}
		}

		private void OnRoomEntered_(RoomLoadedEventArgs obj) {
			Log.Info("OnRoomEntered_");
			CameraController = new IsometricCameraController(roomViewModel_, NiftyInsert.Get<ISceneInput>());
			eventAggregator_.GetEvent<RoomEnteredEvent>().Publish(new RoomEnteredEventArgs(currentRoom_));
			if ( currentRoom_.impact.IsSet) {
				currentRoom_.impact.Value.Invoke();
			}
		}

		private void ShowRoom_(int curPartId) {
			
		}

		private void ClearRoompart_() {
			if (roomViewModel_ != null) {
				Object.DestroyImmediate( roomViewModel_.gameObject);
			}
		}

		private void LoadPlayfield(int	playfieldId) {
			ClearRoompart_();

			currentRoom_ = dataContext_.rooms[	playfieldId];

			var go = (GameObject) Object.Instantiate(ObjectPoolManager.Instance.isometricRoomPartPrefab.gameObject);
			roomViewModel_ = go.GetComponent< IsometricRoomViewModel> ();
			
			playfield_.GameCamera = roomViewModel_.isometricCamera.camera;

			roomViewModel_.gameObject.transform.parent = playfield_.gameObject.transform;

			// Room is assigned in a later dispatcher task, not in this call, after the new view
			// has been parented and its camera installed.
			Dispatcher.Current.PostTask((() => {
				roomViewModel_.Room = currentRoom_;			
			}));
		}

		private IsometricRoomViewModel roomViewModel_;

		/// <summary>
		/// Stays a zero-size box at the origin, since nothing assigns it.
		/// </summary>
		private readonly Bounds bounds_ = new Bounds(Vector3.zero, Vector3.zero);

		private IEventAggregator eventAggregator_;
	}
}
