/*
 * Owns the playfield root object and switches between playfield states. Each global show command
 * calls ClearOldStateAndLoadNewOne, which starts a load unless that state is already shown or
 * another load is running. After a 200 ms delay the old state is disposed. The empty scene and
 * then the Room scene load asynchronously while Update, driven by MainUpdate, reports progress.
 * LoadNextPlayfieldState then builds the new state and publishes the change events.
 */
using TalriTec.EventModel;
using TalriTec.JsTree;
using TalriTec.Mvvm;
using Zallanex.Datalayer;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Events;
using TalriTec.Utils; 
using TalriTec.Threading;
using System;
using Zallanex.Infrastructure;
using Zallanex.ViewModels.World.CityMap;
using Zallanex.ViewModels.World.IsometricRoom;
using UnityEngine;
using Ninject;
using TalriTec.EventModelUtils;

namespace Zallanex.ViewModels.World {

	public class Playfield {
		
		public Playfield(GameObject parent) {
			StateInited = false;
			gameObject = new GameObject("Playfield");	
			gameObject.transform.parent = parent.transform;
			gameObject.transform.position = Vector3.zero;

			// States such as PlayfieldIsometricState resolve Playfield from the container, so this
			// binding must exist before any state is built.
			NiftyInsert.Container.Bind<Playfield>().ToConstant(this).InSingletonScope();

			dataPersistence_ = NiftyInsert.Get<IPersistenceService>();
			eventAggregator_ = NiftyInsert.Get<IEventAggregator>();

			splashScreen_ = NiftyInsert.Get<ISplashScreen>();


			GlobalCommands.ShowMap.RegisterCommand(new TalriTec.Interactive.DelegateCommand<int>(( id) => {				
				ClearOldStateAndLoadNewOne( PlayfieldStateType.CityMap, id);	
			}));

			GlobalCommands.ShowRoom.RegisterCommand(new TalriTec.Interactive.DelegateCommand<int>((id) => {
				ClearOldStateAndLoadNewOne( PlayfieldStateType.IsometricRoom, id);
			}));

			GlobalCommands.PlayComics.RegisterCommand(	new TalriTec.Interactive.DelegateCommand<int>((id) => {
				ClearOldStateAndLoadNewOne( PlayfieldStateType.Comics, id);
			}));
			
			GlobalCommands.ShowMatch.RegisterCommand(	new TalriTec.Interactive.DelegateCommand<int>((id) => {
				ClearOldStateAndLoadNewOne( PlayfieldStateType.Match, id);
			}));

			GlobalCommands.ShowCheerleader.RegisterCommand(	new TalriTec.Interactive.DelegateCommand<int>((id) => {
				ClearOldStateAndLoadNewOne( PlayfieldStateType.Cheerleader, id);
			}));

			TalriTec.EventModelUtils.OneSceneOnlyEvent<MainUpdate>.GlobalSubscribe( Update);
			
		}

		private void ClearOldStateAndLoadNewOne(PlayfieldStateType nextType, int nextId) {
			if (State != null && State.Type == nextType && State.PlayfieldId == nextId) return;
			// A request made while a load is running is dropped, not queued.
			if (loadingSomething) return;
			this.nextType = nextType;
			this.nextId = nextId;

			splashScreen_.BeginLoading(100, nextType);

			this.loadingSomething = true;
			debugTimer = new DebugTimer("Scene cleared before loading {0} ({1})", nextType.ToString(), nextId);
			Dispatcher.Current.PostTask(Continue_, TimeSpan.FromMilliseconds(200));

		}
		
		[Inject]
		IAudioManager AudioManager { get; set; }


		private void Continue_() {
			if (State != null) {
				// The old state is disposed and unused assets are unloaded before the empty scene
				// loads.
				AudioManager.StopMusic();
				State.Dispose();
				
				UnityEngine.Resources.UnloadUnusedAssets();
				State = null;
			}

			LoadEmptyScene_();
		}

		private void LoadEmptyScene_() {
			var r = NiftyInsert.Get<ITriggerRegistry>() as TriggersRegistry;
			r.ClearAllTriggers();

			// loadStep 0 marks the empty scene; when it finishes, Update moves on to
			// LoadSceneRoom.
			loadStep = 0;
			sceneLoadingOperation = Application.LoadLevelAsync(Scenes.Empty);
		}

		private void LoadSceneRoom() {
			debugTimer.Stop();
			debugTimer = new DebugTimer("Load scene Room");
			
			loadStep = 1;
			sceneLoadingOperation = Application.LoadLevelAsync(Scenes.Room);
		}

		private void LoadNextPlayfieldState() {
			debugTimer.Stop();
			debugTimer = new DebugTimer("Building {0} ({1})", nextType.ToString(), nextId);
			switch (nextType) {
				case PlayfieldStateType.CityMap:
					State = new PlayfieldMapState();
					dataPersistence_.Data.MapId = nextId;
					MarketingSDKProxy.AdvertisingEnabled = true;
					break;

				case PlayfieldStateType.IsometricRoom:
					State = new PlayfieldIsometricState();
					dataPersistence_.Data.RoomId = nextId;
					MarketingSDKProxy.AdvertisingEnabled = true;
					break;
				case PlayfieldStateType.Comics:
					MarketingSDKProxy.AdvertisingEnabled = false;
					State = new ComicsPlayfieldState(nextId);
					
					break;
				case PlayfieldStateType.Match:
					MarketingSDKProxy.AdvertisingEnabled = false;
					// The PlayfieldId assignment below replaces this -1 with nextId.
					State = new MatchPlayfieldState(-1);
					break;
				case PlayfieldStateType.Cheerleader:
					MarketingSDKProxy.AdvertisingEnabled = false;
					State = new CheerleaderPlayfieldState(-1);
					break;
			}
			dataPersistence_.Flush();
			// For the isometric state this setter loads the room, because a new state still
			// reports id 0; a nextId of 0 loads nothing.
			State.PlayfieldId = nextId;

		    StateInited = true;
		    loadingSomething = false;

		    debugTimer.Stop();
			debugTimer = new DebugTimer("Handle Playfield Changed Event");
			
			PublishEvents();
		}

		private void PublishEvents() {
			eventAggregator_.GetEvent<GameStartedEvent>().Publish(new GameStartedEventArgs());
			eventAggregator_.GetEvent<PlayfieldStateChangedEvent>().Publish(new PlayfieldStateChangedEventArgs { NewState = State });
			debugTimer.Stop();
		}

		public bool StateInited { get; private set; }

		public GameObject gameObject { get; private set; }
		public Camera GameCamera;

		public ICameraController CameraController {
			get {
                if (State == null) return null;
				return State.CameraController;
			}
		}

		public IPlayfieldState State { get; private set; }

		private void Update() {
			if (sceneLoadingOperation == null) {
				
				return;
			}
			if (!sceneLoadingOperation.isDone) {
				// Each scene load fills half the bar: the empty scene covers 0 to 0.5 and the Room
				// scene 0.5 to 1. For example, loadStep 1 at progress 0.4 gives 0.7.
				var d = loadStep * 0.5f + sceneLoadingOperation.progress * 0.5f;
				splashScreen_.UpdateProgress(d);
				
				return;
			}
			
			// Cleared before the next step so a later Update does not handle the same finished
			// operation twice. With no operation pending, Update returns at once.
			sceneLoadingOperation = null;
			if (loadStep == 0) {
				LoadSceneRoom();
				return;
			}
			LoadNextPlayfieldState();
		}

		private bool loadingSomething = false;

		private PlayfieldStateType nextType;
		private int nextId;

		private readonly IPersistenceService dataPersistence_;

		private readonly IEventAggregator eventAggregator_;
		private readonly ISplashScreen splashScreen_;

		private DebugTimer debugTimer;

		private AsyncOperation sceneLoadingOperation;
		private int loadStep;
	}
}
