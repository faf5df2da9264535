/*
 * Ties one city-map room to its isometric collider object, to a room icon loaded from an asset
 * bundle and to a floating NiftyMapTitle. The constructor hides the collider's renderer,
 * subscribes to map focus updates and requests the icon bundle. When the bundle arrives,
 * HandleAssetLoaded builds both the icon and the title, so Visible, SetIconZOrder and the focus
 * fade only reach them after that point. Focus progress sets the icon alpha and the title's
 * animation flag, and a title click is republished as a room click event. MapTitleLogicIcon
 * describes which icon a logic title shows and picks the stronger of two candidates.
 */
using System;
using TalriTec.EventModel;
using TalriTec.Infrastructure;
using TalriTec.Utils;
using global::Services.GUIGenClass.Prefabs;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Events;
using Zallanex.Infrastructure;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Zallanex.ViewModels.World.CityMap
{
    public class MapRoomViewModel : IDisposable
    {
        #region Dependencies
        
        /// <summary>
        /// Kept even while no title exists; HandleAssetLoaded applies it when the title is created.
        /// </summary>
        private bool titleVisible;
        
        #endregion

        #region Private variables

        private IAssetManager assetManager_;
        private GameObject gameObject_;

        /// <summary>
        /// Set to true in the constructor; it gates both the bundle request and its release in
        /// Dispose.
        /// </summary>
        private bool useIcons;

        private IAssetHandle<AssetBundle> iconAssetHandle;

        private Rooms room_;
        private GameObject roomIcon;
        
        private RawImage roomIconImage;
        
        private MapTitleLogicIcon titleStatIcon;

        private IProjectionService projectionService_;
        
        private IEventAggregator eventAggregator_;

        #endregion

        #region Construction & destruction
        
        public MapRoomViewModel(MapLocationViewModel location, Rooms room, GameObject colliderGameObject, MapTitleLogicIcon statIcon)
        {
            gameObject_ = colliderGameObject;
            collider = ReadGameObject(colliderGameObject);
            
            useIcons = true;

            room_ = room;

            titleStatIcon = statIcon;
            
            // inject
            assetManager_ = NiftyInsert.Get<IAssetManager>();
            eventAggregator_ = NiftyInsert.Get<IEventAggregator>();
            
            // binding to events
            eventAggregator_.GetEvent<MapLocationFocusUpdateEvent>().Subscribe(UpdateFocus);
            
            // icons
            if (useIcons)
            {
                // The handle is requested by the room's bundle name; HandleAssetLoaded runs once
                // the download completes.
                iconAssetHandle = assetManager_.Get<AssetBundle>(room.roomIconBundle);
                iconAssetHandle.AssetDownloaded += HandleAssetLoaded;
            }
        }
        
        /// <summary>
        /// Raised after the icon and title are built; when it has a listener, the icon starts fully
        /// transparent.
        /// </summary>
        public event Action IconLoaded;

        #endregion

        #region Properties

        #region Public (ой, ты свой-свой, ну заходи, гостем будешь)

        public float Opacity { get; set; }

        public bool Visible
        {
            get { return titleVisible; }
            set
            {
                // Before the bundle loads, title is null, so only the stored flag changes.
                titleVisible = value;
                if (title != null)
                    title.gameObject.SetActive(titleVisible);
            }
        }

        public Rooms Room
        {
            get { return room_; }
        }

        public GameObject GameObject
        {
            get { return gameObject_; }
        }

        /// <summary>
        /// Takes the first BoxCollider under the object, including inactive children, and disables
        /// the first Renderer under it so the collider mesh is not drawn; indexing [0] throws
        /// IndexOutOfRangeException if either is absent.
        /// </summary>
        public static BoxCollider ReadGameObject(GameObject colliderGameObject)
        {
            var result = colliderGameObject.GetComponentsInChildren<BoxCollider>(true)[0];

            var renderer = result.GetComponentsInChildren<Renderer>(true)[0];
            renderer.enabled = false;
            
            return result;
        }
        
        public BoxCollider collider { get; private set; }
        
        // UI
        public NiftyMapTitle title { get; private set; }

        #endregion

        #endregion
        
        #region Methods
        
        #region Private

        /// <summary>
        /// Ignored until the icon exists; title is created together with the icon, so it is
        /// non-null here. Gaining focus at Progress 0.75 gives (0.25)*2 = 0.5, so the icon starts
        /// showing after 0.5; losing focus at 0.875 gives (0.125)*4 = 0.5, so it stays hidden until
        /// 0.75.
        /// </summary>
        private void UpdateFocus(MapLocationFocusUpdateEventArgs obj)
        {
            if (roomIcon != null)
            {
                float alpha;
                
                if (obj.WillGotFocus)
                    alpha = Mathf.Clamp01((obj.Progress - 0.5f) * 2);
                else
                    alpha = Mathf.Clamp01((obj.Progress - 0.75f) * 4);
                
                // This flag feeds the title's TotalVisible, so the title fades in or out with the
                // icon.
                title.VisibleByAnimation = alpha > 0;
                
                var color = new Color(1, 1, 1, alpha);
                roomIconImage.color = color;
            }
        }

        private void HandleClicked()
        {
            this.eventAggregator_.GetEvent<RoomTitleClickedEvent>().Publish(new RoomTitleClickedEventArgs(Room));
        }
        
        #endregion
        
        #region Public (никчтожным смертным, которые не живут здесь)

        /// <summary>
        /// Does nothing before the icon bundle has loaded.
        /// </summary>
        public void SetIconZOrder(int index)
        {
            if (roomIcon != null)
            {
                var roomIconRectTransform = roomIcon.GetOrSet<RectTransform>();
                roomIconRectTransform.SetSiblingIndex(index);
            }
        }
        
        #endregion

        #endregion

        #region Event handlers

        /// <summary>
        /// Builds the icon as a RawImage from the bundle's main asset, then creates the title.
        /// </summary>
        private void HandleAssetLoaded(object sender, EventArgs e)
        {
            roomIcon = new GameObject("Room icon");
            roomIconImage = roomIcon.AddComponent<RawImage>();
            var texture = (Texture2D)iconAssetHandle.Asset.mainAsset;
            roomIconImage.texture = texture;

            var canvasGroup = roomIcon.GetOrSet<CanvasGroup>();
            // The icon never takes input, so clicks pass through to the title.
            canvasGroup.blocksRaycasts = false;
            canvasGroup.interactable = false;

            var iconRectTransform = roomIcon.GetOrSet<RectTransform>();
            // Size is twice the texture's pixel size, e.g. 64x32 becomes 128x64.
            iconRectTransform.sizeDelta = new Vector2(texture.width, texture.height) * 2;

            var projectionService = NiftyInsert.Get<IProjectionService>();
            // Pins the icon 140 units above the room's object.
            projectionService.AddGuiProjectionToIsometricObject(roomIcon.transform, this.gameObject_.transform, new Vector3(0, 140, 0));
            
            // Making it the first sibling draws it behind every later sibling.
            iconRectTransform.SetAsFirstSibling();

            // add floating title
            title = new NiftyMapTitle(room_.title, this.gameObject_.transform, titleStatIcon);
            title.Clicked += HandleClicked;
            title.gameObject.SetActive(titleVisible);
            // The title stays hidden until a focus update sets this flag; ResetAlpha then snaps
            // its alpha without fading.
            title.VisibleByAnimation = false;
            title.AlphaTime = 0.15f;
            title.ResetAlpha();

            if (IconLoaded != null)
            {
                roomIconImage.color = new Color(1, 1, 1, 0);
                IconLoaded();
            }
        }

        #endregion

        #region Implementation of IDisposable

        public void Dispose()
        {
            if (useIcons)
            {
                if (roomIcon != null)
                    Object.DestroyImmediate(roomIcon);
                iconAssetHandle.Dispose();
                iconAssetHandle = null;
            }
            
            if (title != null)
                title.Dispose();
        }

        #endregion
    }

    public class MapTitleLogicIcon
    {
        public Stats stat;
        public bool isQuest;
        public bool isDefaultIcon;

        public MapTitleLogicIcon()
        {
            isDefaultIcon = true;
        }

        public MapTitleLogicIcon(Stats stat)
        {
            isDefaultIcon = false;
            this.stat = stat;
        }

        public MapTitleLogicIcon(bool isQuest)
        {
            isDefaultIcon = false;
            this.isQuest = isQuest;
        }

        /// <summary>
        /// Priority order: a non-null value, then a quest, then the higher stat order with ties
        /// going to a, and otherwise a. For example, orders 2 and 5 return b.
        /// </summary>
        public static MapTitleLogicIcon Compare(MapTitleLogicIcon a, MapTitleLogicIcon b)
        {
            // filtering nulls
            if (a == null)
                return b;

            if (b == null)
                return a;

            // filtering quests
            if (a.isQuest)
                return a;

            if (b.isQuest)
                return b;

            // comparing stats
            if (a.stat != null && b.stat != null)
            {
                if (a.stat.order >= b.stat.order)
                    return a;
                return b;
            }

            // else return first
            return a;
        }
    }
}
