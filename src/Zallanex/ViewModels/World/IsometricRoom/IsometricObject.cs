/*
 * Renders one pooled room object from a RoomVisuals record and keeps its sprite, popups, sorting
 * and clickability in step with persisted state. Initialize stores the sprite collection first and
 * then assigns the visual, whose setter looks up or seeds the persisted record and rebuilds the
 * sprite, the work popups and the visibility in that order. Position, Owner and ZOrder share the
 * sprite's sorting order and pass it on to child popups. Visibility and enabled events, filtered
 * by visual id, update persisted flags and recompute renderer and collider state. Split can
 * replace the single renderer with clipped, separately sorted segments.
 */
using System;
using System.Collections.Generic;
using TalriTec.Extensions;
using TalriTec.FancyAmf;
using TalriTec.Interactive;
using TalriTec.Managers;
using TalriTec.Mvvm;
using Zallanex.DataLayer.Persistence;
using Zallanex.Events;
using Zallanex.Infrastructure;
using Zallanex.Models;
using Zallanex.DataLayer.Amf;
using Zallanex.DataLayer.JsTree;
using Zallanex.DataLayer.GeneratedAmf;
using Ninject;
using UnityEngine;
using Services.GUIGenClass.Prefabs;

namespace Zallanex.ViewModels.World.IsometricRoom
{
    public class IsometricObject : ViewModelBase, IResourceOrigin, IPoolable
    {
        [Inject]
        public IGameLogic GameLogic { get; set; }

        [Inject]
        private IFloatersService FloatersService { get; set; }

        [Inject]
        private IPersistenceService PersistenceService { get; set; }

        private IsometricObjectData PersistentData
        {
            get; set;
        }

        /// <summary>
        /// Subtracts the amount from the game statistic and shows a floater at the object's world
        /// position with the negated amount, so spending 5 shows -5.
        /// </summary>
        public void SpendResource(string statCode, int amount)
        {
            GameStatistic resource = GameLogic.GetStatistic(statCode);
            resource.Value -= amount;
            FloatersService.CreateResourceSpentFromWorldCoords(gameObject.transform.position, resource.Statistic, -amount);
        }

        /// <summary>
        /// Mirror of SpendResource: adds the amount and shows the floater with a positive value.
        /// </summary>
        public void DropLoot(string statCode, int amount)
        {
            GameStatistic resource = GameLogic.GetStatistic(statCode);
            resource.Value += amount;
            FloatersService.CreateResourceSpentFromWorldCoords(gameObject.transform.position, resource.Statistic, amount);
        }

        #region Data

        #region Owner
        /// <summary>
        /// Setting an owner copies the owner's sorting order and pushes this object's local z
        /// behind it from its own screen z-order. With integer division, tz = 250 gives z = -250/10
        /// - 1 = -26. Without an owner, z resets to 0 and the sorting order comes from its own
        /// position.
        /// </summary>
        public IsometricObject Owner {
            get { return parent_; }
            set
            {
                parent_ = value;
                Vector3 localPos = gameObject.transform.localPosition;

                if (parent_ != null)
                {
                    // zOrder
                    this.ZOrder = this.Owner.ZOrder;
                    int tz = Converter.ScreenToZOrder(this.Position + Origin);
                    localPos.z = -tz / 10 - 1;
                }
                else
                {
                    // zOrder
                    localPos.z = 0;

                    this.ZOrder = Converter.ScreenToZOrder(this.Position + Origin);
                }

                gameObject.transform.localPosition = localPos;
                UpdateWorkPositions_();
            }
        }
        #endregion

        /// <summary>
        /// Clears the visual, which only renames the object, then the owner, whose setter
        /// recomputes ZOrder, and then forces ZOrder to 0. Popups are destroyed both as children
        /// and through the tracked list, because popups are created without a parent.
        /// </summary>
        public void OnReturnToPool()
        {
            LocationVisual = null;
            this.collection_ = null;
            this.Owner = null;
            this.ZOrder = 0;
            foreach (WorkPopupViewModel viewModel in gameObject.GetComponentsInChildren<WorkPopupViewModel>())
            {
                UnityEngine.Object.Destroy(viewModel.gameObject);
            }
            foreach (var work in works_)
            {
                if (work != null && work.gameObject != null)
                {
                    UnityEngine.Object.Destroy(work.gameObject);
                }
            }
            works_.Clear();
        }

        /// <summary>
        /// The collection has to be stored before the visual, because the visual setter calls
        /// UpdateSprite_, which does nothing while collection_ is null.
        /// </summary>
        public void Initialize(RoomVisuals visualAsset, tk2dSpriteCollectionData collection)
        {
            collection_ = collection;
            this.LocationVisual = visualAsset;
        }

        #region LocationVisual
        public RoomVisuals LocationVisual
        {
            get { return locationVisual; }
            private set
            {
                // Assigning the same reference again returns before anything is rebuilt.
                if (locationVisual == value)
                {
                    return;
                }

                locationVisual = value;

                // A null visual only renames the object; PersistentData keeps the previous record.
                if (locationVisual == null)
                {
                    name = "IsometricObject";
                    return;
                }
                // The first time an id is seen, its persisted record is seeded from the visual's
                // disabled and hidden defaults; after that the persisted values win.
                if (!this.PersistenceService.Data.WorldObjects.ContainsKey(locationVisual.id))
                {
                    var wd = new IsometricObjectData();
                    wd.Disabled = locationVisual.disabled;
                    wd.Hidden = locationVisual.hidden;
                    PersistenceService.Data.WorldObjects[locationVisual.id] = wd;
                }
                PersistentData = PersistenceService.Data.WorldObjects[locationVisual.id];
                gameObject.name = string.Format("[{0}] {1}", locationVisual.id, locationVisual.VisualAsset.title);

                // UpdateSprite_ sets Origin and Position before the popups are anchored, and the
                // collider state set in UpdateWorks_ is recomputed last by
                // UpdateVisibilityAvailability_.
                UpdateSprite_();
                UpdateWorks_();
                UpdateVisibilityAvailability_();
            }
        }
        #endregion

        [Inject]
        private IProjectionService ProjectionService { get; set; }

        /// <summary>
        /// Anchors each popup to a "base_middle" child, created at Origin if missing, and projects
        /// the GUI popup onto it instead of parenting it.
        /// </summary>
        private void AddWork_(Works work)
        {
            Transform objSprite = transform.Find("base_middle");
            if (objSprite == null)
            {
                objSprite = new GameObject("base_middle").transform;
                objSprite.SetParent(transform);
                objSprite.localPosition = Origin;
            }

            var popupVM = GenClassTextPrefab.CreateIn<GenClassWorkPopup, WorkPopupViewModel>(null);

            ProjectionService.AddGuiProjectionToIsometricObject(popupVM.transform, objSprite);
            popupVM.Work = work;

            popupVM.Owner = this;

            works_.Add(popupVM);
        }

        /// <summary>
        /// World position plus the raw Origin offset; the offset is not run through the transform's
        /// rotation or scale.
        /// </summary>
        public Vector3 BaseMiddlePosition
        {
            get { return this.gameObject.transform.position + Origin; }
        }

        public Vector3 InteractionPosition
        { get; private set; }

        public Vector3 InteractionDirection
        { get; private set; }

        protected override void OnDestruction()
        {
            foreach (var work in works_)
            {
                if (work != null && work.gameObject != null)
                {
                    UnityEngine.Object.Destroy(work.gameObject);
                }
            }
            works_.Clear();
        }

        /// <summary>
        /// Tears down every existing popup, then builds one per work whose type is not disabled,
        /// and sorts each after creation.
        /// </summary>
        private void UpdateWorks_()
        {
            foreach (WorkPopupViewModel viewModel in gameObject.GetComponentsInChildren<WorkPopupViewModel>())
            {
                UnityEngine.Object.Destroy(viewModel.gameObject);
            }
            foreach (var work in works_)
            {
                if (work != null && work.gameObject != null)
                {
                    UnityEngine.Object.Destroy(work.gameObject);
                }
            }
            works_.Clear();

            if (LocationVisual == null)
            {
                return;
            }

            foreach (Works work in LocationVisual.WorksRoomVisual)
            {
                if (work.WorkType.disabled) { continue; }
                AddWork_(work);
            }
            foreach (var work in works_)
            {
                work.UpdateSorting();
            }

            // The collider is enabled only when the visual has works or an impact method, since
            // only then can the object be clicked.
            if (LocationVisual.WorksRoomVisual.Count == 0 && !LocationVisual.impact.IsSet)
            {
                meshCollider_.enabled = false;
            }
            else
            {
                meshCollider_.enabled = true;
            }
        }

        public Bounds Bounds
        {
            get { return meshCollider_.bounds; }
        }

        /// <summary>
        /// Needs both the collection and the visual. It rebuilds the sprite with a mesh collider
        /// type so the MeshCollider follows the sprite shape, then derives Origin, Position and the
        /// stand point.
        /// </summary>
        private void UpdateSprite_()
        {
            if (collection_ != null && LocationVisual != null)
            {
                sprite.SetSprite(collection_, collection_.GetSpriteIdByFilenameWithoutExtension(locationVisual.VisualAsset.image));

                sprite.GetCurrentSpriteDef().colliderType = tk2dSpriteDefinition.ColliderType.Mesh;
                sprite.Build();

                this.FlipX = LocationVisual.flipX;
                this.FlipY = LocationVisual.flipY;

                // calculate origin
                Bounds colliderBounds = meshCollider_.bounds;
                colliderBounds.size = this.sprite.GetBounds().size;
                colliderBounds.center = Vector3.zero;

                Origin = new Vector3(-colliderBounds.size.x / 2 + locationVisual.VisualAsset.baseMiddleX, colliderBounds.size.y / 2 - locationVisual.VisualAsset.baseMiddleY, 0f);
                // The stored coordinates are shifted by 128 in x and flipped in y, so posX 10 and
                // posY 40 give (138, -40). Going through the Position setter also updates ZOrder.
                Position = new Vector3(locationVisual.posX + 128, -locationVisual.posY);

                // A stand point of (0, 0) means none was given, and the base middle is used
                // instead.
                if (locationVisual.standX == 0 && locationVisual.standY == 0)
                {
                    InteractionPosition = BaseMiddlePosition;
                }
                else
                {
                    InteractionPosition = Converter.WorldCellsToScreen(new Vector3(locationVisual.standX, locationVisual.standY));
                }

                InteractionDirection = locationVisual.InteractionDirection;
            }
        }

        public bool FlipX
        {
            get { return this.sprite.FlipX; }
            set
            {
                this.sprite.FlipX = value;
            }
        }

        public bool FlipY
        {
            get { return this.sprite.FlipY; }
            set
            {
                this.sprite.FlipY = value;
            }
        }

        [Inject]
        private ICoordinateConverter Converter { get; set; }

        public Vector3 Origin
        {
            get;
            private set;
        }

        /// <summary>
        /// With an owner, local z is replaced by the negated z-order of the point and the sorting
        /// order is copied from the owner. Without an owner, the given z is kept and the sorting
        /// order comes from the point plus Origin.
        /// </summary>
        public Vector3 Position
        {
            get { return gameObject.transform.localPosition; }
            set
            {
                Vector3 localPos = value;

                if (this.Owner != null)
                {
                    // zOrder
                    this.ZOrder = this.Owner.ZOrder;
                    localPos.z = -Converter.ScreenToZOrder(localPos + Origin);
                }
                else
                {
                    this.ZOrder = Converter.ScreenToZOrder(localPos + Origin);
                }

                UpdateWorkPositions_();

                gameObject.transform.localPosition = localPos;
            }
        }

        /// <summary>
        /// Copies the sorting order into popups found among the children; popups that are only
        /// tracked in works_ are not reached here.
        /// </summary>
        private void UpdateWorkPositions_()
        {
            foreach (WorkPopupViewModel viewModel in GetComponentsInChildren<WorkPopupViewModel>())
            {
                viewModel.ZOrder = ZOrder;
            }
        }

        /// <summary>
        /// Backed directly by the sprite's SortingOrder. Every set is passed on to child popups.
        /// </summary>
        public int ZOrder
        {
            get { return this.sprite.SortingOrder; }
            set
            {
                this.sprite.SortingOrder = value;
                UpdateWorkPositions_();
            }

        }

        public Vector3 Scale
        {
            get { return this.sprite.scale; }
            set { this.sprite.scale = value; }
        }

        public Vector3 Size
        {
            get { return this.sprite.GetBounds().size; }
        }
        #endregion

        #region Internal
        /// <summary>
        /// Event filters ignore everything until a visual is assigned and then match by id. Any
        /// BoxCollider is removed at once and replaced by a MeshCollider, which all later collider
        /// logic uses.
        /// </summary>
        protected override void OnAwake()
        {
            works_ = new List<WorkPopupViewModel>();
            spriteParts_ = new List<tk2dClippedSprite>();
            this.AddSubscription(this.EventAggregator.GetEvent<IsometricObjectVisibilityChangedEvent>()
                .Subscribe(this.OnVisiblityChanged_, TalriTec.EventModel.ThreadOption.UIThread, e =>
                            this.LocationVisual != null && e.RoomPartVisual.id == this.LocationVisual.id));
            this.AddSubscription(this.EventAggregator.GetEvent<IsometricObjectEnabledChangedEvent>()
                .Subscribe(this.OnEnabledChanged_, TalriTec.EventModel.ThreadOption.UIThread, e =>
                            this.LocationVisual != null && e.RoomPartVisual.id == this.LocationVisual.id));

            var collider = this.GetComponent<BoxCollider>();
            if (collider != null)
            {
                DestroyImmediate(collider);
            }
            this.meshCollider_ = this.gameObject.AddComponent<MeshCollider>();

            ImpactCommand = new DelegateCommand<Transform>(this.DoImpact_);

            Click += HandleClick_;
        }

        private void HandleClick_(object sender, ViewModelPointerEventArgs e)
        {
        }

        public ICommand ImpactCommand { get; private set; }

        /// <summary>
        /// If the visual defines an impact method, it is invoked with this object; otherwise every
        /// visible work popup receives a click.
        /// </summary>
        private void DoImpact_(Transform owner)
        {
            if (!ImpactCommand.CanExecute(owner))
            {
                return;
            }

            LocationVisual.impact.AndThen((JsTreeMethod impact) => { impact.Invoke(this); })
                .OrElse(() =>
                {
                    foreach (var work in works_)
                    {
                        if (work.Visible)
                        {
                            work.ClickOnWork();
                        }
                    }
                });
        }

        /// <summary>
        /// The persisted flag stores the inverse of the event value, is marked dirty for saving,
        /// and the renderer and collider state are recomputed.
        /// </summary>
        private void OnEnabledChanged_(IsometricObjectEnabledChangedEventArgs obj)
        {
            PersistentData.Disabled = !obj.Enabled;
            PersistenceService.Dirty();
            UpdateVisibilityAvailability_();
        }

        private void OnVisiblityChanged_(IsometricObjectVisibilityChangedEventArgs obj)
        {
            PersistentData.Hidden = !obj.Visible;
            PersistenceService.Dirty();
            UpdateVisibilityAvailability_();
        }

        /// <summary>
        /// Visible needs a visual, a non-hidden record, and a visibility condition that evaluates
        /// to true; a missing condition counts as true. Once split, only the segments are toggled
        /// and the main renderer stays off.
        /// </summary>
        private void UpdateVisibilityAvailability_()
        {
            if (renderer != null)
            {
                var visible = LocationVisual != null && !this.PersistentData.Hidden
                    && this.LocationVisual.visibilityCondition.Map(i => i.Invoke<bool>().Value).ValueOr(true);
                if (spriteParts_ == null || spriteParts_.Count == 0)
                {
                    // this renderer object
                    renderer.enabled = visible;
                }
                else
                {
                    // sprite parts renderer objects
                    foreach (var pp in spriteParts_)
                    {
                        pp.renderer.enabled = visible;
                    }
                }
            }
            if (meshCollider_ != null)
            {
                // Clickable when not disabled and the visual has works or an impact method.
                var collisionOnlyForClick = !this.PersistentData.Disabled
                    && (this.LocationVisual.WorksRoomVisual.Count != 0
                    || this.LocationVisual.impact.IsSet);
                // Navigation collision needs a condition that is present and true; here a missing
                // condition counts as false, unlike the renderer check above.
                var forNavigation = !this.PersistentData.Disabled && !this.PersistentData.Hidden
                    && this.LocationVisual.visibilityCondition.Map(i => i.Invoke<bool>().Value).ValueOr(false);
                // The collider is also kept off while neither the main renderer nor any segment is
                // showing.
                meshCollider_.enabled = LocationVisual != null && (renderer.enabled || spriteParts_.Exists(p => p.renderer.enabled)) &&
                (collisionOnlyForClick || forNavigation);
            }
        }

        private MeshCollider meshCollider_;

        /// <summary>
        /// Destroys earlier segments first, so calling it again rebuilds from scratch. Nothing
        /// further happens when the visual has no JSON.
        /// </summary>
        public void Split(MovementMask Mask)
        {
            foreach (var part in this.spriteParts_)
            {
                if (part != null)
                {
                    UnityEngine.Object.Destroy(part.gameObject);
                }
            }
            this.spriteParts_.Clear();

            if (String.IsNullOrEmpty(LocationVisual.json))
            {
                return;
            }

            var info = new RoomVisualInfo(null, LocationVisual);
            info.ParseJSON(LocationVisual.json);

            // Non-object visuals are not segmented; they get a background sorting order offset by
            // forcedZOrder.
            if (!info.isObject)
            {
                this.sprite.SortingOrder = SimpleTileConverter.ZOrderBackgroundOffset + info.forcedZOrder;
            }
            else
            if (info.sectionsPoints != null && info.sectionsPoints.Length > 0)
            {
                // The whole sprite is hidden, and its z is set to -500 minus forcedZOrder through
                // Position, which keeps z because the object has no owner.
                renderer.enabled = false;

                var pos = this.Position;
                pos.z = -500 - info.forcedZOrder;
                this.Position = pos;

                // Each segment runs from its point to the next one, and the last runs to 1. Points
                // [0, 0.4] give clip ranges 0–0.4 and 0.4–1.
                for (int i = 0; i < info.sectionsPoints.Length; i++)
                {
                    float start = info.sectionsPoints[i];
                    float end;
                    if (i == info.sectionsPoints.Length - 1)
                    {
                        end = 1.0f;
                    }
                    else
                    {
                        end = info.sectionsPoints[i + 1];
                    }

                    // For flipped visuals, start and end are swapped before the clip rect is
                    // built.
                    if (this.LocationVisual.flipX)
                    {
                        var temp = end;
                        end = start;
                        start = temp;
                    }

                    var go = new GameObject("isometricObjectSegment");
                    var sprite = go.gameObject.AddComponent<tk2dClippedSprite>();
                    sprite.transform.parent = this.sprite.transform;
                    sprite.transform.localPosition = Vector3.zero;
                    sprite.transform.localRotation = Quaternion.identity;
                    sprite.SetSprite(collection_, collection_.GetSpriteIdByFilenameWithoutExtension(locationVisual.VisualAsset.image));
                    sprite.SortingOrder = this.sprite.SortingOrder;
                    sprite.ClipRect = new Rect(start, 0f, end - start, 1f);
                    sprite.FlipX = this.LocationVisual.flipX;
                    // Segment sorting comes from its own z value: sectionsZorder 3 with
                    // forcedZOrder 5 gives -(30 - 5) = -25, plus the objects offset.
                    sprite.SortingOrder = (int)(-(info.sectionsZorder[i] * 10f - info.forcedZOrder))
                        + SimpleTileConverter.ZOrderObjectsOffset;

                    sprite.renderer.enabled = false; // по умолчанию они выключены
                    spriteParts_.Add(sprite);
                }
            }
            // Turns on the new segments according to the current visibility rules and recomputes
            // the collider.
            this.UpdateVisibilityAvailability_();
        }

        /// <summary>
        /// Clipped segments created by Split; they are children of the sprite and are destroyed on
        /// the next Split.
        /// </summary>
        private List<tk2dClippedSprite> spriteParts_;
        /// <summary>
        /// Popups owned by this object; they are destroyed on reuse, on destruction and on every
        /// rebuild.
        /// </summary>
        private List<WorkPopupViewModel> works_;
        private IsometricObject parent_;
        public tk2dSprite sprite;
        tk2dSpriteCollectionData collection_;
        RoomVisuals locationVisual;
        Vector3 origin_;
        #endregion
    }
}
