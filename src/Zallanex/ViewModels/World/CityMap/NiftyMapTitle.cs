/*
 * Shows a clickable floating title over an isometric world object, optionally with a logic icon
 * and a price. The constructor picks one of two prefabs by whether a MapTitleLogicIcon is given,
 * projects the title 50 units above the world transform, adds a button and subscribes Update to
 * the per-frame MainUpdate event. Visibility is the AND of four public flags. Each Update steps
 * the alpha toward 1 or 0, and ApplyAlpha recolors every part and turns input off at zero. Dispose
 * only removes the Update subscription.
 */
using System;
using global::Services.GUIGenClass.Prefabs;
using TalriTec.EventModel;
using TalriTec.EventModelUtils;
using TalriTec.Utils;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Infrastructure;
using UnityEngine;
using UnityEngine.UI;

namespace Zallanex.ViewModels.World.CityMap
{
    public class NiftyMapTitle : IDisposable
    {
        #region Properties
        
        public GameObject gameObject { get; private set; }

        /// <summary>
        /// All four flags must be true for TotalVisible; each one can hide the title on its own.
        /// </summary>
        public bool VisibleBySelection = true;
        public bool VisibleByLogic = true;
        public bool VisibleByAnimation = true;
        public bool VisibleByDistance = true;

        /// <summary>
        /// Set for logic titles that show a quest or stat icon, so distance never hides them.
        /// </summary>
        bool ignoreVisibleByDistance = false;

        #endregion

        #region Construction & destruction

        private Text text;
        private Image background;

        private Image currentIcon;
        private Text priceText;
        private Image priceIcon;
        private bool hasPrice = false;
        private RectTransform rect;

        /// <summary>
        /// Starts at -1 and is then forced to 0 or 1 by ResetAlpha.
        /// </summary>
        private float resultAlpha;

        private bool logic;
        
        private float alphaStep;

        private CanvasGroup canvasGroup;

        /// <summary>
        /// Mirrors whether the canvas group's input is switched off; it changes only at alpha 0.
        /// </summary>
        private bool hidden;
        /// <summary>
        /// When true, Update recomputes VisibleByDistance each frame.
        /// </summary>
        public bool trackPosition;
        
        public NiftyMapTitle(string titleText, Transform worldTransform, MapTitleLogicIcon mapTitleLogicIcon = null)
        {
            AlphaTime = 0.5f;
            
            logic = mapTitleLogicIcon != null;
            
            if (logic)
            {
                gameObject = GenClassTextPrefab.CreateIn<GenClassMapTitleLogic>().gameobject;
            }
            else
            {
                gameObject = GenClassTextPrefab.CreateIn<GenClassMapTitleClear>().gameobject;
            }

            var titleText2 = gameObject.GetComponentInChildren<Text>();
            titleText2.text = titleText;
            
            var projectionService = NiftyInsert.Get<IProjectionService>();
            var additionalOffset = new Vector3(0, 50, 0);
            projectionService.AddGuiProjectionToIsometricObject(this.gameObject.transform, worldTransform, additionalOffset);

            hidden = false;

            if (logic)
            {
                var defaultIconImage = gameObject.FindChild("DefaultIcon").GetComponent<Image>();
                var questIconImage = gameObject.FindChild("QuestIcon").GetComponent<Image>();

                // The default image is shown for a default icon, and the quest image overrides it
                // as currentIcon. For a stat icon, the stat's world image is loaded into the
                // default image.
                defaultIconImage.enabled = mapTitleLogicIcon.isDefaultIcon;
                currentIcon = defaultIconImage;

                questIconImage.enabled = mapTitleLogicIcon.isQuest;
                if (mapTitleLogicIcon.isQuest)
                    currentIcon = questIconImage;
                else if (!mapTitleLogicIcon.isDefaultIcon)
                {
                    var guiIcons = NiftyInsert.Get<IGuiIconsService>();
                    guiIcons.InitializeImage(ref defaultIconImage, mapTitleLogicIcon.stat.StatIcon.WorldIcon.image, true);
                }
            }

            if (logic && !mapTitleLogicIcon.isDefaultIcon)
                this.ignoreVisibleByDistance = true; // always visible rooms

            // добавление кнопки
            var button = gameObject.AddComponent<Button>();
            button.transition = Selectable.Transition.None;
            button.onClick.AddListener(HandleClick);

            canvasGroup = gameObject.GetOrSet<CanvasGroup>();
            canvasGroup.blocksRaycasts = true;
            canvasGroup.interactable = true;

            rect = gameObject.GetComponent<RectTransform>();
            text = gameObject.GetComponentInChildren<Text>();
            // Both are the first matching component found from the title object downward.
            background = gameObject.GetComponentInChildren<Image>();

            OneSceneOnlyEvent<MainUpdate>.GlobalSubscribe(Update);

            resultAlpha = -1;
            ResetAlpha();
        }

        public event Action Clicked;

        /// <summary>
        /// The step is per frame. For example, AlphaTime 0.5 at a 60 fps target gives 1/0.5/60 ≈
        /// 0.033, so a full fade takes about 30 frames.
        /// </summary>
        public float AlphaTime
        {
            get { return alphaTime; }
            set
            {
                alphaTime = value;
                alphaStep = 1f / alphaTime / Application.targetFrameRate;
            }
        }

        private float alphaTime;

        public float Alpha
        {
            get { return resultAlpha; }
        }

        /// <summary>
        /// A zero or negative value adds nothing. Otherwise a price prefab is attached, and
        /// ResetAlpha recolors it at once.
        /// </summary>
        public void SetPrice(float value, Stats stat)
        {
            if (value <= 0)
                return;

            var priceGO = GenClassTextPrefab.CreateIn<GenClassMapTitlePrice>().gameobject;

            var guiIcons = NiftyInsert.Get<IGuiIconsService>();

            // начальное добавление иконки в префаб
            priceIcon = priceGO.GetComponentInChildren<Image>();
            guiIcons.InitializeImage(ref priceIcon, stat.StatIcon.MinigameSmallIcon.image);

            priceText = priceGO.GetComponentInChildren<Text>();
            priceText.text = value.ToString();

            priceGO.transform.SetParent(gameObject.transform);

            hasPrice = true;

            ResetAlpha();
        }
        
        #endregion

        #region Methods

        #region Private

        private void HandleClick()
        {
            // Clicks are ignored whenever any visibility flag is off, even while the title is
            // still fading out.
            if (!TotalVisible)
                return;
            
            if (Clicked != null)
                Clicked();
        }

        #endregion

        #region Public

        public void Dispose()
        {
            OneSceneOnlyEvent<MainUpdate>.GlobalUnsubscribe(Update);
        }

        private bool TotalVisible
        {
            get { return VisibleByAnimation && VisibleByDistance && VisibleByLogic && VisibleBySelection; }
        }
        
        private void Update()
        {
            if (trackPosition)
            {
                // The distance is measured from the anchor origin, scaled so that 512 gives 1.
                // Opacity 1.1 - d³ stays above zero up to about 528 units.
                var distance = Vector2.Distance(Vector2.zero, rect.anchoredPosition);
                var invertedDistance = distance / 512.0f;

                var opacity = 1.1f - invertedDistance * invertedDistance * invertedDistance;
                VisibleByDistance = ignoreVisibleByDistance ? true : (opacity > 0);
            }

            bool visible = TotalVisible;
            if (visible)
            {
                // ApplyAlpha clamps any overshoot past 1 or 0.
                if (resultAlpha < 1)
                    ApplyAlpha(resultAlpha + alphaStep);
            }
            else
            {
                if (resultAlpha > 0)
                {
                    ApplyAlpha(resultAlpha - alphaStep);
                }
            }
        }

        /// <summary>
        /// Forcing the update recolors every part even when the alpha already equals the target,
        /// which SetPrice relies on for new parts.
        /// </summary>
        public void ResetAlpha()
        {
            if (TotalVisible)
                ApplyAlpha(1, true);
            else
                ApplyAlpha(0, true);
        }

        private void ApplyAlpha(float alpha, bool force = false)
        {
            alpha = Mathf.Clamp01(alpha);
            // Skips recoloring when the alpha is unchanged.
            if (this.resultAlpha != alpha || force)
            {
                resultAlpha = alpha;

                var color = new Color(1, 1, 1, resultAlpha);

                text.color = color;
                background.color = color;
                
                if (currentIcon != null)
                {
                    currentIcon.color = color;
                }
                
                if (hasPrice)
                {
                    priceText.color = color;
                    priceIcon.color = color;
                }

                // Input is disabled only at exactly 0 and restored as soon as the alpha rises
                // above it.
                if (!hidden && resultAlpha == 0)
                {
                    hidden = true;
                    canvasGroup.interactable = false;
                    canvasGroup.blocksRaycasts = false;
                }
                else if (hidden && resultAlpha != 0)
                {
                    hidden = false;
                    canvasGroup.interactable = true;
                    canvasGroup.blocksRaycasts = true;
                }
            }
        }

        #endregion

        #endregion
    }
}
