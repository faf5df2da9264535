/*
 * Runs the city map playfield: it loads a map's asset bundle and scene, builds a view model per
 * map location, and turns pointer input into focusing a location, opening a room or returning to
 * the map. Loading is staged: LoadPlayfield cleans up, then a posted task fetches the bundle,
 * LoadScene starts an additive scene load and hooks Update into the per-frame loop, and Update
 * finishes setup once the load is done. Input handling shares the lockInput, someoneGotFocus,
 * focusedLocation_ and externalLock flags with the event handlers. A focus request sets lockInput
 * until a MapLocationFocusChangeEvent arrives, and externalLock restricts what can be focused,
 * opened or shown to IDs that followupGuide_.CheckID accepts.
 */
using TalriTec.EventModel;
using TalriTec.EventModelUtils;
using TalriTec.Infrastructure;
using TalriTec.Utils;
using Zallanex.Events;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Services;
using Ninject;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using TalriTec.Threading;
using System.Text.RegularExpressions;
using Zallanex.Infrastructure;
using UnityEngine.EventSystems;

namespace Zallanex.ViewModels.World.CityMap {
	[Serializable]
	public sealed class PlayfieldMapState : IDisposable, IPlayfieldState {
		/// <summary>
		/// Resolves collaborators through NiftyInsert and wires event and pointer handlers, so the
		/// object reacts to input and events from construction on, before any map is loaded.
		/// </summary>
		public PlayfieldMapState() {
			someoneGotFocus = false;
			locations_ = new List<MapLocationViewModel>();
			splashScreen_ = NiftyInsert.Get<ISplashScreen>();
			assetManager_ = NiftyInsert.Get<IAssetManager>();
			playfield = NiftyInsert.Get<Playfield>();
			dataContext_ = NiftyInsert.Get<MhlAmfTestDataContext>();
			eventAggregator_ = NiftyInsert.Get<IEventAggregator>();
			gameLogic_ = NiftyInsert.Get<IGameLogic>();
			audioManager_ = NiftyInsert.Get<IAudioManager>();
			sceneInput_ = NiftyInsert.Get<ISceneInput>();
			followupGuide_ = NiftyInsert.Get<IFollowupGuide>();
			eventAggregator_.GetEvent<FollowupServiceUpdatedEvent>().Subscribe(UpdateTitles);
			eventAggregator_.GetEvent<ChangeLockUserInterface>().Subscribe(ChangeLock);
			eventAggregator_.GetEvent<MapLocationFocusChangeEvent>().Subscribe(LocationFocusChangeHandler);
			eventAggregator_.GetEvent<RoomTitleClickedEvent>().Subscribe(TryOpenRoom);
			sceneInput_.PointerDown += HandlePointerDown;
			sceneInput_.PointerUp += HandlePointerUp;
		}

		/// <summary>
		/// Largest distance in pixels between pointer down and pointer up that still counts as a
		/// click rather than a drag.
		/// </summary>
		public static readonly float clickPixelError = 15;
		public ICameraController CameraController { get; private set; }

		public PlayfieldStateType Type {
			get { return PlayfieldStateType.CityMap; }
		}

		public List<MapLocationViewModel> Locations {
			// Returns a copy, so callers cannot add or remove entries in the internal list and are
			// not affected when Clean_ clears it.
			get { return locations_.ToList(); }
		}

		Vector3 pointerDownPosition_ = Vector3.zero;
		void HandlePointerUp(object sender, PointerEventArgs e)
		{
			// Example: down at (100,100) and up at (110,108) are about 12.8 pixels apart, which is
			// within 15, so it is a click; an up at (120,100) is 20 pixels away and is ignored as
			// a drag.
			if ( Vector3.Distance(pointerDownPosition_, e.PointerEventData.position) <= clickPixelError )
				HandlePointerClick(sender, e);
		}

		void HandlePointerDown(object sender, PointerEventArgs e)
		{
			pointerDownPosition_ = e.PointerEventData.position;
		}

		private IAudioManager audioManager_;
		void HandlePointerClick(object sender, PointerEventArgs e) {
			Debug.Log( "HandlePointerClick " + lockInput + " " + someoneGotFocus );
			if (lockInput) {
				return;
			}
			if (someoneGotFocus) {
				// A focused location whose Lock is set swallows every click, including clicks that
				// would return to the map.
				if (focusedLocation_.Lock) return;
				// Raycast hits are matched against the focused location's room colliders; the
				// first hit in raycast order that is a room opens it.
				foreach (var r in e.RaycastResults)
				{
					foreach (var room in focusedLocation_.Rooms)
					{
						if (r.gameObject == room.collider.gameObject)
						{
							TryOpenRoom(room.Room);
							return;
						}
					}
				}
				// A click that hits no room leaves the location, unless externalLock is set;
				// lockInput stays true until the next focus change event clears it.
				if (!externalLock)
				{
					lockInput = true;
					GlobalCommands.BackToMap.Execute(null);
					Reset();
				}
			}
			else {
				// With nothing focused, locations are tested in list order, so if several are hit,
				// the one earliest in locations_ wins rather than the nearest hit.
				foreach (var l in locations_) {
					foreach (var r in e.RaycastResults)
						if (r.gameObject == l.GameObject) {
							TryFocusLocation(l);
							return;
						}
				}
			}
		}

		/// <summary>
		/// Title clicks follow the same rules as an unfocused map click: they are ignored while
		/// input is locked or a location already has focus.
		/// </summary>
		void HandleTitleClicked( MapLocationViewModel mlvm )
		{
			Debug.Log( "HandlePointerClick " + lockInput + " " + someoneGotFocus );
			if ( lockInput )
				return;
			if ( someoneGotFocus ) {
				return;
			}

			TryFocusLocation( mlvm );
		}

		void TryFocusLocation( MapLocationViewModel mlvm )
		{
			var id = mlvm.Location.id;
			// Under externalLock only IDs accepted by the follow-up guide can be focused.
			if ( externalLock && !followupGuide_.CheckID( id ) )
				return;

			// Input stays locked from here until LocationFocusChangeHandler receives the
			// location's focus result.
			someoneGotFocus = true;
			lockInput = true;
			focusedLocation_ = mlvm;
			mlvm.GetFocus();
		}

		void TryOpenRoom( RoomTitleClickedEventArgs obj )
		{
			TryOpenRoom(obj.Room);
		}

		void TryOpenRoom(Rooms room) {
			if (lockInput) {
				return;
			}
			var id = room.id;
			if (externalLock && !followupGuide_.CheckID(id))
				return;

			if (focusedLocation_ == null)
				return;

			int price;
			Stats priceType;
			if (focusedLocation_.TryGetPrice(out price, out priceType)) {
				var helper = NiftyInsert.Get<IContextSalesHelper>();
				// The callback passed to CheckResource re-enters TryOpenRoom, so when the check
				// returns false the room opens only if that callback is invoked later.
				if (!helper.CheckResource(priceType, price, () =>
				                          {
					TryOpenRoom(room);
				}))
					return;
				// The price is spent, keyed by the room id with a count of 1, before ShowRoom is
				// attempted.
				helper.SpendResource(priceType, price, room.id, 1 );
			}

			if (GlobalCommands.ShowRoom.CanExecute(id)) {
				GlobalCommands.ShowRoom.Execute(id);
			}
		}

		/// <summary>
		/// Unlocks input after a focus transition; on focus loss Reset clears the focus and
		/// publishes a null location, and the null is then published a second time below.
		/// </summary>
		private void LocationFocusChangeHandler(MapLocationFocusChangeEventArgs obj) {
			lockInput = false;
			if (!obj.GotFocus) {
				Reset();
			}
			UpdateTitles();
			if(focusedLocation_ != null)
				eventAggregator_.GetEvent<MapStateLocationChanged>().Publish(new MapStateLocationChangedArgs(focusedLocation_.Location));
			else
				eventAggregator_.GetEvent<MapStateLocationChanged>().Publish(new MapStateLocationChangedArgs(null));
		}

		/// <summary>
		/// The optional parameter lets the method serve both as a FollowupServiceUpdatedEvent
		/// handler and as a plain call.
		/// </summary>
		private void UpdateTitles(FollowupServiceUpdatedEventArgs obj=null) {
			foreach (var l in locations_) {
				HideTitle(l.Location.id, l.Title);
				if (l.Rooms != null)
					foreach (var roomsButton in l.Rooms) {
						HideTitle(roomsButton.Room.id, roomsButton.title);
					}
			}
		}

		public void Reset() {
			focusedLocation_ = null;
			someoneGotFocus = false;
			eventAggregator_.GetEvent<MapStateLocationChanged>().Publish(new MapStateLocationChangedArgs(null));			
		}

		private bool lockInput;
		private MapLocationViewModel focusedLocation_;
		public bool someoneGotFocus { get; private set; }
		private bool externalLock;
		private IAssetHandle<AssetBundle> mapHandle_;
		private Playfield playfield;
		/// <summary>
		/// Reads -1 while no map is loaded; assigning the current id is a no-op, and any other id
		/// triggers a full reload.
		/// </summary>
		public int PlayfieldId {
			get { return currentMap_ == null ? -1 : currentMap_.id; }
			set {
				if (PlayfieldId == value) {
					return;
				}
				LoadPlayfield( value );
			}
		}
		private Maps currentMap_;
		private MhlAmfTestDataContext dataContext_;
		private IEventAggregator eventAggregator_;
		private AsyncOperation asyncRes_;
		private IGameLogic gameLogic_;
		private ISceneInput sceneInput_;
		private ISplashScreen splashScreen_;
		private IAssetManager assetManager_;
		private IFollowupGuide followupGuide_;
		private List<MapLocationViewModel> locations_;
		private GameObject sceneTopLevel;

		private void ChangeLock(ChangeLockUserInterfaceArgs obj) {
			externalLock = obj.Lock;
			UpdateTitles();
		}

		private void HideTitle(int id, NiftyMapTitle title) {
			if (title != null) {
				// A title is shown when there is no external lock or when the guide accepts its
				// id; with externalLock set and CheckID false it is hidden.
				title.VisibleByLogic = (followupGuide_.CheckID(id) || !externalLock);
			}
		}

		/// <summary>
		/// Detaches the pointer handlers, disposes the camera controller and tears down the scene
		/// and locations through Clean_.
		/// </summary>
		public void Dispose() {
			sceneInput_.PointerClick -= HandlePointerClick;
			sceneInput_.PointerDown -= HandlePointerDown;
			sceneInput_.PointerUp -= HandlePointerUp;
			if ( CameraController != null ) {
				CameraController.Dispose();
				CameraController = null;
			}
			Clean_();
		}

		public void LoadPlayfield(int playfieldId) {
			// The map is looked up before cleanup because the posted task, LoadScene and Update
			// all read currentMap_ later.
			currentMap_ = dataContext_.maps[playfieldId];

			debugTimer = new global::TalriTec.Utils.DebugTimer("MAP:Clean");
			Clean_();

			debugTimer.Stop();
			// The bundle request is posted to the dispatcher, so it runs after this method returns
			// and after the music has started.
			TalriTec.Threading.Dispatcher.Current.PostTask(delegate
            {
				mapHandle_ = assetManager_.Get<AssetBundle>(currentMap_.mapBundle);
				debugTimer = new global::TalriTec.Utils.DebugTimer("MAP:Loading map bundle");
				mapHandle_.LazyCallOnAssetLoaded(LoadScene);
			});


			if (audioManager_ != null ) {
				audioManager_.PlayMusicByCode(currentMap_.mapMusic, true);
				// Music restarts when sound is re-enabled; Clean_ removes this subscription on the
				// next load or on Dispose.
				eventAggregator_.GetEvent<SoundEnabledEvent>().Subscribe(OnSoundEnabled);
			}

			Log.Info("Loaded map {0}", currentMap_.title);
		}

		void OnSoundEnabled(SoundEnabledEventArgs obj)
		{
			if (obj.enabled && audioManager_ != null) {
				audioManager_.PlayMusicByCode( currentMap_.mapMusic, true );
			}
		}

		public Dictionary<int, MapTitleLogicIcon> titleIcons;

		/// <summary>
		/// Destroys the scene root, unhooks and disposes every location view model, drops the
		/// bundle and load handles, and stops the music.
		/// </summary>
		private void Clean_() {
			if (sceneTopLevel != null) {
				UnityEngine.Object.DestroyImmediate(sceneTopLevel);
			}
			foreach (var location in locations_) {
				location.TitleClicked -= HandleTitleClicked;
				location.RoomsLoaded -= HandleRoomsLoaded;
				location.Dispose();
			}
			locations_.Clear();
			if (mapHandle_ != null) {
				mapHandle_ = null;
			}
			if (asyncRes_ != null) {
				asyncRes_ = null;
			}
			eventAggregator_.GetEvent<SoundEnabledEvent>().Unsubscribe(OnSoundEnabled);
			if (audioManager_ != null) {
				audioManager_.StopMusic();
			}
		}

		/// <summary>
		/// Polled every frame once LoadScene subscribes it, and unsubscribes itself when the scene
		/// load completes, so setup below runs once per load.
		/// </summary>
		void Update()
        {
			if (asyncRes_.isDone)
            {
				debugTimer.Stop();
				debugTimer = new global::TalriTec.Utils.DebugTimer("MAP:Load other for map");

				OneSceneOnlyEvent<MainUpdate>.GlobalUnsubscribe(Update);

				sceneTopLevel = GameObject.Find("sceneTopLevel");
				if (sceneTopLevel != null) {
					// Parenting the scene root under the playfield keeps the loaded scene together
					// so Clean_ can destroy it in one call.
					sceneTopLevel.transform.parent = playfield.gameObject.transform;
				}
				bool debug = MhlUtils.isSlowDevice();
				if( debug )
				{
					// deactivate FX on low-end devices: 
					var fx = GameObjectUtils.FindChild( sceneTopLevel, "FX" );
					if( fx != null ) fx.SetActive(false);
				}
				// The camera controller is created only after the scene objects exist.
				CameraController = new MapCameraController(currentMap_);
				eventAggregator_.GetEvent<MapEnteredEvent>().Publish(new MapEnteredEventArgs(currentMap_));
				asyncRes_ = null;
				// Locations are built after MapEnteredEvent is published and before
				// PlayfieldLoadedEvent, so listeners of the latter see populated locations.
				LoadLocations_();

				debugTimer.Stop();
				eventAggregator_.GetEvent<PlayfieldLoadedEvent>().Publish(new PlayfieldLoadedEventArgs {PlayfieldId = currentMap_.id});

				splashScreen_.Hide();
            }
			else
				splashScreen_.UpdateProgress(asyncRes_.progress * 13.31f);
		}
		private void LoadScene(AssetBundle ab) {
			OneSceneOnlyEvent<MainUpdate>.GlobalSubscribe(Update);

			// The capture is the file name after the last slash, up to its last underscore; for
			// "/maps/city_main_hd.unity3d" the scene name is "city_main".
			var regex = new Regex(@"\/([^\/]+)_[^\/]+\.unity3d");
			var sceneName = regex.Match(currentMap_.mapBundle).Groups[1].Value;			
			ab.ToString();			
			debugTimer.Stop();
			debugTimer = new global::TalriTec.Utils.DebugTimer("MAP:LoadLevelAdditiveAsync for map bundle");
			asyncRes_ = Application.LoadLevelAdditiveAsync(sceneName);
		}

		/// <summary>
		/// Builds titleIcons keyed by room id: rooms with an available quest get a quest icon
		/// first, then rooms with available work merge a work icon into it with
		/// MapTitleLogicIcon.Compare.
		/// </summary>
		private void LoadLocations_() {
			Reset();
			titleIcons = new Dictionary<int, MapTitleLogicIcon>();

			foreach( var npc in dataContext_.npcs.Values ) {
				if ( gameLogic_.IsAnyQuestAvalibleForNpc( npc ) )
					titleIcons[npc.roomId] = new MapTitleLogicIcon( true );
			}
			foreach (var room in dataContext_.roomVisuals.Values) {
				Works work;
				if (gameLogic_.IsAnyWorkAvalibleForObject(room, out work)) {
					// preTitle is null when the room has no quest icon, so Compare receives only
					// the work icon's rival as null.
					var preTitle = (titleIcons.ContainsKey(room.roomId)) ? titleIcons[room.roomId] : null;
					var stat = work.WorkRewardStat;
					// If any link in the reward stat's icon chain is missing, a parameterless icon
					// is used instead of one built from the stat.
					var dontCompare = (stat == null || stat.StatIcon == null || stat.StatIcon.WorldIcon == null);
					var title = dontCompare ? new MapTitleLogicIcon() : new MapTitleLogicIcon( stat );
					titleIcons[ room.roomId ] = MapTitleLogicIcon.Compare( preTitle, title );
				}
			}

			foreach (var location in currentMap_.LocationsMap) {
				var viewmodel = new MapLocationViewModel(location, titleIcons);
				viewmodel.TitleClicked +=HandleTitleClicked;
				viewmodel.RoomsLoaded += HandleRoomsLoaded;
				HideTitle(viewmodel.Location.id, viewmodel.Title);
				locations_.Add(viewmodel);

				splashScreen_.UpdateProgress( 1);
			}


			// The final pass also covers room titles, which the per-location HideTitle above does
			// not touch.
			UpdateTitles();
		}
		private TalriTec.Utils.DebugTimer debugTimer;

		/// <summary>
		/// Rooms can finish loading after their location is created, so their titles need the
		/// current lock visibility applied then.
		/// </summary>
		void HandleRoomsLoaded(MapLocationViewModel obj)
		{
			UpdateTitles();
		}
	}

	[Serializable]
	public sealed class ComicsPlayfieldState : IDisposable, IPlayfieldState {
		private IEventAggregator eventAggregator;

		/// <summary>
		/// Publishes PlayComicsEvent immediately, so playback is requested as soon as the state is
		/// constructed.
		/// </summary>
		public ComicsPlayfieldState(int comicsId) {
			Debug.Log("pre-playing comics #" + comicsId );
			eventAggregator = NiftyInsert.Get<IEventAggregator>();
			PlayfieldId = comicsId;
			eventAggregator.GetEvent<PlayComicsEvent>().Publish(new PlayComicsEventArgs{comicsId=comicsId});
		}

        public ICameraController CameraController { get; private set; }

		public PlayfieldStateType Type {
			get { return PlayfieldStateType.Comics; }
        }
		
		public int PlayfieldId { get; set; }

		public void Dispose()
		{
		}
	}
}
