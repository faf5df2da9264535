/*
 * Builds a Unity UI hierarchy in code for a set of back-navigation buttons and an overlay menu,
 * then hands references to its parts to a WorldBackButtons component. BuildInitial creates the
 * root GameObject and stores it in the inherited gameobject field. BuildHierarchy reads that field
 * to attach components and parent every child, so it has to run after BuildInitial. It first
 * creates all objects and components, then wires buttons and panels into WorldBackButtons fields,
 * then sets appearance and RectTransform layout, and finally calls CallPostAwake. Three objects
 * start inactive: the two root-level buttons and the menu panel.
 */
using TalriTec.Utils;
using Zallanex.Infrastructure;
using Zallanex.ViewModels;
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Services.GUIGenClass.Prefabs
{
    /// <summary>
    /// Generated class: BackButtons
    /// </summary>
    public class GenClassBackButtons : GenClassTextPrefab
    {
        public GenClassBackButtons()
            :base()
        {
        }

        /// <summary>
        /// Creates only the root object named backButtons and adds no components, so BuildHierarchy
        /// has to follow to give it a RectTransform and the rest.
        /// </summary>
        public override void BuildInitial()
        {
			this.gameobject = new GameObject("backButtons");
        }
        /// <summary>
        /// Runs in three passes: create objects and components, link references between them, then
        /// assign property values. Order inside the last pass matters because later RectTransform
        /// assignments replace values derived from earlier ones.
        /// </summary>
        public override void BuildHierarchy()
        {
			// Root components come first, so WorldBackButtons is attached with its reference
			// fields still empty; they are filled in only after the children below exist.
			CanvasRenderer backButtons_canvasRenderer = this.gameobject.GetOrSet<CanvasRenderer>();
			WorldBackButtons backButtons_worldBackButtons = this.gameobject.GetOrSet<WorldBackButtons>();
			RectTransform backButtons_rectTransform = this.gameobject.GetOrSet<RectTransform>();
			// First of two objects named backToMapButton. This one sits directly under the root
			// and the other under menu, so the name alone does not tell them apart.
			GameObject backButtons_backToMapButton = new GameObject("backToMapButton");
			// Every child created here gets layer 5; the root's layer is not set in this class.
			backButtons_backToMapButton.layer = 5;
	// Assigning transform.parent keeps the world position; the local RectTransform values set
	// further down then replace whatever position results from this.
	backButtons_backToMapButton.transform.parent = this.gameobject.transform;
			CanvasRenderer backButtons_backToMapButton_canvasRenderer = backButtons_backToMapButton.GetOrSet<CanvasRenderer>();
			Image backButtons_backToMapButton_image = backButtons_backToMapButton.GetOrSet<Image>();
			Button backButtons_backToMapButton_button = backButtons_backToMapButton.GetOrSet<Button>();
			RectTransform backButtons_backToMapButton_rectTransform = backButtons_backToMapButton.GetOrSet<RectTransform>();
			GameObject backButtons_backToLocationButton = new GameObject("backToLocationButton");
			backButtons_backToLocationButton.layer = 5;
	backButtons_backToLocationButton.transform.parent = this.gameobject.transform;
			CanvasRenderer backButtons_backToLocationButton_canvasRenderer = backButtons_backToLocationButton.GetOrSet<CanvasRenderer>();
			Image backButtons_backToLocationButton_image = backButtons_backToLocationButton.GetOrSet<Image>();
			Button backButtons_backToLocationButton_button = backButtons_backToLocationButton.GetOrSet<Button>();
			RectTransform backButtons_backToLocationButton_rectTransform = backButtons_backToLocationButton.GetOrSet<RectTransform>();
			// The menu panel is the parent of the second back-to-map button, the back-to-room
			// button and roomsMenu, so hiding it hides all three together.
			GameObject backButtons_menu = new GameObject("menu");
			backButtons_menu.layer = 5;
	backButtons_menu.transform.parent = this.gameobject.transform;
			CanvasRenderer backButtons_menu_canvasRenderer = backButtons_menu.GetOrSet<CanvasRenderer>();
			Image backButtons_menu_image = backButtons_menu.GetOrSet<Image>();
			RectTransform backButtons_menu_rectTransform = backButtons_menu.GetOrSet<RectTransform>();
			GameObject backButtons_menu_backToMapButton = new GameObject("backToMapButton");
			backButtons_menu_backToMapButton.layer = 5;
	backButtons_menu_backToMapButton.transform.parent = backButtons_menu.transform;
			CanvasRenderer backButtons_menu_backToMapButton_canvasRenderer = backButtons_menu_backToMapButton.GetOrSet<CanvasRenderer>();
			Image backButtons_menu_backToMapButton_image = backButtons_menu_backToMapButton.GetOrSet<Image>();
			Button backButtons_menu_backToMapButton_button = backButtons_menu_backToMapButton.GetOrSet<Button>();
			RectTransform backButtons_menu_backToMapButton_rectTransform = backButtons_menu_backToMapButton.GetOrSet<RectTransform>();
			GameObject backButtons_menu_backToRoomButton = new GameObject("backToRoomButton");
			backButtons_menu_backToRoomButton.layer = 5;
	backButtons_menu_backToRoomButton.transform.parent = backButtons_menu.transform;
			CanvasRenderer backButtons_menu_backToRoomButton_canvasRenderer = backButtons_menu_backToRoomButton.GetOrSet<CanvasRenderer>();
			Image backButtons_menu_backToRoomButton_image = backButtons_menu_backToRoomButton.GetOrSet<Image>();
			Button backButtons_menu_backToRoomButton_button = backButtons_menu_backToRoomButton.GetOrSet<Button>();
			RectTransform backButtons_menu_backToRoomButton_rectTransform = backButtons_menu_backToRoomButton.GetOrSet<RectTransform>();
			// roomsMenu gets only layout components and no children here; its size depends on
			// whatever is later placed under it.
			GameObject backButtons_roomsMenu = new GameObject("roomsMenu");
			backButtons_roomsMenu.layer = 5;
	backButtons_roomsMenu.transform.parent = backButtons_menu.transform;
			VerticalLayoutGroup backButtons_roomsMenu_verticalLayoutGroup = backButtons_roomsMenu.GetOrSet<VerticalLayoutGroup>();
			ContentSizeFitter backButtons_roomsMenu_contentSizeFitter = backButtons_roomsMenu.GetOrSet<ContentSizeFitter>();
			RectTransform backButtons_roomsMenu_rectTransform = backButtons_roomsMenu.GetOrSet<RectTransform>();
			// Button-to-field mapping: root backToLocationButton feeds backToLocationOrMenu, root
			// backToMapButton feeds backToMap, the menu's backToMapButton feeds backToLocation,
			// and the menu's backToRoomButton feeds closeMenu. Swapping any of these changes which
			// on-screen button is linked to which field.
			backButtons_worldBackButtons.backToLocationOrMenu = backButtons_backToLocationButton_button;
			backButtons_worldBackButtons.backToMap = backButtons_backToMapButton_button;
			backButtons_worldBackButtons.backToLocation = backButtons_menu_backToMapButton_button;
			backButtons_worldBackButtons.closeMenu = backButtons_menu_backToRoomButton_button;
			// Each button uses its own Image as both targetGraphic and image. Selectable.image is
			// the targetGraphic typed as Image, so both lines point the button at the same
			// graphic.
			backButtons_backToMapButton_button.targetGraphic = backButtons_backToMapButton_image;
			backButtons_backToMapButton_button.image = backButtons_backToMapButton_image;
			backButtons_backToLocationButton_button.targetGraphic = backButtons_backToLocationButton_image;
			backButtons_backToLocationButton_button.image = backButtons_backToLocationButton_image;
			backButtons_menu_backToMapButton_button.targetGraphic = backButtons_menu_backToMapButton_image;
			backButtons_menu_backToMapButton_button.image = backButtons_menu_backToMapButton_image;
			backButtons_menu_backToRoomButton_button.targetGraphic = backButtons_menu_backToRoomButton_image;
			backButtons_menu_backToRoomButton_button.image = backButtons_menu_backToRoomButton_image;
            
            
			backButtons_canvasRenderer.isMask = false;
			// content is the menu panel and roomsMenu is its layout child, so the component holds
			// both the overlay and the list inside it.
			backButtons_worldBackButtons.roomsMenu = backButtons_roomsMenu;
			backButtons_worldBackButtons.content = backButtons_menu;
			backButtons_worldBackButtons.isModal = true;
			backButtons_worldBackButtons.dontShowSmartphoneWhenClosed = false;
			// Anchors from (0,0) to (1,1) with sizeDelta 0 stretch the root over its whole parent.
			// Both offsets shift x by the same -0.0001220703, so the width is unchanged:
			// offsetMax.x - offsetMin.x = 0 = sizeDelta.x.
			backButtons_rectTransform.pivot = new Vector2( 0.5f, 0.5f );
			backButtons_rectTransform.anchorMax = new Vector2( 1f, 1f );
			backButtons_rectTransform.anchorMin = new Vector2( 0f, 0f );
			backButtons_rectTransform.offsetMax = new Vector2( -0.0001220703f, 0f );
			backButtons_rectTransform.offsetMin = new Vector2( -0.0001220703f, 0f );
			// sizeDelta and anchoredPosition are set after offsetMin and offsetMax and overwrite
			// the rectangle those produce. If the sets disagree, the later line decides.
			backButtons_rectTransform.sizeDelta = new Vector2( 0f, 0f );
			backButtons_rectTransform.anchoredPosition = new Vector2( -0.0001220703f, 0f );
			backButtons_rectTransform.anchoredPosition3D = new Vector3( -0.0001220703f, 0f, 0f );
			backButtons_rectTransform.localScale = new Vector3( 1f, 1f, 1f );
			// Hidden at start; it appears only once code outside this method activates it.
			backButtons_backToMapButton.SetActive(false);
			backButtons_backToMapButton_canvasRenderer.isMask = false;
			// GetSprite is inherited from the base class and takes a MainGuiHdAtlas key. The same
			// arrow sprite is reused for the menu's back-to-map button.
			backButtons_backToMapButton_image.sprite = GetSprite(MainGuiHdAtlas.ArrowBackTomapHd);
			// With type Simple the sprite is drawn whole; the fill fields below are read only by
			// the Filled type.
			backButtons_backToMapButton_image.type = Image.Type.Simple;
			backButtons_backToMapButton_image.preserveAspect = false;
			backButtons_backToMapButton_image.fillCenter = true;
			backButtons_backToMapButton_image.fillMethod = Image.FillMethod.Radial360;
			backButtons_backToMapButton_image.fillAmount = 1f;
			backButtons_backToMapButton_image.fillClockwise = true;
			backButtons_backToMapButton_image.fillOrigin = 0;
			// An eventAlphaThreshold of 1 corresponds to an alpha hit-test minimum of 0, so clicks
			// register anywhere in the rectangle, including transparent pixels.
			backButtons_backToMapButton_image.eventAlphaThreshold = 1f;
			backButtons_backToMapButton_image.maskable = true;
			backButtons_backToMapButton_image.useGUILayout = true;
			// This is the only one of the four buttons set to no transition; the other three use
			// ColorTint.
			backButtons_backToMapButton_button.transition = Selectable.Transition.None;
			backButtons_backToMapButton_button.colors = new ColorBlock
			{
				disabledColor = new Color{ r = 0.9411765f, g = 0.06920416f, b = 0.06920416f, a = 0.5019608f },
				normalColor = new Color{ r = 1f, g = 0f, b = 0f, a = 1f },
				pressedColor = new Color{ r = 0.3897059f, g = 0.2235078f, b = 0.2235078f, a = 1f }
			};
			backButtons_backToMapButton_button.spriteState = new SpriteState
			{
				highlightedSprite = GetSprite(MainGuiHdAtlas.BadgeStarGreenHd),
				pressedSprite = GetSprite(MainGuiHdAtlas.DialogBarLoveFrameHd)
			};
			backButtons_backToMapButton_button.interactable = true;
			backButtons_backToMapButton_button.useGUILayout = true;
			// Anchored at the parent's bottom-left corner with the pivot at the bottom centre.
			// anchoredPosition.x of 135.0001 is half the 270 width plus 0.0001. The left edge
			// therefore lands at 135.0001 - 0.5 * 270 = 0.0001, matching offsetMin.x, and the
			// right edge at 270.0001, matching offsetMax.x.
			backButtons_backToMapButton_rectTransform.pivot = new Vector2( 0.5f, 0f );
			backButtons_backToMapButton_rectTransform.anchorMax = new Vector2( 0f, 0f );
			backButtons_backToMapButton_rectTransform.anchorMin = new Vector2( 0f, 0f );
			backButtons_backToMapButton_rectTransform.offsetMax = new Vector2( 270.0001f, 253f );
			backButtons_backToMapButton_rectTransform.offsetMin = new Vector2( 0.0001220703f, 0f );
			backButtons_backToMapButton_rectTransform.sizeDelta = new Vector2( 270f, 253f );
			backButtons_backToMapButton_rectTransform.anchoredPosition = new Vector2( 135.0001f, 0f );
			backButtons_backToMapButton_rectTransform.anchoredPosition3D = new Vector3( 135.0001f, 0f, 0f );
			backButtons_backToMapButton_rectTransform.localScale = new Vector3( 1f, 1f, 1f );
			// Starts hidden like the root's back-to-map button and shares its bottom-left corner,
			// so the two rectangles overlap if both are active.
			backButtons_backToLocationButton.SetActive(false);
			backButtons_backToLocationButton_canvasRenderer.isMask = false;
			backButtons_backToLocationButton_image.sprite = GetSprite(MainGuiHdAtlas.BackToBuildingHd);
			backButtons_backToLocationButton_image.type = Image.Type.Simple;
			backButtons_backToLocationButton_image.preserveAspect = false;
			backButtons_backToLocationButton_image.fillCenter = true;
			backButtons_backToLocationButton_image.fillMethod = Image.FillMethod.Radial360;
			backButtons_backToLocationButton_image.fillAmount = 1f;
			backButtons_backToLocationButton_image.fillClockwise = true;
			backButtons_backToLocationButton_image.fillOrigin = 0;
			backButtons_backToLocationButton_image.eventAlphaThreshold = 1f;
			backButtons_backToLocationButton_image.maskable = true;
			backButtons_backToLocationButton_image.useGUILayout = true;
			backButtons_backToLocationButton_button.transition = Selectable.Transition.ColorTint;
			backButtons_backToLocationButton_button.interactable = true;
			backButtons_backToLocationButton_button.useGUILayout = true;
			// Same bottom-left placement. 117.0001 is half of the 234 width plus 0.0001, so the
			// left edge again lands at about 0 and the top 246 units above the bottom.
			backButtons_backToLocationButton_rectTransform.pivot = new Vector2( 0.5f, 0f );
			backButtons_backToLocationButton_rectTransform.anchorMax = new Vector2( 0f, 0f );
			backButtons_backToLocationButton_rectTransform.anchorMin = new Vector2( 0f, 0f );
			backButtons_backToLocationButton_rectTransform.offsetMax = new Vector2( 234.0001f, 246f );
			backButtons_backToLocationButton_rectTransform.offsetMin = new Vector2( 0.0001220703f, 0f );
			backButtons_backToLocationButton_rectTransform.sizeDelta = new Vector2( 234f, 246f );
			backButtons_backToLocationButton_rectTransform.anchoredPosition = new Vector2( 117.0001f, 0f );
			backButtons_backToLocationButton_rectTransform.anchoredPosition3D = new Vector3( 117.0001f, 0f, 0f );
			backButtons_backToLocationButton_rectTransform.localScale = new Vector3( 1f, 1f, 1f );
			// Hiding the menu also hides the three children created under it, even though those
			// children stay active themselves.
			backButtons_menu.SetActive(false);
			backButtons_menu_canvasRenderer.isMask = false;
			backButtons_menu_image.type = Image.Type.Simple;
			backButtons_menu_image.preserveAspect = false;
			backButtons_menu_image.fillCenter = true;
			backButtons_menu_image.fillMethod = Image.FillMethod.Radial360;
			backButtons_menu_image.fillAmount = 1f;
			backButtons_menu_image.fillClockwise = true;
			backButtons_menu_image.fillOrigin = 0;
			backButtons_menu_image.eventAlphaThreshold = 1f;
			backButtons_menu_image.maskable = true;
			// No sprite is assigned, so the Image draws a plain rectangle in this colour. The
			// result is black at alpha about 0.39, stretched over the full parent by the anchors
			// below, which dims whatever lies behind the menu.
			backButtons_menu_image.color = new Color{ r = 0f, g = 0f, b = 0f, a = 0.3921569f };
			backButtons_menu_image.useGUILayout = true;
			backButtons_menu_rectTransform.pivot = new Vector2( 0.5f, 0.5f );
			backButtons_menu_rectTransform.anchorMax = new Vector2( 1f, 1f );
			backButtons_menu_rectTransform.anchorMin = new Vector2( 0f, 0f );
			backButtons_menu_rectTransform.offsetMax = new Vector2( 0f, 0f );
			backButtons_menu_rectTransform.offsetMin = new Vector2( 0f, 0f );
			backButtons_menu_rectTransform.sizeDelta = new Vector2( 0f, 0f );
			backButtons_menu_rectTransform.anchoredPosition = new Vector2( 0f, 0f );
			backButtons_menu_rectTransform.anchoredPosition3D = new Vector3( 0f, 0f, 0f );
			backButtons_menu_rectTransform.localScale = new Vector3( 1f, 1f, 1f );
			backButtons_menu_backToMapButton_canvasRenderer.isMask = false;
			backButtons_menu_backToMapButton_image.sprite = GetSprite(MainGuiHdAtlas.ArrowBackTomapHd);
			backButtons_menu_backToMapButton_image.type = Image.Type.Simple;
			backButtons_menu_backToMapButton_image.preserveAspect = false;
			backButtons_menu_backToMapButton_image.fillCenter = true;
			backButtons_menu_backToMapButton_image.fillMethod = Image.FillMethod.Radial360;
			backButtons_menu_backToMapButton_image.fillAmount = 1f;
			backButtons_menu_backToMapButton_image.fillClockwise = true;
			backButtons_menu_backToMapButton_image.fillOrigin = 0;
			backButtons_menu_backToMapButton_image.eventAlphaThreshold = 1f;
			backButtons_menu_backToMapButton_image.maskable = true;
			backButtons_menu_backToMapButton_image.useGUILayout = true;
			backButtons_menu_backToMapButton_button.transition = Selectable.Transition.ColorTint;
			backButtons_menu_backToMapButton_button.interactable = true;
			backButtons_menu_backToMapButton_button.useGUILayout = true;
			// Mirrored placement at the bottom-right corner. anchoredPosition.x of -135 with pivot
			// x 0.5 puts the right edge at -135 + 135 = 0 and the left edge at -270, matching
			// offsetMax and offsetMin.
			backButtons_menu_backToMapButton_rectTransform.pivot = new Vector2( 0.5f, 0f );
			backButtons_menu_backToMapButton_rectTransform.anchorMax = new Vector2( 1f, 0f );
			backButtons_menu_backToMapButton_rectTransform.anchorMin = new Vector2( 1f, 0f );
			backButtons_menu_backToMapButton_rectTransform.offsetMax = new Vector2( 0f, 253f );
			backButtons_menu_backToMapButton_rectTransform.offsetMin = new Vector2( -270f, 0f );
			backButtons_menu_backToMapButton_rectTransform.sizeDelta = new Vector2( 270f, 253f );
			backButtons_menu_backToMapButton_rectTransform.anchoredPosition = new Vector2( -135f, 0f );
			backButtons_menu_backToMapButton_rectTransform.anchoredPosition3D = new Vector3( -135f, 0f, 0f );
			backButtons_menu_backToMapButton_rectTransform.localScale = new Vector3( 1f, 1f, 1f );
			backButtons_menu_backToRoomButton_canvasRenderer.isMask = false;
			// The closeMenu button uses a different arrow sprite from both back-to-map buttons.
			backButtons_menu_backToRoomButton_image.sprite = GetSprite(MainGuiHdAtlas.ArrowBack2Hd);
			backButtons_menu_backToRoomButton_image.type = Image.Type.Simple;
			backButtons_menu_backToRoomButton_image.preserveAspect = false;
			backButtons_menu_backToRoomButton_image.fillCenter = true;
			backButtons_menu_backToRoomButton_image.fillMethod = Image.FillMethod.Radial360;
			backButtons_menu_backToRoomButton_image.fillAmount = 1f;
			backButtons_menu_backToRoomButton_image.fillClockwise = true;
			backButtons_menu_backToRoomButton_image.fillOrigin = 0;
			backButtons_menu_backToRoomButton_image.eventAlphaThreshold = 1f;
			backButtons_menu_backToRoomButton_image.maskable = true;
			backButtons_menu_backToRoomButton_image.useGUILayout = true;
			backButtons_menu_backToRoomButton_button.transition = Selectable.Transition.ColorTint;
			backButtons_menu_backToRoomButton_button.interactable = true;
			backButtons_menu_backToRoomButton_button.useGUILayout = true;
			// Bottom-left again, 233 by 230. 116.5001 is half of 233 plus the same 0.0001 shift,
			// which places it in the corner opposite the menu's back-to-map button.
			backButtons_menu_backToRoomButton_rectTransform.pivot = new Vector2( 0.5f, 0f );
			backButtons_menu_backToRoomButton_rectTransform.anchorMax = new Vector2( 0f, 0f );
			backButtons_menu_backToRoomButton_rectTransform.anchorMin = new Vector2( 0f, 0f );
			backButtons_menu_backToRoomButton_rectTransform.offsetMax = new Vector2( 233.0001f, 230f );
			backButtons_menu_backToRoomButton_rectTransform.offsetMin = new Vector2( 0.0001220703f, 0f );
			backButtons_menu_backToRoomButton_rectTransform.sizeDelta = new Vector2( 233f, 230f );
			backButtons_menu_backToRoomButton_rectTransform.anchoredPosition = new Vector2( 116.5001f, 0f );
			backButtons_menu_backToRoomButton_rectTransform.anchoredPosition3D = new Vector3( 116.5001f, 0f, 0f );
			backButtons_menu_backToRoomButton_rectTransform.localScale = new Vector3( 1f, 1f, 1f );
			// Stacks children top-down with 50 units between them, aligned at the upper centre.
			// Children are stretched to the group's width but keep their own heights.
			backButtons_roomsMenu_verticalLayoutGroup.spacing = 50f;
			backButtons_roomsMenu_verticalLayoutGroup.childForceExpandWidth = true;
			backButtons_roomsMenu_verticalLayoutGroup.childForceExpandHeight = false;
			backButtons_roomsMenu_verticalLayoutGroup.padding = new RectOffset( 0, 0, 0, 0 );
			backButtons_roomsMenu_verticalLayoutGroup.childAlignment = TextAnchor.UpperCenter;
			backButtons_roomsMenu_verticalLayoutGroup.useGUILayout = true;
			// Preferred size on both axes makes roomsMenu exactly as large as its stacked children
			// need; with no children and zero padding it stays at zero size.
			backButtons_roomsMenu_contentSizeFitter.horizontalFit = ContentSizeFitter.FitMode.PreferredSize;
			backButtons_roomsMenu_contentSizeFitter.verticalFit = ContentSizeFitter.FitMode.PreferredSize;
			backButtons_roomsMenu_contentSizeFitter.useGUILayout = true;
			// Anchored and pivoted at the menu's centre with zero size, so when the fitter grows
			// it, the list expands equally in every direction from the middle of the menu.
			backButtons_roomsMenu_rectTransform.pivot = new Vector2( 0.5f, 0.5f );
			backButtons_roomsMenu_rectTransform.anchorMax = new Vector2( 0.5f, 0.5f );
			backButtons_roomsMenu_rectTransform.anchorMin = new Vector2( 0.5f, 0.5f );
			backButtons_roomsMenu_rectTransform.offsetMax = new Vector2( 0f, 0f );
			backButtons_roomsMenu_rectTransform.offsetMin = new Vector2( 0f, 0f );
			backButtons_roomsMenu_rectTransform.sizeDelta = new Vector2( 0f, 0f );
			backButtons_roomsMenu_rectTransform.anchoredPosition = new Vector2( 0f, 0f );
			backButtons_roomsMenu_rectTransform.anchoredPosition3D = new Vector3( 0f, 0f, 0f );
			backButtons_roomsMenu_rectTransform.localScale = new Vector3( 1f, 1f, 1f );
			// Called last, after every reference, flag and layout value above is assigned, so
			// CallPostAwake works on the finished hierarchy. Moving it earlier would run it while
			// WorldBackButtons fields are still unset.
			backButtons_worldBackButtons.CallPostAwake();
        }
    }
}
