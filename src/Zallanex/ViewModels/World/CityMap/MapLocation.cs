/*
 * Represents one location on the city map together with its rooms. The constructor checks the
 * location's rooms for the player's last room and for availability, and folds their title icons
 * through MapTitleLogicIcon.Compare. Only when some room is available does it find the scene
 * object, create the clickable NiftyMapTitle with an entry price and split the object into a main
 * view and a scheme view. GetFocus builds a view model for each available room tagged with IdMeta.
 * Once every room reports its icon loaded, the location shows the scheme view, publishes
 * LocationClickedEvent, orders the icons and sends the map camera to the rooms' centre. A
 * focus-change event with GotFocus false disposes the rooms and restores the main view.
 */
namespace Zallanex.ViewModels.World.CityMap
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Object = UnityEngine.Object;

    using TalriTec.EventModel;
    using TalriTec.Utils;

    using Holoville.HOTween;
    
    using Zallanex.DataLayer.GeneratedAmf;
    using Zallanex.Events;
    using Zallanex.Infrastructure;

    using UnityEngine;

    public class MapLocationViewModel : IDisposable
    {
        private GameObject gameObject_;
        private List<MapRoomViewModel> rooms_;
        private Locations mapLocation_;
        private IEventAggregator eventAggregator_;
        private MhlAmfTestDataContext dataContext_;

        private Vector2 sceneClickPosition_;
        private Vector3 cameraFocusOnPosition_;
        private float cameraFocusSize_;
        private Playfield playfield_;

        private int originalOffset_;
        /// <summary>
        /// Counts IconLoaded callbacks since the last CreateRooms_ and is compared with
        /// rooms_.Count.
        /// </summary>
        private int iconsLoaded;

        public event Action<MapLocationViewModel> TitleClicked;
        public event Action<MapLocationViewModel> RoomsLoaded;

        private NiftyMapTitle title_;
        private Dictionary<int, MapTitleLogicIcon> titleIcons;

        /// <summary>
        /// When false, the constructor left the scene members unset and Dispose does nothing.
        /// </summary>
        bool anyRoomAvalible = false;

        public MapLocationViewModel(Locations mapLocation, Dictionary<int, MapTitleLogicIcon> titleIcons)
        {
            nowInThisLocation = false;
            mapLocation_ = mapLocation;

            var currUser = NiftyInsert.Get<IPersistenceService>();

            MapTitleLogicIcon iconTitle = null;
            foreach (var room in mapLocation.RoomsLocation)
            {
                // A match marks the player as already inside, which waives the entry price in
                // TryGetPrice.
                if (currUser.Data.LastRoomId == room.id)
                {
                    nowInThisLocation = true;
                }

                if (IsRoomAvalible(room))
                {
                    anyRoomAvalible = true;
                }

                if (titleIcons.ContainsKey(room.id))
                {
                    var icon = titleIcons[room.id];
                    iconTitle = MapTitleLogicIcon.Compare(icon, iconTitle);
                }
            }

            if (anyRoomAvalible)
            {
                this.titleIcons = titleIcons;

                string name = mapLocation_.gameObject;
                gameObject_ = GameObject.Find(name);

                // A missing scene object disables the location, so Dispose skips it.
                if (gameObject_ == null)
                {
                    Log.Warning("Unabled to find game object {0}", name);
                    anyRoomAvalible = false;
                    return;
                }
            
                // After renaming, a later GameObject.Find by the data name no longer finds this
                // object.
                gameObject_.name = mapLocation_.title;

                this.title_ = new NiftyMapTitle(mapLocation_.title, this.gameObject_.transform, iconTitle);
                this.title_.trackPosition = true;
                this.title_.Clicked += HandleClicked;
                this.title_.VisibleByDistance = false;
                this.title_.ResetAlpha();

                this.SetPrice(title_);

                // The array includes inactive objects and the root itself, but only direct
                // children pass the parent check. A child named "scheme" becomes the scheme view,
                // and any other direct child becomes the main view, the last one winning.
                var childs = gameObject_.GetComponentsInChildren<Transform>(true);
                foreach (var transform in childs)
                {
                    if (transform.parent != gameObject_.transform)
                        continue;

                    if (transform.name == "scheme")
                    {
                        schemeGameObject = transform.gameObject;
                    }
                    else
                    {
                        mainGameObject = transform.gameObject;
                    }
                }

                // Both a scheme child and another direct child must exist here.
                mainGameObject.SetActive(true);
                schemeGameObject.SetActive(false);

                if (gameObject_ == null)
                {
                    Log.Warning("Unabled to find game object {0}", name);
                    return;
                }
                
                this.playfield_ = NiftyInsert.Get<Playfield>();

                this.eventAggregator_ = NiftyInsert.Get<IEventAggregator>();
                this.dataContext_ = NiftyInsert.Get<MhlAmfTestDataContext>();

                this.rooms_ = new List<MapRoomViewModel>();

                this.eventAggregator_.GetEvent<MapLocationFocusChangeEvent>().Subscribe(OnFocusChanged);
            }
        }

        public List<MapRoomViewModel> Rooms
        {
            get { return rooms_; }
        }

        public Locations Location
        {
            get { return mapLocation_; }
        }

        public GameObject GameObject
        {
            get { return this.gameObject_; }
        }

        /// <summary>
        /// True from CreateRooms_ until the first focus-change event after every room icon has
        /// loaded.
        /// </summary>
        public bool Lock { get; private set; }

        public bool gotFocus { get; private set; }

        public NiftyMapTitle Title
        {
            get { return title_; }
        }

        public bool nowInThisLocation { get; private set; }

        public GameObject mainGameObject { get; private set; }

        public GameObject schemeGameObject { get; private set; }

        private void HandleClicked()
        {
            if (TitleClicked != null)
            {
                TitleClicked(this);
            }
        }

        public void GetFocus()
        {
            gotFocus = true;
            CreateRooms_();
        }

        bool IsRoomAvalible(Rooms room)
        {
            var avalible = true;
            if (room.availabilityCondition.IsSet)
            {
                // A room without a condition counts as available; otherwise the condition is
                // invoked and its Value is cast to bool.
                avalible = (bool)room.availabilityCondition.Value.Invoke().Value;
            }
            return avalible;
        }

        private void CreateRooms_()
        {
            Lock = true;

            rooms_.Clear();

            var idMetas = gameObject_.GetComponentsInChildren<IdMeta>(true);

            var accCenter = Vector3.zero;

            var schemeBlank = GameObjectUtils.FindChild(schemeGameObject, "LocationBlank");
            var boxes = schemeBlank.GetComponentsInChildren<BoxCollider>(true);
            // The scheme stays active while its collider bounds and rooms are read, and is hidden
            // again after the loop.
            schemeGameObject.SetActive(true);
            var schemeBounds = boxes[0].bounds;
            // This width of the first box collider becomes the size passed to TweenCameraTo.
            cameraFocusSize_ = (schemeBounds.max - schemeBounds.min).x;

            var renderers = schemeBlank.GetComponentsInChildren<Renderer>(true);
            renderers[0].enabled = false;

            this.iconsLoaded = 0;
            var counter = 0;
            // Each IdMeta names a room id; available rooms become view models and add to the
            // centre sum, and unavailable ones go to ReadGameObject. An exception is logged per
            // room and the loop continues.
            foreach (var meta in idMetas)
            {
                try
                {
                    var dbRoom = dataContext_.rooms[meta.id];
                    if (IsRoomAvalible(dbRoom))
                    {
                        MapTitleLogicIcon titleIcon = null;
                        if (titleIcons.ContainsKey(dbRoom.id))
                        {
                            titleIcon = titleIcons[dbRoom.id];
                        }

                        var room = new MapRoomViewModel(this, dbRoom, meta.gameObject, titleIcon);
                        rooms_.Add(room);
                        accCenter += room.collider.transform.position;
                        counter++;

                        room.IconLoaded += HandleRoomIconLoaded;
                    }
                    else
                    {
                        MapRoomViewModel.ReadGameObject(meta.gameObject);
                    }
                }
                catch(Exception e)
                {
                    Log.Error(Exceptions.FullMessage(e));
                    Log.Error("4toto poshlo ne tak v lokacii {0}. Ne prokatila komnata {1}", this.Location.id, meta.id);
                }
            }
            schemeGameObject.SetActive(false);

            // Averages the room positions; for example, rooms at x 0 and 4 give 2. With no
            // available rooms no icon ever loads, so this value is never used.
            cameraFocusOnPosition_ = accCenter / counter;
        }

        public bool TryGetPrice(out int price, out Stats stat)
        {
            // A player already in this location gets no price. Otherwise the location's own
            // enterPrice applies when positive, and the global settings price and stat apply when
            // it is not.
            if (!this.nowInThisLocation)
            {
                if (mapLocation_.enterPrice > 0)
                {
                    price = (int)mapLocation_.enterPrice;
                    stat = mapLocation_.EnterPriceStat;
                    return true;
                }
                else
                {
                    var context = NiftyInsert.Get<MhlAmfTestDataContext>();
                    price = (int)context.settings.enterPrice;
                    stat = context.stats[context.settings.enterPriceStatId];
                    return true;
                }
            }

            price = 0;
            stat = null;
            return false;
        }

        private void SetPrice(NiftyMapTitle title)
        {
            int price;
            Stats stat;
            if (this.TryGetPrice(out price, out stat))
            {
                title.SetPrice(price, stat);
            }
        }

        private void HandleRoomIconLoaded()
        {
            iconsLoaded++;

            // Runs once, when the last room's icon arrives.
            if (iconsLoaded == rooms_.Count)
            {
                mainGameObject.SetActive(false);
                schemeGameObject.SetActive(true);
                title_.VisibleBySelection = false;

                // Subscribed here so that the focus-change event published after the camera's
                // tween clears Lock.
                eventAggregator_.GetEvent<MapLocationFocusChangeEvent>().Subscribe(Unlock);
                eventAggregator_.GetEvent<LocationClickedEvent>().Publish(new LocationClickedEventArgs(this));
                
                // Sorts by descending z, so the farthest room gets zLayer 0; z values 5 and 2 give
                // layers 0 and 1.
                rooms_.Sort((x, y) =>
                {
                    return y.GameObject.transform.position.z.CompareTo(x.GameObject.transform.position.z);
                });

                int zLayer = 0;
                foreach (var room_ in rooms_)
                {
                    // Unhooked so that later icon loads are not counted again.
                    room_.IconLoaded -= HandleRoomIconLoaded;
                    room_.Visible = true;

                    //HACK: Prevent two icons overlapping
                    room_.SetIconZOrder(zLayer);

                    SetPrice(room_.title);

                    zLayer += 1;
                }

                // The cast requires the current playfield state's controller to be a
                // MapCameraController.
                var cameraController = ((MapCameraController)playfield_.State.CameraController);
                cameraController.TweenCameraTo(this.cameraFocusOnPosition_, this.cameraFocusSize_);

                if (RoomsLoaded != null)
                {
                    RoomsLoaded(this);
                }
            }
        }
        
        private void  Unlock(MapLocationFocusChangeEventArgs obj)
        {
            // Unsubscribing itself makes Unlock fire only once per load.
            eventAggregator_.GetEvent<MapLocationFocusChangeEvent>().Unsubscribe(Unlock);
            Lock = false;
        }

        public void LooseFocus()
        {
            // Does nothing unless GetFocus ran.
            if (!gotFocus)
                return;

            foreach (var room in rooms_)
            {
                room.Visible = false;
            }
            CleanupRooms_();
            
            gotFocus = false;
            title_.VisibleBySelection = true;

            mainGameObject.SetActive(true);
            schemeGameObject.SetActive(false);
        }

        private void CleanupRooms_()
        {
            // rooms_ stays null when the constructor found no available room.
            if (rooms_ != null)
            {
                foreach (var room in rooms_)
                {
                    room.Dispose();
                }
                rooms_.Clear();
            }
        }
        
        public void OnFocusChanged(MapLocationFocusChangeEventArgs args)
        {
            // Only the focused location reacts, and only to a focus-lost event.
            if (!gotFocus)
                return;

            if (!args.GotFocus)
            {
                LooseFocus();
            }
        }

        public void Dispose()
        {
            // Skipped when the constructor set nothing up.
            if (this.anyRoomAvalible)
            {
                eventAggregator_.GetEvent<MapLocationFocusChangeEvent>().Unsubscribe(OnFocusChanged);

                if (gameObject_ != null)
                {
                    UnityEngine.Object.DestroyImmediate(gameObject_);
                }


                if (title_ != null)
                {
                    title_.Dispose();
                }

                CleanupRooms_();
            }
        }
    }
}
