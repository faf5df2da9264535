/*
 * Drives a single on-screen guide arrow that points the player at the next thing to tap: the city
 * map, a room, a work, an NPC, a phone application, the phone button or a shop item. Each public
 * Guide method reads the current playfield state and the UI objects it finds in the scene. It then
 * points the shared arrow, hides it, or steps one level outward by calling another Guide method
 * (work to room, room to map, application to phone). The arrow is found or created lazily through
 * SmhArrow, and pointToId records the last target so CheckID can filter ids while the arrow blocks
 * the UI. Most methods do nothing until Init has run, either from the constructor or on a
 * playfield state change.
 */
using System;
using System.Linq;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Events;
using Zallanex.ViewModels;
using Zallanex.ViewModels.World;
using Zallanex.ViewModels.World.CityMap;
using Zallanex.ViewModels.World.IsometricRoom;
using Zallanex.Extensions;
using Zallanex.Infrastructure;
using Ninject;
using TalriTec.EventModel;
using TalriTec.Extensions;
using UnityEngine;

namespace Zallanex.Services
{
    public class FollowupGuide : IFollowupGuide
    {
        /// <summary>
        /// Lookup tables for rooms, works, room visuals, NPCs and items, indexed by id; the Guide
        /// methods use the indexers without checking that the id exists.
        /// </summary>
        private readonly MhlAmfTestDataContext context_;
        /// <summary>
        /// Stays false until Init runs. While false, IsOnMap and IsOnRoom report false and most
        /// Guide methods return at once.
        /// </summary>
        private bool inited_ = false;

        [Inject]
        public FollowupGuide(MhlAmfTestDataContext context)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }
            // Rebinding to this constant makes later resolutions of IFollowupGuide from the
            // container return this instance.
            NiftyInsert.Container.Rebind<IFollowupGuide>().ToConstant(this);

            context_ = context;

            playfield_ = NiftyInsert.Get<Playfield>();
            // If the playfield already has a state, the guide is ready now; otherwise Init is
            // deferred until PlayfieldStateChangedEvent fires. Init may run more than once, which
            // is harmless because RecreateArrow only rebuilds a missing arrow.
            if (playfield_.StateInited)
            {
                Init(null);
            }
            else
            {
                Debug.Log("subscribe PlayfieldStateChangedEvent");
                var eventAgg = NiftyInsert.Get<IEventAggregator>();
                eventAgg.GetEvent<PlayfieldStateChangedEvent>().Subscribe(Init);
            }

            
        }

        /// <summary>
        /// Calls RecreateArrow on every read, so callers get a live arrow component even after the
        /// previous arrow object was destroyed.
        /// </summary>
        private SmhArrowViewModel SmhArrow
        {
            get
            {
                RecreateArrow();

                return smhArrow_;
            }
        }

        private SmartphoneViewModel Smartphone
        {
            get
            {
                // GameObject.Find only returns active objects, so a missing or inactive
                // "smartphone" object makes GetComponent fail here; GuideToApplication and
                // GuideToPhone read this first.
                return GameObject.Find("smartphone").GetComponent<SmartphoneViewModel>();
            }
        }

        private SmartphoneButtonViewModel SmartphoneButton
        {
            get
            {
                var ret = GameObject.Find("smartphoneButton").GetComponent<SmartphoneButtonViewModel>();
                return ret;
            }
        }

        private Optional<WorldBackButtons> RoomsMenu
        {
            get
            {
                // Callers unwrap this with ValueOrDefault and null-check the result before using
                // any back button.
                return UnityEngine.Object.FindObjectOfType<WorldBackButtons>();
            }
        }

        private bool IsOnMap
        {
            get
            {
                if (inited_ && playfield_.State != null)
                {
                    return playfield_.State.Type == PlayfieldStateType.CityMap;
                }

                return false;
            }
        }

        private bool IsOnRoom
        {
            get
            {
                if (inited_ && playfield_.State != null)
                {
                    return playfield_.State.Type == PlayfieldStateType.IsometricRoom;
                }

                return false;
            }
        }

        /// <summary>
        /// The event argument is ignored; the signature only has to match the
        /// PlayfieldStateChangedEvent subscription.
        /// </summary>
        private void Init(PlayfieldStateChangedEventArgs obj)
        {
            RecreateArrow();
            inited_ = true;
        }

        private void RecreateArrow()
        {
            // track removal of smhArrow_
            if (smhArrow_ == null || smhArrow_.gameObject == null)
            {
                // Unity reports a destroyed object as equal to null, so the check above also
                // catches an arrow removed by a scene change. An existing "_smh" object is reused
                // before a new prefab is created, and the new one is given that name so the next
                // lookup finds it.
                var smhGo = GameObject.Find("_smh");

                if (smhGo == null)
                {
                    smhGo = GenClassTextPrefab.CreateIn<global::Services.GUIGenClass.Prefabs.GenClassSmhArrow>(null).gameobject;
                    smhGo.name = "_smh";
                }

                smhArrow_ = smhGo.GetComponent<SmhArrowViewModel>();
            }
        }

        /// <summary>
        /// While the arrow blocks the UI, only the id of the current target passes; otherwise every
        /// id passes. For example, after GuideToRoom points at room 7, CheckID(7) is true and
        /// CheckID(8) is false. pointToId holds room, location, work, NPC or application ids
        /// depending on the last call, and is set to -1 for the phone button and shop targets.
        /// </summary>
        public bool CheckID(int id)
        {
            if (SmhArrow.BlockUI)
            {
                return id == pointToId;
            }
            return true;
        }

        public void HideSmh()
        {
            if (!inited_)
            {
                return;
            }

            SmhArrow.Hide();
        }

        /// <summary>
        /// Already on the map means there is nothing to guide to, so the arrow is hidden. Otherwise
        /// one of three back buttons is chosen: backToMap when it is active, backToLocationOrMenu
        /// when the menu is closed, and backToLocation when it is open.
        /// </summary>
        public void GuideToMap(Infrastructure.GuideInfo info)
        {
            if (!inited_)
            {
                return;
            }

            if(IsOnMap)
            {
                SmhArrow.Hide();
                return;
            }

            Debug.Log("FolloupGuide.GuideToMap");

            var roomsMenu = RoomsMenu.ValueOrDefault();
            if (roomsMenu != null)
            {
                if (roomsMenu.backToMap.IsActive())
                {
                    SmhArrow.PointTo(roomsMenu.backToMap.gameObject, new Vector2(0, 200), info);
                }
                else if (!roomsMenu.IsOpen)
                {
                    SmhArrow.PointTo(roomsMenu.backToLocationOrMenu.gameObject, new Vector2(0, 200), info);
                }
                else
                {
                    SmhArrow.PointTo(roomsMenu.backToLocation.gameObject, new Vector2(0, 200), info);
                }
            }
        }
        
        /// <summary>
        /// This method does not check inited_. When the phone is closed, it delegates to
        /// GuideToPhone with a fixed prompt instead of pointing at an application.
        /// </summary>
        public void GuideToApplication(int applicationId, Infrastructure.GuideInfo info)
        {
            if (Smartphone.IsOpen)
            {
                var applicationViewModels = Smartphone.applications.GetComponentsInChildren<ApplicationViewModel>();
                var appVm = applicationViewModels.FirstOrDefault(ap => ap.PhoneApplication.id == applicationId);

                if (appVm == null)
                {
                    Debug.LogError(string.Format("GuideToApplication: Application {0} cannot be found", applicationId));
                    HideSmh();
                }
                else
                {
                    // The offset is half the icon size plus 100 upward; an icon of 200 by 160
                    // gives an offset of (100, 180).
                    var size = appVm.GetComponent<RectTransform>().sizeDelta;
                    pointToId = applicationId;
                    SmhArrow.PointTo(appVm.gameObject, appVm.PhoneApplication.title, new Vector2(size.x / 2, size.y / 2 + 100), info);
                }
            }
            else
            {
                GuideToPhone("Достань телефон", info);
            }
        }

        public void GuideToQuest(int questId, Infrastructure.GuideInfo info)
        {
        }

        /// <summary>
        /// Chooses among three outcomes: hide when the phone is already open, hide when any
        /// non-dialog window is shown, and otherwise point at the phone button with msg.
        /// </summary>
        public void GuideToPhone(string msg, Infrastructure.GuideInfo info)
        {
            Debug.Log("FolloupGuide.GuideToPhone " + msg);

            if (Smartphone.IsOpen)
            {
                SmhArrow.Hide();
            }
            else
            {
                // Dialog windows are excluded, so a dialog alone does not stop the arrow from
                // pointing at the phone button.
                var activeWindows = UnityEngine.Object.FindObjectOfType<GuiViewModel>()
                    .windows
                    .Where(w => !(w is DialogViewModel));

                if (activeWindows.Any())
                {
                    Debug.Log("hiding arrow under window: " +
                        String.Join(", ",
                            UnityEngine.Object.FindObjectOfType<GuiViewModel>()
                                .windows
                                .Select(w => w.name)
                                .ToArray()));
                    SmhArrow.Hide();
                }
                else
                {
                    pointToId = -1;
                    SmhArrow.PointTo(SmartphoneButton.gameObject, msg, new Vector2(0, 150), info);
                }
            }
        }

        /// <summary>
        /// The work's room is found through two lookups: work to room visual, and room visual to
        /// room. When the player is already in that room, the camera centers on the work and the
        /// arrow points at it; otherwise the call becomes GuideToRoom for that room.
        /// </summary>
        public void GuideToWorkInRoom(int workInRoomId, Infrastructure.GuideInfo info)
        {
            if (!inited_ || playfield_.State == null)
            {
                return;
            }

            // just a id, i.e. not a visualId
            var roomId = GetRoomByWorkId(workInRoomId);

            Debug.Log("FolloupGuide.GuideToWorkInRoom " + workInRoomId);

            if (roomId == playfield_.State.PlayfieldId)
            {
                // Only visible work popups are searched; if the work's popup is hidden, the method
                // logs a warning and returns without moving the arrow.
                var workView = SelectWorkInCurrentPlayfield(workInRoomId).ValueOrDefault();
                if (workView == null)
                {
                    Logger.AddRecord("unable to find work in room " + workInRoomId, Logger.LoggerLevel.WARNING);
                    return;
                }

                var aligner = workView.GetComponent<AlignGuiToIsometricObject>();
                if (aligner == null)
                {
                    Logger.AddRecord("unable to get aligner from workView", Logger.LoggerLevel.WARNING);
                    return;
                }

                var cameraController = playfield_.State.CameraController;
                if (cameraController == null)
                {
                    Logger.AddRecord("unable to find CameraController in current playfield :(", Logger.LoggerLevel.WARNING);
                    return;
                }

                cameraController.SetCameraPosition(aligner.TrackedObject.position);
                pointToId = workView.Work.id;
                // The x offset cancels the content's local x position; content at x = 40 gives an
                // offset of (-40, 120). The text falls back to a fixed prompt when info.Text is
                // null.
                SmhArrow.PointTo(workView.content.gameObject, 
                    info.Text ?? "Выполни работу", new Vector2(-workView.content.transform.localPosition.x, 120), info);
            }
            else
            {
                GuideToRoom(roomId, info);
            }
        }

        public void GuideToAnyActiveWork(Infrastructure.GuideInfo info)
        {
            Debug.Log("FolloupGuide.GuideToAnyActiveWork");
        }

        /// <summary>
        /// Accessed through SmhArrow so that the arrow is recreated when missing.
        /// </summary>
        private SmhArrowViewModel smhArrow_;

        /// <summary>
        /// The last id the arrow was aimed at, which CheckID compares against.
        /// </summary>
        private int pointToId;

        private Playfield playfield_;

        /// <summary>
        /// On the map there are three cases. If the room's location has focus, the arrow points at
        /// the room inside it. If no location has focus, it points at the location and tweens the
        /// camera there. If another location has focus, it points at the back buttons. In a
        /// different room, the arrow goes to the room menu when both rooms share a location and to
        /// GuideToMap when they do not. In the target room itself, nothing happens.
        /// </summary>
        public void GuideToRoom(int roomId, Infrastructure.GuideInfo info)
        {
            if (!inited_)
            {
                return;
            }

            Debug.Log("FolloupGuide.GuideToRoom " + roomId);

            if(IsOnMap)
            {
                Rooms room = this.context_.rooms[roomId];
                var locationId = room.locationId;
                var mapState = (PlayfieldMapState)playfield_.State;
                var locations = ((PlayfieldMapState)playfield_.State).Locations;

                // A map location matches only if it has data, its id equals the room's locationId,
                // and its room list contains the room object taken from the context.
                var mapLocation = locations
                    .FirstOrDefault(loc => {
                        if (loc.Location == null)
                        {
                            return false;
                        }

                        if (loc.Location.id != locationId)
                        {
                            return false;
                        }
                         
                        if (!loc.Location.RoomsLocation.Contains(room)) {
                            return false;
                        }

                        return true;
                    });
                if (mapLocation != null)
                {
                    if (mapLocation.gotFocus)
                    {
                        var mapRoom = mapLocation.Rooms
                            .FirstOrDefault(r => r.Room.id == roomId);
                        if (mapRoom == null)
                        {
                            Debug.LogError(string.Format("Room {0} on location {1} not found", roomId, locationId));
                        }
                        else {
                            Debug.Log("Pointing to room " + roomId);
                            pointToId = mapRoom.Room.id;
                            // The room title object is passed to PointTo through
                            // info.ControlOverride, alongside the room object the arrow aims at.
                            info.ControlOverride = mapRoom.title.gameObject;
                            SmhArrow.PointTo(mapRoom.GameObject, "Зайди в комнату", new Vector2(0f, 120f), info);
                        }

                    }
                    else if (!mapState.someoneGotFocus)
                    {
                        pointToId = mapLocation.Location.id;
                        info.ControlOverride = mapLocation.Title.gameObject;
                        SmhArrow.PointTo(mapLocation.GameObject, new Vector2(0f, 120f), info);
                        mapState.CameraController.TweenCameraTo(mapLocation.GameObject, null);
                    }
                    else
                    {
                        var backButtons = RoomsMenu.ValueOrDefault();
                        if (backButtons != null)
                        {
                            var localPos = backButtons.backToMap.transform.localPosition;
                            // The arrow aims at the whole back-button container, but the offset
                            // adds backToMap's local position; a localPosition of (30, -50) gives
                            // an offset of (30, 130).
                            SmhArrow.PointTo(backButtons.gameObject, new Vector2(localPos.x, 180 + localPos.y), info);
                        }
                        else
                        {
                            Logger.AddRecord("[FolloupGuide] unable to find `backButtons`");
                        }
                    }
                }
            }
            else if(IsOnRoom)
            {
                var isoState = (PlayfieldIsometricState)playfield_.State;
                if (isoState.PlayfieldId != roomId)
                {
                    Rooms room = this.context_.rooms[isoState.PlayfieldId];
                    Rooms room2 = this.context_.rooms[roomId];


                    if (room.locationId == room2.locationId)
                    {
                        var backButtons = RoomsMenu.ValueOrDefault();
                        if (backButtons != null)
                        {
                            // With the menu closed, the arrow first points at the button that
                            // opens it. With the menu open, it points at the entry for the target
                            // room among the menu's items.
                            if (!backButtons.IsOpen)
                            {
                                SmhArrow.PointTo(backButtons.backToLocationOrMenu.gameObject, new Vector2(0, 200), info);
                            }
                            else
                            {
                                var roomItems = backButtons.roomsMenu.GetComponentsInChildren<RoomMenuItemViewModel>();
                                var roomItem = roomItems.FirstOrDefault(s => s.Room.id == room2.id);

                                if (roomItem == null)
                                {
                                    Debug.LogError(string.Format("GuideToRoom: Room {0} cannot be found", room2.id));
                                    HideSmh();
                                }
                                else SmhArrow.PointTo(roomItem.gameObject, new Vector2(0f, 100f), info);
                            }
                        }
                        else
                        {
                            Logger.AddRecord("[FolloupGuide] unable to find `backButtons`");
                        }
                    }
                    else GuideToMap(info);
                }
            }
        }

        /// <summary>
        /// In a room, the visible work of this type with the lowest cooldown is chosen. If that
        /// work is ready (cooldown zero or less), the arrow guides to it; otherwise the arrow
        /// guides to the room of the first work of this type in the data. When no visible work
        /// matches, that room is used as well. On the map, that room is used directly.
        /// </summary>
        public void GuideToWorkOfType(int workTypeId, Infrastructure.GuideInfo info)
        {
            if (!inited_)
            {
                return;
            }

            if (IsOnRoom)
            {
                SelectWorkOfTypeInCurrentPlayfield(workTypeId)
                    .AndThen(workView =>
                    {
                        if (workView.Cooldown <= 0f)
                        {
                            GuideToWorkInRoom(workView.Work.id, info);
                        }
                        else
                        {
                            GetRoomByWorkTypeId(workTypeId)
                                .AndThen(roomId => GuideToRoom(roomId, info));
                        }
                    })
                    .OrElse(() => GetRoomByWorkTypeId(workTypeId)
                        .AndThen(roomId => GuideToRoom(roomId, info)));
            }
            else if (IsOnMap)
            {
                GetRoomByWorkTypeId(workTypeId)
                    .AndThen(roomId => GuideToRoom(roomId, info));
            }
        }

        public void CheckId(int testID)
        {
        }

        /// <summary>
        /// Outside a room, the arrow guides to the NPC's room. Inside a room, it first checks
        /// whether this NPC's menu is already open and points at the menu's button. Otherwise it
        /// looks for the NPC's actor in the current playfield, falling back to GuideToRoom when the
        /// actor is not there.
        /// </summary>
        public void GuideToNpc(int npcId, Infrastructure.GuideInfo info)
        {
            if (!inited_)
            {
                return;
            }

            Debug.Log("GuideToNpc " + npcId);

            if (!IsOnRoom)
            {
                GuideToRoom(this.context_.npcs[npcId].roomId, info);
            }
            else
            {
                var npcViewModel = UnityEngine.Object.FindObjectOfType<NpcMenuViewModel>();
                if (npcViewModel != null && npcViewModel.enabled && npcViewModel.Npc.id == npcId)
                {
                    var aligner = npcViewModel.GetComponent<AlignGuiToIsometricObject>();
                    playfield_.State.CameraController.SetCameraPosition(aligner.TrackedObject.position);
                    pointToId = npcId;
                    SmhArrow.PointTo(npcViewModel.oneMode.gameObject, info.Text, new Vector2(0, 100), info);
                }
                else
                {
                    var npcs = playfield_.gameObject.GetComponentsInChildren<NpcActorController>();
                    var npcVm = npcs.FirstOrDefault(pc => pc.Npc.id == npcId);

                    if (npcVm == null)
                    {
                        GuideToRoom(this.context_.npcs[npcId].roomId, info);
                        return;
                    }

                    if (playfield_ != null && playfield_.State != null && playfield_.State.CameraController != null)
                    {
                        playfield_.State.CameraController.SetCameraPosition(npcVm.transform.position);

                        pointToId = npcId;
                        // A large upward offset of 440 is used for the actor itself, unlike the
                        // 100 used for the NPC menu button.
                        SmhArrow.PointTo(npcVm.gameObject, info.Text, new Vector2(0, 440), info);
                        
                        // Unlocks the canvas groups on the scene input object and its parents, so
                        // the actor stays reachable while the arrow is shown.
                        EnableSceneInput();
                    }
                }
            }
        }

        /// <summary>
        /// Formats the message and writes it at the SPECIAL logger level.
        /// </summary>
        private void Log(string fmt, params object[] objs)
        {
            Logger.AddRecord(string.Format(fmt, objs), Logger.LoggerLevel.SPECIAL);
        }

        /// <summary>
        /// When the shop is closed, the call becomes GuideToWorkInRoom with a fixed work id. When
        /// it is open, the item's tab is activated if needed, and the arrow points at the item's
        /// buy button. If the item view is not found or its buy button is inactive, the arrow is
        /// hidden.
        /// </summary>
        public void GuideToShopItem(int itemId, Infrastructure.GuideInfo info)
        {
            Log("itemId = {0}, blockUi = {1}", itemId, info.BlockUI);

            var shop = UnityEngine.Object.FindObjectOfType<ShopCloth2ViewModel>();
            if (shop == null)
            {
                Log("shop not found");
                return;
            }

            if (!shop.IsOpen)
            {
                GuideToWorkInRoom(12495, info);
                return;
            }

            var item = this.context_.items.Find(itemId).ValueOrDefault();
            if (item == null) {
                Log("[GuideToApplication] unknown item " + itemId);
                return;
            }

            var tabVm = shop.Tabs
                .FirstOrDefault(t => t.ShopItemType == item.ItemType);
            if (tabVm == null) {
                Log("Missed tab for item " + itemId);
                return;
            }

            if (!tabVm.Actived)
            {
                // The item's tab is activated before shop.Items is searched for the item's view.
                tabVm.HandleOnClick();
            }

            var itemVm = shop.Items.FirstOrDefault(it => it.ShopItem == item);
            if (itemVm == null)
            {
                Log("[GuideToShopItem] unable to find item " + item.id);
                HideSmh();
                return;
            }

            if (!itemVm.m_buyButton.IsActive())
            {
                HideSmh();
                return;
            }
        
            pointToId = -1;
            var buyButtonGo = itemVm.m_buyButton.gameObject;
            // The x offset is minus half the button width; a 120-wide button gives (-60, 100).
            SmhArrow.PointTo(buyButtonGo,
                info.Text,
                new Vector2(-buyButtonGo.RectTransform().sizeDelta.x / 2, 100), 
                info);
        }

        private Optional<SceneInputProxy> SceneInput
        {
            get
            {
                // Returns an empty Optional when no active "_sceneInput" object exists, so
                // EnableSceneInput then does nothing.
                var sceneInput = GameObject.Find("_sceneInput");
                if (sceneInput != null)
                {
                    return sceneInput.GetComponent<SceneInputProxy>();
                }
                else
                {
                    return Optional.None;
                }
            }
        }

        private void EnableSceneInput()
        {
            // Iterating the Optional runs the body once when a SceneInputProxy is present and not
            // at all otherwise.
            foreach (var input in SceneInput)
            {
                var canvasGroups = new System.Collections.Generic.List<CanvasGroup>();
                var my = input.GetComponent<CanvasGroup>();
                if (my != null)
                {
                    canvasGroups.Add(my);
                }
                canvasGroups.AddRange(input.GetComponentsInParent<CanvasGroup>());
                foreach (var cg in canvasGroups)
                {
                    cg.Unlock();
                }
            }
        }

        /// <summary>
        /// Only active popup objects are found, and only those marked Visible are kept. The result
        /// is a lazy query, so each enumeration filters again.
        /// </summary>
        private System.Collections.Generic.IEnumerable<WorkPopupViewModel> SelectWorksInPlayfield()
        {
            var workViewModels = UnityEngine.Object.FindObjectsOfType<WorkPopupViewModel>();
            var vmIterator = workViewModels.Where(view => view.Visible);
            return vmIterator;
        }

        private Optional<WorkPopupViewModel> SelectWorkInCurrentPlayfield(int workId)
        {
            var vmIterator = SelectWorksInPlayfield();
            var it = vmIterator.FirstOrDefault(view => view.Work.id == workId);
            return it;
        }

        /// <summary>
        /// Sorting by cooldown ascending puts the most ready work first; cooldowns of 5, 0 and 12
        /// select the work with 0.
        /// </summary>
        private Optional<WorkPopupViewModel> SelectWorkOfTypeInCurrentPlayfield(int workTypeId)
        {
            var vmIterator = SelectWorksInPlayfield();
            var it = vmIterator
                .Where(view => view.Work.workTypeId == workTypeId)
                .OrderBy(view => view.Cooldown)
                .FirstOrDefault();
            return it;
        }

        /// <summary>
        /// Returns the room of the first work of this type in the enumeration order of
        /// works.Values, or an empty Optional when no work has that type, in which case callers
        /// skip GuideToRoom.
        /// </summary>
        private Optional<int> GetRoomByWorkTypeId(int workTypeId)
        {
            return context_.works.Values
                .Where(work => work.workTypeId == workTypeId)
                .Select(work => context_.roomVisuals[work.roomVisualId].roomId)
                .FirstOpt();
        }

        /// <summary>
        /// The same two-step lookup as GetRoomByWorkTypeId, but for a single known work id, and it
        /// returns the room id directly.
        /// </summary>
        private int GetRoomByWorkId(int workId)
        {
            Works workData = this.context_.works[workId];
            RoomVisuals roomVisualData = this.context_.roomVisuals[workData.roomVisualId];
            var ret = roomVisualData.roomId;
            return ret;
        }
    }
}
