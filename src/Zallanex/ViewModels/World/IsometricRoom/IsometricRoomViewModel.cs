/*
 * Drives one isometric room scene from data to playable state. Setting Room finds or creates the
 * room's persisted record, then a task posted 250 ms later loads the movement mask (from inline
 * JSON or an AMF asset), sets up the coordinate converter and requests the room's asset bundle.
 * When the bundle arrives, the code builds batched background tiles, spawns pooled visual objects,
 * creates the player and NPC actors, and waits until every actor loader reports Loaded before
 * publishing the room-loaded events and hiding the splash screen. Pointer clicks raycast into the
 * scene and walk the player to the touched object or cell, running the object's command on
 * arrival. The movement mask is shared state: an NPC's cell is blocked while it is visible, and
 * the player's cell position is saved to persistence on quit or destruction.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using TalriTec.Assets;
using TalriTec.EventModel;
using TalriTec.Infrastructure;
using TalriTec.Interactive;
using TalriTec.JsTree;
using TalriTec.Managers;
using TalriTec.Threading;
using TalriTec.Utils;
using Zallanex.DataLayer.Amf;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.DataLayer.Persistence;
using Zallanex.Events;
using Zallanex.Infrastructure;
using Zallanex.Managers;
using Zallanex.Models;
using Zallanex.Utils;
using Zallanex.ViewModels.World;
using Ninject;
using UnidecodeSharpFork;
using UnityEngine.EventSystems;
using System.IO;

namespace Zallanex.ViewModels.World.IsometricRoom
{
	public class IsometricRoomViewModel : TalriTec.Mvvm.ViewModelBase
	{
		#region Loads

		public const string maskLoad_ = "mask";
		public const string backgroundLoad_ = "background";
		public const string roomLoad_ = "room";

		#endregion

		#region Prefabs

		/// <summary>
		/// Template cloned by InitializePlayer_ and InitializeNpc for the player and for every NPC
		/// record.
		/// </summary>
		public IsometricActor actorPrefab;

		#endregion

		#region Services

		[Inject]
		ISceneInput SceneInput { get; set; }

		[Inject]
		ICoordinateConverter CoordConverter { get; set; }

		[Inject]
		MhlAmfTestDataContext DataContext { get; set; }

		[Inject]
		IAudioManager AudioManager { get; set; }

		[Inject]
		IAssetManager AssetManager { get; set; }

		#endregion

		#region Editor Simplification UnityEngine.EventSystems.PhysicsRaycaster

		/// <summary>
		/// Handed to SceneInput in BuildRoom_ so pointer clicks are raycast against this scene.
		/// </summary>
		public UnityEngine.EventSystems.PhysicsRaycaster sceneRaycaster;
		public tk2dCamera isometricCamera;

		#endregion

		#region Scene Objects

		public IsometricActor player;

		public tk2dStaticSpriteBatcher backgroundBatcher;
		public tk2dSpriteFromTexture background;

		public IsometricActor Player
		{
			get { return player; }
			private set { player = value; }
		}

		#endregion

		#region Loaded Screen Objects

		/// <summary>
		/// Pooled visual objects spawned by BuildVisuals_; Cleanup_ recycles them and OnDestruction
		/// destroys them.
		/// </summary>
		List<IsometricObject> assets_;
		List<IsometricActor> npcs_;
		/// <summary>
		/// NPC records grouped by grid cell, so a cell can stay blocked while any available NPC
		/// stands on it even if another NPC there is hidden.
		/// </summary>
		Dictionary<Vector2, List<Npcs>> npcsByCells_;

		public List<IsometricObject> Assets
		{
			get { return assets_; }
			private set
			{
				// Reassigning the same list reference does nothing.
				if (Assets == value) return;
				assets_ = value;
			}
		}

		#endregion

		#region Other Cached Values

		tk2dSpriteCollectionData spriteCollection_;
		Vector3 downPos;

		#endregion

		#region BundlingHandles

		/// <summary>
		/// Held so the bundle can be disposed by Cleanup_ before another room loads, and by
		/// OnDestruction.
		/// </summary>
		IAssetHandle<AssetBundle> roomBundle_;
		IAssetHandle<Texture2D> backgroundHandle_;

		#endregion

		public IsometricRoomViewModel()
		{

		}

		public Rooms Room
		{
			get { return room_; }
			set
			{
				// Each assignment reruns Update_, even with the same room, which restarts the
				// whole mask-and-bundle load chain.
				room_ = value;
				Update_();
			}
		}

		/// <summary>
		/// A first visit creates a RoomData and marks persistence dirty. Mask loading is posted 250
		/// ms later instead of running inline, so the rest of the load starts from the dispatcher.
		/// </summary>
		void Update_()
		{
			if (Room == null) return;
			name = Room.title;
			if (DataPersistence.Data.RoomsData.ContainsKey(Room.id))
			{
				roomData_ = DataPersistence.Data.RoomsData[Room.id];
			}
			else
			{
				roomData_ = new RoomData();
				roomData_.RoomId = Room.id;
				DataPersistence.Data.RoomsData[Room.id] = roomData_;
				DataPersistence.Dirty();
			}
			Dispatcher.Current.PostTask(() => LoadMasks_(Room.mask, Room.json), TimeSpan.FromMilliseconds(250));
		}

		/// <summary>
		/// Counts progress units: 10 fixed, one per NPC plus one, two more, then one per tile and
		/// one per visual. For example, 3 NPCs, 20 tiles and 5 visuals give 10+4+1+1+20+5 = 41.
		/// </summary>
		float GetTotalProgress_()
		{
			float total = 10f;
			total += Room.NpcsRoom.Count + 1;
			total++;
			total++;
			total += Room.RoomTilesRoom.Count;
			total += Room.RoomVisualsRoom.Count;
			return total;
		}

		#region LifeTime Hooks

		/// <summary>
		/// Set from ChangeLockUserInterface events; while true, HandlePointerClick_ ignores clicks.
		/// </summary>
		bool externalLock = false;

		/// <summary>
		/// Creates the collections before any load can use them and pushes the background batcher
		/// far behind other sprites with sorting order -10000. Each culling-mask line clears one
		/// layer bit, so this camera skips the UI, Avatar, Particle Layer and Logic layers. NPC
		/// visibility events are filtered to NPCs of the current room.
		/// </summary>
		protected override void OnAwake()
		{
			npcsByCells_ = new Dictionary<Vector2, List<Npcs>>();
			var eventAggregator = NiftyInsert.Get<TalriTec.EventModel.IEventAggregator>();
			AddSubscription(eventAggregator.GetEvent<ChangeLockUserInterface>().Subscribe(ChangeLock));
			npcs_ = new List<IsometricActor>();
			var r = backgroundBatcher.GetComponent<MeshRenderer>();
			r.sortingOrder = -10000;
			Assets = new List<IsometricObject>();
			isometricCamera.CameraSettings.orthographicPixelsPerMeter = 0.5f;
			var mainCam = isometricCamera.GetComponent<Camera>();
			mainCam.cullingMask &= ~(1 << LayerMask.NameToLayer("UI"));
			mainCam.cullingMask &= ~(1 << LayerMask.NameToLayer("Avatar"));
			mainCam.cullingMask &= ~(1 << LayerMask.NameToLayer("Particle Layer"));
			mainCam.cullingMask &= ~(1 << LayerMask.NameToLayer("Logic"));
			AddSubscription(EventAggregator.GetEvent<NpcVisibilityChangedEvent>().Subscribe(OnNpcVisibilityChanged_, args => Room != null && Room.NpcsRoom.Contains(args.Npc)));

		}

		/// <summary>
		/// Guarded because quitting can happen before the room data, converter or player exists.
		/// </summary>
		public void OnApplicationQuit()
		{
			if (roomData_ != null && CoordConverter != null && Player != null)
			{
				roomData_.PlayerPosition = CoordConverter.ScreenToWorldCells(Player.Position);
				DataPersistence.Dirty();
			}
		}

		/// <summary>
		/// The player's cell is saved before the player object is destroyed, because saving reads
		/// Player.Position. The click handler is detached so input stops reaching a destroyed room.
		/// </summary>
		protected override void OnDestruction()
		{
			if (roomBundle_ != null)
				roomBundle_.Dispose();
			roomBundle_ = null;
			if (backgroundHandle_ != null)
				backgroundHandle_.Dispose();
			backgroundHandle_ = null;
			SceneInput.PointerClick -= HandlePointerClick_;
			if (roomData_ != null && CoordConverter != null && Player != null)
			{
				roomData_.PlayerPosition = CoordConverter.ScreenToWorldCells(Player.Position);
				DataPersistence.Dirty();
			}
			if (Player != null)
			{
				Destroy(Player.gameObject);
				Player = null;
			}
			foreach (var npc in npcs_)
				Destroy(npc.gameObject);
			foreach (var asset in Assets)
				Destroy(asset.gameObject);
			EventAggregator.GetEvent<SoundEnabledEvent>().Unsubscribe(OnSoundEnabled);
			AudioManager.StopMusic();
			base.OnDestruction();
		}

		void ChangeLock(ChangeLockUserInterfaceArgs obj)
		{
			externalLock = obj.Lock;
		}

		void OnNpcVisibilityChanged_(NpcVisibilityChangedEventArgs args)
		{
			// A visible NPC blocks its cell. A hidden one frees it unless another available NPC
			// shares the cell.
			ChangeWorldCellWalkable(args.Npc.posX, args.Npc.posY, !args.IsVisible);
		}

		#endregion

		void HandlePointerClick_(object sender, PointerEventArgs e)
		{
			// A click already consumed by another handler is skipped. Marking it used keeps later
			// handlers from acting on it too.
			if (externalLock || e.Used) return;
			e.Use();
			TouchObjects_(e.PointerEventData.position);
		}

		/// <summary>
		/// The default target is the cell under Input.mousePosition; the ray itself is cast from
		/// hitPoint. If the ray hits an IsometricObject, the target becomes its
		/// InteractionPosition, or its BaseMiddlePosition when that is zero, and its command and
		/// facing direction are kept for arrival. The ray length is the far clip distance minus the
		/// near clip distance.
		/// </summary>
		void TouchObjects_(Vector3 hitPoint)
		{
			ICommand command = null;
			RaycastHit hit;
			var ray = isometricCamera.camera.ScreenPointToRay(hitPoint);
			var distance = isometricCamera.camera.farClipPlane - isometricCamera.camera.nearClipPlane;
			var roomPos = ScreenToRoomPosition_(Input.mousePosition);
			var target = CoordConverter.ScreenToWorldCells(roomPos);
			var facingDirection = Vector3.zero;
			if (Physics.Raycast(ray, out hit, distance))
			{
				var touched = hit.collider.gameObject.GetComponent<IsometricObject>();
				if (touched != null)
				{
					command = touched.ImpactCommand;
					if (touched.InteractionPosition != Vector3.zero)
						target = CoordConverter.ScreenToWorldCells(touched.InteractionPosition);
					else
						target = CoordConverter.ScreenToWorldCells(touched.BaseMiddlePosition);
					facingDirection = touched.InteractionDirection;
				}
			}
			// A null path means no walk, so no arrival handler is attached.
			var pathData = Player.FindPathAndGoTo(target);
			if (command != null && pathData != null)
			{
				pathData.PathComplete +=
					(sender, e) =>
					{
						// A cancelled walk skips the command, but the facing still applies. The
						// facing is posted to the dispatcher rather than run inside the completion
						// callback.
						if (!e.Cancelled && command.CanExecute(null))
						{
							command.Execute(null);
						}
						if (facingDirection != Vector3.zero)
						{
							Dispatcher.Current.PostTask(() => Player.UpdateSkeletonByDirection_(facingDirection));
						}
					};
			}
		}

		/// <summary>
		/// Like a click walk, but it starts from a screen position without raycasting and sets no
		/// facing. It returns the path so callers can attach more handlers.
		/// </summary>
		PathData GetPathAndGotoPosition_(Vector3 position, ICommand onCompleteCommand = null)
		{
			var roomPos = ScreenToRoomPosition_(position);
			roomPos = CoordConverter.ScreenToWorldCells(roomPos);
			var pathData = player.FindPathAndGoTo(roomPos);
			if (onCompleteCommand != null && pathData != null)
			{
				pathData.PathComplete +=
					(sender, e) =>
					{
						if (!e.Cancelled && onCompleteCommand.CanExecute(null))
						{
							onCompleteCommand.Execute(null);
						}
					};
			}
			return pathData;
		}

		/// <summary>
		/// There are three branches. Inline JSON is parsed at once; otherwise the AMF asset at
		/// masksUrl is parsed once it loads. With neither, WorldGrid becomes null and the room
		/// loads without a converter update. Only the first mask of a parsed set is used.
		/// </summary>
		void LoadMasks_(string masksUrl, string json)
		{
			var mdr = new MovementDataReader();
			if (string.IsNullOrEmpty(json))
			{
				if (string.IsNullOrEmpty(masksUrl))
				{
					WorldGrid = null;
					LoadRoom_(Room);
					return; // no mask
				}
				var handle = AssetManager.Get<AmfAsset>(masksUrl);
				handle.LazyCallOnAssetLoaded(amf =>
											 {
					mdr.ParseAMF(amf.Bytes);
					WorldGrid = mdr.Masks.Masks.Values.FirstOrDefault();
					UpdateMask();
				});
			}
			else
			{
				mdr.ParseJSON(json);
				WorldGrid = mdr.Masks.Masks.Values.FirstOrDefault();
				UpdateMask();
			}

		}
		/// <summary>
		/// The converter must know the grid and the room size before LoadRoom_, because actor and
		/// NPC placement later goes through WorldCellsToScreen.
		/// </summary>
		void UpdateMask()
		{
			const float SCALE = 4;
			CoordConverter.Update(WorldGrid, new Vector3(Room.width, Room.height), SCALE, 5);
			isometricCamera.CameraSettings.orthographicPixelsPerMeter = 0.5f;
			LoadRoom_(Room);
		}

		/// <summary>
		/// Scans with x outer and y inner, testing fills[y, x] and keeping Vector2(y, x). Setting
		/// both counters to their limits, plus the break, ends both loops on the first hit. If no
		/// cell is filled, cell (0,0) is returned.
		/// </summary>
		Vector3 GetFirstWalkable_()
		{
			var pos = new Vector2();
			for (var x = 0; x < WorldGrid.xMax; x++)
				for (var y = 0; y < WorldGrid.yMax; y++)
					if (WorldGrid.fills[y, x])
					{
						pos = new Vector2(y, x);
						y = WorldGrid.yMax;
						x = WorldGrid.xMax;
						break;
					}
			return CoordConverter.WorldCellsToScreen(pos);
		}
		/// <summary>
		/// A walkable start cell is returned as is. Otherwise every filled cell is compared by
		/// straight-line distance, and the strict comparison keeps the first one found on a tie.
		/// For example, start (3,3) is blocked and (3,4) and (4,3) are both at distance 1; (3,4) is
		/// reached first and wins.
		/// </summary>
		Vector3 GetClosestWalkable_(Vector3 playerStartPosition)
		{
			if (WorldGrid.fills[(int)playerStartPosition.x, (int)playerStartPosition.y])
			{
				return CoordConverter.WorldCellsToScreen(playerStartPosition);
			}
			var pos = Vector3.zero;
			var distance = float.PositiveInfinity;
			for (var x = 0; x < WorldGrid.xMax; x++)
				for (var y = 0; y < WorldGrid.yMax; y++)
				{
					if (!WorldGrid.fills[x, y]) continue;
					var nextPos = new Vector3(x, y);
					var nextDistance = Vector3.Distance(playerStartPosition, nextPos);
					if (nextDistance < distance)
					{
						distance = nextDistance;
						pos = nextPos;
					}
				}
			return CoordConverter.WorldCellsToScreen(pos);
		}

		/// <summary>
		/// A zero start position counts as unset. Coordinates outside 0 to subdivs-1 on either axis
		/// are logged and fall back to the first walkable cell; with subdivs 32, a start of (40,5)
		/// takes that fallback.
		/// </summary>
		Vector3 GetStartingPosition_()
		{
			var playerPos = Room.PlayerStartPosition;
			if (playerPos == Vector2.zero)
			{
				return GetFirstWalkable_();
			}
			var playerStartPosition = playerPos;
			if (playerStartPosition.x < 0 || playerStartPosition.x >= WorldGrid.subdivs || playerStartPosition.y < 0 || playerStartPosition.y >= WorldGrid.subdivs)
			{
				Log.Error("Wrong starting coordinates for player in room [{0}] - {1}, {2}", Room.id, Room.title, Room.PlayerStartPosition.ToString());
				return GetFirstWalkable_();
			}
			return GetClosestWalkable_(playerPos);
		}

		void LoadRoom_(Rooms room)
		{
			// The previous room's bundle, visuals and music are released before a new load begins.
			Cleanup_();

			// Without a bundle name nothing is built and no click handler is attached.
			if (room.roomBundle.IsNullOrEmpty())
			{
				Log.Error("Room[{0} - {1}] bundle is not set", room.id, room.title);
				return;
			}
			AudioManager.PlaySoundByCode(Room.roomEnterSound);


			var timer = new DebugTimer("Load isometric room bundle");
			roomBundle_ = AssetManager.Get<AssetBundle>(room.roomBundle);
			roomBundle_.LazyCallOnAssetLoaded(ab =>
											  {
				timer.Stop();
				BuildRoom_(ab);
			});
		}
		/// <summary>
		/// The sprite collection must exist before tiles and visuals are built. The actors are
		/// created in LoadBackground_ before the click handler is attached, so a click always finds
		/// Player set.
		/// </summary>
		void BuildRoom_(AssetBundle ab)
		{
			var t = new DebugTimer("Build isometric room");
			spriteCollection_ = ab.InstantiateMainAsset<tk2dSpriteCollectionData>(() => {
				Log.Error("No sprite collection data in room bundle for room [{0}] {1}", Room.id, Room.title);
			});

			BuildBackgrounds_();
			BuildVisuals_();
			LoadBackground_();

			SceneInput.SceneRaycaster = sceneRaycaster;
			SceneInput.PointerClick += HandlePointerClick_;
			t.Stop();
			AudioManager.PlayMusicByCode(Room.roomMusic, true);
			EventAggregator.GetEvent<SoundEnabledEvent>().Subscribe(OnSoundEnabled);
		}

		/// <summary>
		/// Music restarts when sound is turned back on.
		/// </summary>
		void OnSoundEnabled(SoundEnabledEventArgs obj)
		{
			if (obj.enabled)
			{
				AudioManager.PlayMusicByCode(Room.roomMusic, true);
			}
		}

		/// <summary>
		/// The null checks let this run before anything has loaded. Actors are not touched here,
		/// only bundle handles, visuals, music and the sound subscription.
		/// </summary>
		public void Cleanup_()
		{
			if (backgroundHandle_ != null)
				backgroundHandle_.Dispose();
			backgroundHandle_ = null;
			if (roomBundle_ != null)
				roomBundle_.Dispose();
			roomBundle_ = null;
			foreach (var asset in Assets)
				asset.Recycle();
			Assets.Clear();
			AudioManager.StopMusic();

			EventAggregator.GetEvent<SoundEnabledEvent>().Unsubscribe(OnSoundEnabled);
		}

		void UpdateInput_()
		{
			UpdateMaskControl_();
		}

		void UpdateMaskControl_()
		{
			// Works only when runtime debugging tools are enabled; Ctrl+M toggles the mask
			// overlay.
			if (!MhlUtils.ShowRuntimeDebuggingTools) return;
			if (Input.GetKey(KeyCode.LeftControl) && Input.GetKeyDown(KeyCode.M))
			{
				if (debugMask_ == null)
					AddDebugDraw_();
				else
				{
					Destroy(debugMask_.gameObject);
					debugMask_ = null;
				}
			}
		}

		/// <summary>
		/// Builds one batched sprite per tile, with the array sized to the tile count. Each sprite
		/// is looked up by its image file name without extension. x is shifted by 128, y is
		/// negated, and flip flags become -1 scales. For example, posX 100, posY 50 with flipX
		/// gives translation (228,-50) and scale (-1,1,1). Build runs once all sprites are set.
		/// </summary>
		void BuildBackgrounds_()
		{
			var i = 0;
			backgroundBatcher.batchedSprites = new tk2dBatchedSprite[Room.RoomTilesRoom.Count];
			foreach (var tile in Room.RoomTilesRoom)
			{
				var b = new tk2dBatchedSprite();
				b.spriteCollection = spriteCollection_;
				b.spriteId = spriteCollection_.GetSpriteIdByFilenameWithoutExtension(tile.Tile.image);
				b.name = tile.Tile.title;
				b.renderLayer = -1;
				backgroundBatcher.batchedSprites[i] = b;
				var pos = new Vector3(tile.posX + 128, -tile.posY);
				var flip = new Vector3(tile.flipX ? -1f : 1f, tile.flipY ? -1f : 1f, 1f);
				b.relativeMatrix.SetTRS(pos, Quaternion.identity, flip);
				i++;
			}
			backgroundBatcher.Build();

			var sz = new Vector3(Room.width, Room.height);
			var p = sz / 2f;
			p = new Vector3(p.x, p.y);
		}
		/// <summary>
		/// Each visual is spawned from the pool, parented to the room, initialized, rotated about Z
		/// by its rotate value in degrees, and split against the grid. Surface links are resolved
		/// only after every visual is spawned, so an owner later in the list is still found. A link
		/// whose target is missing is logged as non-fatal, and a repeated visual id makes links.Add
		/// throw.
		/// </summary>
		void BuildVisuals_()
		{
			var objects = new Dictionary<int, IsometricObject>();
			var links = new Dictionary<int, int>();
			foreach (var v in Room.RoomVisualsRoom)
			{
				var go = ObjectPoolManager.Instance.isometricObjectPrefab.Spawn();

				go.gameObject.transform.parent = gameObject.transform;
				go.Initialize(v, spriteCollection_);

				go.transform.localEulerAngles = new Vector3(0, 0, (float)v.rotate);

				go.Split(WorldGrid);
				objects[v.id] = go;
				if (v.SurfaceObject != null)
					links.Add(v.id, v.surfaceObjectId);
				SplashScreen.UpdateProgress(1);
				Assets.Add(go);
			}
			foreach (var link in links)
				Exceptions.TryFilterCatch(() => {
					objects[link.Key].Owner = objects[link.Value];
				}, Exceptions.NotFatal, e => Log.Error("Unable to put object object {1} on object {0}", link.Value, link.Key));
		}

		void LoadBackground_()
		{
			OnRoomEntered_();
		}

		#region Loading/Decomposition

		/// <summary>
		/// The actor is instantiated and returned at once, but its model, mask, position and speed
		/// are set in a task posted to the dispatcher, so callers get an uninitialized actor. A
		/// failed model lookup is logged, and Initialize still runs.
		/// </summary>
		IsometricActor InitializePlayer_(int actorId, Vector3 position)
		{
			IsometricActor actor = UnityEngine.Object.Instantiate(actorPrefab) as IsometricActor;
			actor.transform.parent = gameObject.transform;
			actor.CallPostAwake();
			Dispatcher.Current.PostTask(() =>
										{
				Exceptions.TryLogOnError(() => actor.Actor = DataContext.actors[actorId], "Unable to load player actor");
				actor.Initialize();
				actor.MovementMask = WorldGrid;
				actor.Position = position;
				actor.TimeScale = (float)DataContext.gameSettings.playerCharacterSpeed;
			});
			return actor;
		}

		/// <summary>
		/// Uses the same deferred setup as the player, but any failure renames the object to mark
		/// the error and logs it. The speed is fixed at 1, while the player's comes from game
		/// settings.
		/// </summary>
		IsometricActor InitializeNpc(int actorId, Vector3 position)
		{
			IsometricActor actorGo = UnityEngine.Object.Instantiate(actorPrefab) as IsometricActor;
			actorGo.transform.parent = gameObject.transform;
			Dispatcher.Current.PostTask(() =>
			{
				Actors model = null;
				try
				{
					model = DataContext.actors[actorId];
					actorGo.Actor = model;
					actorGo.Initialize();
					actorGo.MovementMask = WorldGrid;
					actorGo.Position = position;
					actorGo.TimeScale = 1;
										
				}
				catch (Exception e)
				{
					actorGo.name = string.Format("[{0}] Error Loading", actorId);
					Log.Error("Unable to load npc actor [{0}] - {1}:\n{2}", actorId, model != null ? model.title : string.Empty, e.FullMessage());
				}
			});
			return actorGo;
		}
		/// <summary>
		/// Returns true when any NPC registered on the cell has a set availability condition that
		/// evaluates to true. NPCs without a condition never block a cell.
		/// </summary>
		bool CheckIfCellHasEnabledNpcs_(int posX, int posY)
		{
			List<Npcs> npcs = null;
			var willBeOccupied = false;
			if (npcsByCells_.TryGetValue(new Vector2(posX, posY), out npcs))
			{
				foreach (var npc in npcs)
				{
					if (npc.availabilityCondition.IsSet)
					{
						var availability = npc.availabilityCondition.Value.Invoke<bool>().Ok;
						if (availability.ValueOrDefault())
						{
							willBeOccupied = true;
							break;
						}
					}
				}
			}
			return willBeOccupied;
		}
		/// <summary>
		/// Does nothing without a grid. Coordinates are clamped into it: with xMax 32, posX 40
		/// becomes 31 and -3 becomes 0. A cell occupied by an available NPC stays blocked whatever
		/// is requested.
		/// </summary>
		public void ChangeWorldCellWalkable(int posX, int posY, bool walkable)
		{
			if (WorldGrid == null) return;
			posX = Mathf.Clamp(posX, 0, WorldGrid.xMax - 1);
			posY = Mathf.Clamp(posY, 0, WorldGrid.yMax - 1);
			var occupied = CheckIfCellHasEnabledNpcs_(posX, posY);
			WorldGrid.fills[posX, posY] = occupied ? false : walkable;
		}

		[Inject]
		IPersistenceService DataPersistence { get; set; }
		/// <summary>
		/// The persisted record for the current room, set in Update_; it receives the player's cell
		/// on quit and destruction.
		/// </summary>
		RoomData roomData_;

		Rooms room_;

		[Inject]
		IGameLogic GameLogic { get; set; }
		/// <summary>
		/// The camera is parented to the player with a zero offset, so it follows the player. Each
		/// NPC is created, given a controller and flip, registered in npcsByCells_, and its cell is
		/// blocked according to Visible as read right after creation. Every actor, the player
		/// included, goes into the set that WaitForLoading_ drains.
		/// </summary>
		void OnRoomEntered_()
		{
			var actors = new HashSet<IsometricActor>();
			Player = InitializePlayer_(GameLogic.CurrentPlayerCharacter.Actor.id, GetStartingPosition_());
			var playerController = Player.gameObject.AddComponent<PlayerActorController>();
			playerController.IsometricActor = Player;
			isometricCamera.transform.parent = Player.transform;
			isometricCamera.transform.localPosition = Vector3.zero;
			actors.Add(Player);
			npcs_ = new List<IsometricActor>();
			foreach (var npc in Room.NpcsRoom)
			{
				var actorGo = InitializeNpc(npc.actorId, CoordConverter.WorldCellsToScreen(new Vector2(npc.posX, npc.posY)));
				npcs_.Add(actorGo);
				actors.Add(actorGo);
				var clonedNpc = npc;
				var controller = actorGo.gameObject.AddComponent<NpcActorController>();
				controller.CallPostAwake();
				controller.Npc = clonedNpc;
				actorGo.FlipX = clonedNpc.flipX;
				var npcCoords = new Vector2(npc.posX, npc.posY);
				if (!npcsByCells_.ContainsKey(npcCoords))
				{
					npcsByCells_[npcCoords] = new List<Npcs>();
				}
				npcsByCells_[npcCoords].Add(npc);
				ChangeWorldCellWalkable(npc.posX, npc.posY, !actorGo.Visible);
			}
			WaitForLoading_(actors);
		}

		[Inject]
		ISplashScreen SplashScreen { get; set; }

		/// <summary>
		/// Posted in order: the room's onEnter script, RoomLoadedEvent, PlayfieldLoadedEvent, then
		/// hiding the splash.
		/// </summary>
		void PostRoomLoadedEvent_()
		{
			Dispatcher.Current.PostTask(() =>
										{
				Room.onEnter.InvokeIfSet(this);
				EventAggregator.GetEvent<RoomLoadedEvent>().Publish(new RoomLoadedEventArgs { Room = Room });
				EventAggregator.GetEvent<PlayfieldLoadedEvent>().Publish(new PlayfieldLoadedEventArgs { PlayfieldId = Room.id });
				SplashScreen.Hide();
			});
		}

		/// <summary>
		/// One shared handler is used. It is declared as null first so the lambda can refer to
		/// itself when it unsubscribes from each loader. Each Loaded removes that actor from the
		/// set and adds progress, and the loaded events are posted once the set is empty. If a
		/// loader never raises Loaded, they are never posted.
		/// </summary>
		void WaitForLoading_(HashSet<IsometricActor> actors)
		{
			EventHandler loadedLambda = null;
			loadedLambda = (sender, args) =>
						   {
				var loader = sender as IsometricActorLoader;
				actors.Remove(loader.gameObject.GetComponent<IsometricActor>());
				if (actors.Count == 0)
				{
					PostRoomLoadedEvent_();
					Log.Info("RoomLoadedEvent");
				}
				loader.Loaded -= loadedLambda;
				SplashScreen.UpdateProgress(1);

			};
			foreach (var actor in actors)
				actor.isometricActorLoader.Loaded += loadedLambda;
		}
		#endregion

		#region Screen To Room Shift

		/// <summary>
		/// The camera centre minus half the visible extents gives the bottom-left corner, and
		/// pixels are scaled by world units per target-resolution pixel. For example, extents
		/// (2048,1536) with target width 1024 give a factor of 2. A camera at (1000,500) gives a
		/// corner of (-24,-268), so screen (100,50) maps to (176,-168).
		/// </summary>
		Vector3 ScreenToRoomPosition_(Vector3 screenPos)
		{
			var cameraPos = isometricCamera.transform.position;
			var cameraSize = (Vector3)isometricCamera.ScreenExtents.size;
			var sizeMult = (cameraSize.x / isometricCamera.TargetResolution.x);

			var halfScreenSize = cameraSize / 2f;

			var cameraAnchorPos = cameraPos - halfScreenSize;
			var screenSpacePos = cameraAnchorPos + screenPos * sizeMult;
			return screenSpacePos;

		}

		#endregion

		void FixedUpdate()
		{
			UpdateInput_();
			CreateRoomPreview_();
		}

		#region World Grid

		MovementMask worldGrid_;

		/// <summary>
		/// This one mask is handed to the coordinate converter, actors, visual splitting and
		/// walkability edits.
		/// </summary>
		public MovementMask WorldGrid
		{
			get { return worldGrid_; }
			private set
			{
				if (worldGrid_ == value) return;
				worldGrid_ = value;
			}
		}

		#endregion

		LocationMaskDebugDraw debugMask_;

		/// <summary>
		/// Replaces any existing overlay. It is placed at y = yMax*64 and z -1, and sorted 100
		/// above the background offset.
		/// </summary>
		void AddDebugDraw_()
		{
			if (debugMask_ != null)
			{
				Destroy(debugMask_.gameObject);
				debugMask_ = null;
			}
			var go = new GameObject("MaskDebug");
			go.transform.parent = transform;
			debugMask_ = go.AddComponent<LocationMaskDebugDraw>();
			const float PIXELS_PER_UNIT = 4f;
			debugMask_.PixelsPerUnit = PIXELS_PER_UNIT;
			debugMask_.Mask = WorldGrid;
			var pos = go.transform.localPosition;
			pos.y = WorldGrid.yMax * 64;
			pos.x = 0;
			pos.z = -1;
			go.transform.position = pos;
			go.renderer.sortingOrder = Models.SimpleTileConverter.ZOrderBackgroundOffset + 100;
		}

		/// <summary>
		/// Ctrl+S renders the whole room at quarter size into a PNG in a screenshots folder under
		/// the user's Documents folder. Integer division truncates, so a 4096 by 2050 room gives
		/// 1024 by 512.
		/// </summary>
		private void CreateRoomPreview_()
		{
			if (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl))
			{
				if (Input.GetKeyDown(KeyCode.S))
				{

					int width = Room.width / 4;
					int height = Room.height / 4;

					float screenAspect = (float)width / (float)height;
					float cameraAspect = isometricCamera.TargetResolution.x / isometricCamera.TargetResolution.y;
					float ratio = cameraAspect / screenAspect;

					// The mask overlay is hidden during capture and shown again afterwards.
					var maskObj = GameObject.Find("MaskDebug");
					if (maskObj != null)
						maskObj.SetActive(false);

					RenderTexture renderTexture = new RenderTexture(width, height, 24);

					GameObject screenshotCameraGameObject = new GameObject("SS Camera");
					Camera canon = screenshotCameraGameObject.AddComponent<Camera>();

					Rect r = canon.rect;
					Rect r2 = r;

					if (ratio < 1f)
					{
						r2.width = 1f;
						r2.height = ratio;
						r2.x = 0;
						r2.y = (1f - ratio) / 2f;
					}
					else
					{
						float inverse = 1f / ratio;
						r2.width = inverse;
						r2.height = 1f;
						r2.x = (1f - inverse) / 2f;
						r2.y = 0;
					}


					canon.isOrthoGraphic = true;
					// Half the room height with the camera at the room centre frames the full room
					// height; integer division truncates odd heights.
					canon.orthographicSize = Room.height / 2;
					canon.farClipPlane = isometricCamera.camera.farClipPlane;
					canon.nearClipPlane = isometricCamera.camera.nearClipPlane;
					canon.cullingMask = isometricCamera.camera.cullingMask;
					canon.transform.position = new Vector3(Room.width / 2f, Room.height / 2f);

					canon.targetTexture = renderTexture;

					Texture2D texture2D = new Texture2D(width, height, TextureFormat.RGB24, false);

					// The clear flags are switched to a solid colour for this one render, then
					// restored.
					var flags = canon.clearFlags;
					canon.clearFlags = CameraClearFlags.SolidColor;

					canon.Render();
					canon.clearFlags = flags;

					// ReadPixels copies from the active render texture, so it must be made active
					// first.
					RenderTexture.active = renderTexture;
					texture2D.ReadPixels(new Rect(0, 0, width, height), 0, 0);

					canon.targetTexture = null;
					RenderTexture.active = null;
					Destroy(renderTexture);
					byte[] bytes = texture2D.EncodeToPNG();
					var folderpath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments);
					String path = System.IO.Path.Combine(System.IO.Path.Combine(folderpath, "MHL-dev"), "screenshots");
					// The title is transliterated to ASCII, lowercased and has spaces replaced
					// with underscores, so "Old Mill" becomes old_mill.png; an existing file is
					// overwritten.
					string fileName = Room.title.Unidecode().ToLower().Replace(" ", "_") + ".png";
					path = System.IO.Path.Combine(path, fileName);
					if (!System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(path)))
					{
						System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path));
					}
					System.IO.File.WriteAllBytes(path, bytes);
					Debug.Log(string.Format("Took screenshot to: {0}", path));
					DestroyImmediate(screenshotCameraGameObject);

					if (maskObj != null)
						maskObj.SetActive(true);
				}
			}
		}
	}
}
