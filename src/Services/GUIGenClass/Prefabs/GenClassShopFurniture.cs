/*
 * Builds a modal furniture-shop screen entirely in code as a tree of Unity UI objects. The root
 * holds a ShopFurnitureViewModel and a full-screen RectTransform. A hidden "content" child holds
 * everything that is visible: a background made from one mirrored quarter texture, a header text,
 * a framed vertical scroll view with a three-column item grid, a tab column beside the frame, and
 * a back button. BuildInitial creates the root, and BuildHierarchy then creates the children,
 * hands the parts the view model needs to its fields, sets every layout value, and ends with the
 * two CallPostAwake calls.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TalriTec.Utils;
using Zallanex;

namespace Services.GUIGenClass.Prefabs
{
	/// <summary>
	/// Produces the furniture-shop prefab through the GenClassTextPrefab build steps: BuildInitial
	/// first, then BuildHierarchy.
	/// </summary>
	public class GenClassShopFurniture : GenClassTextPrefab
	{
		public GenClassShopFurniture()
		{}
		
		/// <summary>
		/// Creates only the root object; BuildHierarchy reads the gameobject field assigned here,
		/// so this has to run before it.
		/// </summary>
		public override void BuildInitial()
		{
			gameobject = new GameObject("ShopFurniture");
		}
		
		/// <summary>
		/// Works in three phases: create every child object and its components, wire references
		/// between them, then set each component's values. The last two phases rely on the locals
		/// from the first, so new children must be created before they are referenced.
		/// </summary>
		public override void BuildHierarchy()
		{
			// Both components go on the root; the view model receives the important children
			// further down.
			var ShopFurnitureViewModel_1 = GameObjectUtils.GetOrSet<ShopFurnitureViewModel>(gameobject);
			var RectTransform_1 = GameObjectUtils.GetOrSet<RectTransform>(gameobject);
			
			// Layer 5 is Unity's built-in UI layer; the four background parts below stay on layer
			// 0 (Default).
			var GameObject_2 = new GameObject("content");
			GameObject_2.layer=5;
			GameObject_2.transform.parent = gameobject.transform;
			var CanvasRenderer_2 = GameObjectUtils.GetOrSet<CanvasRenderer>(GameObject_2);
			var RectTransform_2 = GameObjectUtils.GetOrSet<RectTransform>(GameObject_2);
			
			// Container for four quadrant images that together cover the whole content area.
			var GameObject_3 = new GameObject("backgrounds");
			GameObject_3.layer=5;
			GameObject_3.transform.parent = GameObject_2.transform;
			var RectTransform_3 = GameObjectUtils.GetOrSet<RectTransform>(GameObject_3);
			
			var GameObject_4 = new GameObject("backgroundPart");
			GameObject_4.layer=0;
			GameObject_4.transform.parent = GameObject_3.transform;
			var CanvasRenderer_4 = GameObjectUtils.GetOrSet<CanvasRenderer>(GameObject_4);
			var RawImage_4 = GameObjectUtils.GetOrSet<RawImage>(GameObject_4);
			var RectTransform_4 = GameObjectUtils.GetOrSet<RectTransform>(GameObject_4);
			
			var GameObject_5 = new GameObject("backgroundPart");
			GameObject_5.layer=0;
			GameObject_5.transform.parent = GameObject_3.transform;
			var CanvasRenderer_5 = GameObjectUtils.GetOrSet<CanvasRenderer>(GameObject_5);
			var RawImage_5 = GameObjectUtils.GetOrSet<RawImage>(GameObject_5);
			var RectTransform_5 = GameObjectUtils.GetOrSet<RectTransform>(GameObject_5);
			
			var GameObject_6 = new GameObject("backgroundPart");
			GameObject_6.layer=0;
			GameObject_6.transform.parent = GameObject_3.transform;
			var CanvasRenderer_6 = GameObjectUtils.GetOrSet<CanvasRenderer>(GameObject_6);
			var RawImage_6 = GameObjectUtils.GetOrSet<RawImage>(GameObject_6);
			var RectTransform_6 = GameObjectUtils.GetOrSet<RectTransform>(GameObject_6);
			
			var GameObject_7 = new GameObject("backgroundPart");
			GameObject_7.layer=0;
			GameObject_7.transform.parent = GameObject_3.transform;
			var CanvasRenderer_7 = GameObjectUtils.GetOrSet<CanvasRenderer>(GameObject_7);
			var RawImage_7 = GameObjectUtils.GetOrSet<RawImage>(GameObject_7);
			var RectTransform_7 = GameObjectUtils.GetOrSet<RectTransform>(GameObject_7);
			
			// Header label, placed directly under content so it sits outside the scrolling frame.
			var GameObject_8 = new GameObject("header");
			GameObject_8.layer=5;
			GameObject_8.transform.parent = GameObject_2.transform;
			var CanvasRenderer_8 = GameObjectUtils.GetOrSet<CanvasRenderer>(GameObject_8);
			var Text_8 = GameObjectUtils.GetOrSet<Text>(GameObject_8);
			var RectTransform_8 = GameObjectUtils.GetOrSet<RectTransform>(GameObject_8);
			
			// Framed panel that parents both the scroll view and the tab column, so moving it
			// moves both.
			var GameObject_9 = new GameObject("frame");
			GameObject_9.layer=5;
			GameObject_9.transform.parent = GameObject_2.transform;
			var CanvasRenderer_9 = GameObjectUtils.GetOrSet<CanvasRenderer>(GameObject_9);
			var Image_9 = GameObjectUtils.GetOrSet<Image>(GameObject_9);
			var RectTransform_9 = GameObjectUtils.GetOrSet<RectTransform>(GameObject_9);
			
			// Scroll viewport: the Mask clips children to this rect, and the Image gives the Mask
			// a graphic to clip with.
			var GameObject_10 = new GameObject("scrollrect");
			GameObject_10.layer=5;
			GameObject_10.transform.parent = GameObject_9.transform;
			var CanvasRenderer_10 = GameObjectUtils.GetOrSet<CanvasRenderer>(GameObject_10);
			var Image_10 = GameObjectUtils.GetOrSet<Image>(GameObject_10);
			var Mask_10 = GameObjectUtils.GetOrSet<Mask>(GameObject_10);
			var ScrollRect_10 = GameObjectUtils.GetOrSet<ScrollRect>(GameObject_10);
			var RectTransform_10 = GameObjectUtils.GetOrSet<RectTransform>(GameObject_10);
			
			// Grid that receives the shop items; the ScrollRect scrolls it, and its
			// ContentSizeFitter sets its height.
			var GameObject_11 = new GameObject("itemsList");
			GameObject_11.layer=5;
			GameObject_11.transform.parent = GameObject_10.transform;
			var CanvasRenderer_11 = GameObjectUtils.GetOrSet<CanvasRenderer>(GameObject_11);
			var GridLayoutGroup_11 = GameObjectUtils.GetOrSet<GridLayoutGroup>(GameObject_11);
			var ContentSizeFitter_11 = GameObjectUtils.GetOrSet<ContentSizeFitter>(GameObject_11);
			var RectTransform_11 = GameObjectUtils.GetOrSet<RectTransform>(GameObject_11);
			
			// Top and bottom gradient strips are children of the viewport, so the Mask clips them
			// too.
			var GameObject_12 = new GameObject("frameGradUp");
			GameObject_12.layer=5;
			GameObject_12.transform.parent = GameObject_10.transform;
			var CanvasRenderer_12 = GameObjectUtils.GetOrSet<CanvasRenderer>(GameObject_12);
			var Image_12 = GameObjectUtils.GetOrSet<Image>(GameObject_12);
			var RectTransform_12 = GameObjectUtils.GetOrSet<RectTransform>(GameObject_12);
			
			var GameObject_13 = new GameObject("frameGradDown");
			GameObject_13.layer=5;
			GameObject_13.transform.parent = GameObject_10.transform;
			var CanvasRenderer_13 = GameObjectUtils.GetOrSet<CanvasRenderer>(GameObject_13);
			var Image_13 = GameObjectUtils.GetOrSet<Image>(GameObject_13);
			var RectTransform_13 = GameObjectUtils.GetOrSet<RectTransform>(GameObject_13);
			
			// Second masked scroll view, holding the tab buttons column.
			var GameObject_14 = new GameObject("tabPanel");
			GameObject_14.layer=5;
			GameObject_14.transform.parent = GameObject_9.transform;
			var CanvasRenderer_14 = GameObjectUtils.GetOrSet<CanvasRenderer>(GameObject_14);
			var Image_14 = GameObjectUtils.GetOrSet<Image>(GameObject_14);
			var Mask_14 = GameObjectUtils.GetOrSet<Mask>(GameObject_14);
			var ScrollRect_14 = GameObjectUtils.GetOrSet<ScrollRect>(GameObject_14);
			var RectTransform_14 = GameObjectUtils.GetOrSet<RectTransform>(GameObject_14);
			
			// Tab container; it has no CanvasRenderer because it draws nothing itself and only
			// lays out its children.
			var GameObject_15 = new GameObject("Tabs");
			GameObject_15.layer=5;
			GameObject_15.transform.parent = GameObject_14.transform;
			var VerticalLayoutGroup_15 = GameObjectUtils.GetOrSet<VerticalLayoutGroup>(GameObject_15);
			var ContentSizeFitter_15 = GameObjectUtils.GetOrSet<ContentSizeFitter>(GameObject_15);
			var RectTransform_15 = GameObjectUtils.GetOrSet<RectTransform>(GameObject_15);
			
			// Back button with an Animator and a ButtonAnimationController, both set up further
			// down.
			var GameObject_16 = new GameObject("backButton");
			GameObject_16.layer=5;
			GameObject_16.transform.parent = GameObject_2.transform;
			var CanvasRenderer_16 = GameObjectUtils.GetOrSet<CanvasRenderer>(GameObject_16);
			var Image_16 = GameObjectUtils.GetOrSet<Image>(GameObject_16);
			var Button_16 = GameObjectUtils.GetOrSet<Button>(GameObject_16);
			var Animator_16 = GameObjectUtils.GetOrSet<Animator>(GameObject_16);
			var ButtonAnimationController_16 = GameObjectUtils.GetOrSet<ButtonAnimationController>(GameObject_16);
			var RectTransform_16 = GameObjectUtils.GetOrSet<RectTransform>(GameObject_16);
			
			// Caption under the back button; it is deactivated further down.
			var GameObject_17 = new GameObject("Text");
			GameObject_17.layer=5;
			GameObject_17.transform.parent = GameObject_16.transform;
			var CanvasRenderer_17 = GameObjectUtils.GetOrSet<CanvasRenderer>(GameObject_17);
			var Text_17 = GameObjectUtils.GetOrSet<Text>(GameObject_17);
			var RectTransform_17 = GameObjectUtils.GetOrSet<RectTransform>(GameObject_17);
			
			// The view model reaches the UI only through these fields, so a renamed or removed
			// child must be rewired here.
			ShopFurnitureViewModel_1.m_back = Button_16;
			ShopFurnitureViewModel_1.m_tabsBar = RectTransform_15;
			ShopFurnitureViewModel_1.m_itemsList = RectTransform_11;
			ShopFurnitureViewModel_1.m_scrollRect = ScrollRect_10;
			ShopFurnitureViewModel_1.m_header = Text_8;
			// Each ScrollRect moves only its content rect: the item grid in the frame and the tab
			// list in the tab panel.
			ScrollRect_10.content = RectTransform_11;
			ScrollRect_14.content = RectTransform_15;
			// The Image is assigned as both targetGraphic and image so the button graphic and the
			// raycast target are the same arrow sprite.
			Button_16.targetGraphic = Image_16;
			Button_16.image = Image_16;
			// These flags and the content reference are plain values that the view model reads.
			ShopFurnitureViewModel_1.m_bCreateTabShowAllItems = false;
			ShopFurnitureViewModel_1.content = GameObject_2;
			ShopFurnitureViewModel_1.isModal = true;
			ShopFurnitureViewModel_1.dontShowSmartphoneWhenClosed = false;
			
			// Anchors 0..1 with zero offsets stretch the root over its whole parent at any
			// resolution.
			RectTransform_1.pivot = new Vector2(0.5f,0.5f);
			RectTransform_1.anchorMax = new Vector2(1f,1f);
			RectTransform_1.anchorMin = new Vector2(0f,0f);
			RectTransform_1.offsetMax = new Vector2(0f,0f);
			RectTransform_1.offsetMin = new Vector2(0f,0f);
			RectTransform_1.sizeDelta = new Vector2(0f,0f);
			RectTransform_1.anchoredPosition = new Vector2(0f,0f);
			RectTransform_1.anchoredPosition3D = new Vector3(0f,0f,0f);
			RectTransform_1.localScale = new Vector3(1f,1f,1f);
			
			// Content starts inactive, and every visible child hangs under it, so nothing shows
			// until it is activated. The view model holds it through the content field.
			GameObject_2.SetActive(false);
			
			CanvasRenderer_2.isMask=false;
			
			// Stretched anchors with offsets of -1 and +1 make content 1 unit larger than the root
			// on each side, which gives sizeDelta (2,2).
			RectTransform_2.pivot = new Vector2(0.5f,0.5f);
			RectTransform_2.anchorMax = new Vector2(1f,1f);
			RectTransform_2.anchorMin = new Vector2(0f,0f);
			RectTransform_2.offsetMax = new Vector2(1f,1f);
			RectTransform_2.offsetMin = new Vector2(-1f,-1f);
			RectTransform_2.sizeDelta = new Vector2(2f,2f);
			RectTransform_2.anchoredPosition = new Vector2(0f,0f);
			RectTransform_2.anchoredPosition3D = new Vector3(0f,0f,0f);
			RectTransform_2.localScale = new Vector3(1f,1f,1f);
			
			// RectTransform setters run in order, and each later setter rewrites the rect. The
			// sizeDelta and anchoredPosition values here match the offsets, but if one value
			// changes, the others in the block must change with it.
			RectTransform_3.pivot = new Vector2(0.5f,0.5f);
			RectTransform_3.anchorMax = new Vector2(1f,1f);
			RectTransform_3.anchorMin = new Vector2(0f,0f);
			RectTransform_3.offsetMax = new Vector2(0f,0f);
			RectTransform_3.offsetMin = new Vector2(0f,0f);
			RectTransform_3.sizeDelta = new Vector2(0f,0f);
			RectTransform_3.anchoredPosition = new Vector2(0f,0f);
			RectTransform_3.anchoredPosition3D = new Vector3(0f,0f,0f);
			RectTransform_3.localScale = new Vector3(1f,1f,1f);
			
			CanvasRenderer_4.isMask=false;
			// All four parts load the same quarter texture; their anchors and negative scales
			// mirror it into a full background.
			RawImage_4.texture=LoadAsset<UnityEngine.Texture2D>("gui/_backs/bluebg_rays_quarter");
			RawImage_4.uvRect= new Rect(0f,0f,1f,1f);
			RawImage_4.maskable=true;
			RawImage_4.useGUILayout=true;
			
			// Anchors (0,0)-(0.5,0.5) give the bottom-left quadrant, drawn unmirrored.
			RectTransform_4.pivot = new Vector2(0.5f,0.5f);
			RectTransform_4.anchorMax = new Vector2(0.5f,0.5f);
			RectTransform_4.anchorMin = new Vector2(0f,0f);
			RectTransform_4.offsetMax = new Vector2(0f,0f);
			RectTransform_4.offsetMin = new Vector2(0f,0f);
			RectTransform_4.sizeDelta = new Vector2(0f,0f);
			RectTransform_4.anchoredPosition = new Vector2(0f,0f);
			RectTransform_4.anchoredPosition3D = new Vector3(0f,0f,0f);
			RectTransform_4.localScale = new Vector3(1f,1f,1f);
			
			CanvasRenderer_5.isMask=false;
			RawImage_5.texture=LoadAsset<UnityEngine.Texture2D>("gui/_backs/bluebg_rays_quarter");
			RawImage_5.uvRect= new Rect(0f,0f,1f,1f);
			RawImage_5.maskable=true;
			RawImage_5.useGUILayout=true;
			
			RectTransform_5.pivot = new Vector2(0.5f,0.5f);
			// Anchors (0.5,0)-(1,0.5) give the bottom-right quadrant.
			RectTransform_5.anchorMax = new Vector2(1f,0.5f);
			RectTransform_5.anchorMin = new Vector2(0.5f,0f);
			RectTransform_5.offsetMax = new Vector2(0f,0f);
			RectTransform_5.offsetMin = new Vector2(0f,0f);
			RectTransform_5.sizeDelta = new Vector2(0f,0f);
			RectTransform_5.anchoredPosition = new Vector2(0f,0f);
			RectTransform_5.anchoredPosition3D = new Vector3(0f,0f,0f);
			// Scale x of -1 flips the quarter around its centre pivot, mirroring it horizontally
			// against the bottom-left part.
			RectTransform_5.localScale = new Vector3(-1f,1f,1f);
			
			CanvasRenderer_6.isMask=false;
			RawImage_6.texture=LoadAsset<UnityEngine.Texture2D>("gui/_backs/bluebg_rays_quarter");
			RawImage_6.uvRect= new Rect(0f,0f,1f,1f);
			RawImage_6.maskable=true;
			RawImage_6.useGUILayout=true;
			
			RectTransform_6.pivot = new Vector2(0.5f,0.5f);
			// Anchors (0,0.5)-(0.5,1) give the top-left quadrant.
			RectTransform_6.anchorMax = new Vector2(0.5f,1f);
			RectTransform_6.anchorMin = new Vector2(0f,0.5f);
			RectTransform_6.offsetMax = new Vector2(0f,0f);
			RectTransform_6.offsetMin = new Vector2(0f,0f);
			RectTransform_6.sizeDelta = new Vector2(0f,0f);
			RectTransform_6.anchoredPosition = new Vector2(0f,0f);
			RectTransform_6.anchoredPosition3D = new Vector3(0f,0f,0f);
			// Scale y of -1 mirrors this top-left quarter vertically.
			RectTransform_6.localScale = new Vector3(1f,-1f,1f);
			
			CanvasRenderer_7.isMask=false;
			RawImage_7.texture=LoadAsset<UnityEngine.Texture2D>("gui/_backs/bluebg_rays_quarter");
			RawImage_7.uvRect= new Rect(0f,0f,1f,1f);
			RawImage_7.maskable=true;
			RawImage_7.useGUILayout=true;
			
			RectTransform_7.pivot = new Vector2(0.5f,0.5f);
			RectTransform_7.anchorMax = new Vector2(1f,1f);
			// Anchors (0.5,0.5)-(1,1) give the top-right quadrant.
			RectTransform_7.anchorMin = new Vector2(0.5f,0.5f);
			RectTransform_7.offsetMax = new Vector2(0f,0f);
			RectTransform_7.offsetMin = new Vector2(0f,0f);
			RectTransform_7.sizeDelta = new Vector2(0f,0f);
			RectTransform_7.anchoredPosition = new Vector2(0f,0f);
			RectTransform_7.anchoredPosition3D = new Vector3(0f,0f,0f);
			// Flipped on both axes, which amounts to a 180-degree turn of the quarter.
			RectTransform_7.localScale = new Vector3(-1f,-1f,1f);
			
			CanvasRenderer_8.isMask=false;
			
			Text_8.font=LoadAsset<UnityEngine.Font>("fonts/Ubuntu-B");
			Text_8.text="Магазин мебели";
			Text_8.supportRichText=false;
			// With best fit off, Unity ignores the 10 and 40 size limits below, and the text uses
			// fontSize 80.
			Text_8.resizeTextForBestFit=false;
			Text_8.resizeTextMinSize=10;
			Text_8.resizeTextMaxSize=40;
			Text_8.alignment=TextAnchor.MiddleCenter;
			Text_8.fontSize=80;
			Text_8.horizontalOverflow=HorizontalWrapMode.Wrap;
			Text_8.verticalOverflow=VerticalWrapMode.Truncate;
			Text_8.lineSpacing=1f;
			Text_8.fontStyle=FontStyle.Normal;
			Text_8.maskable=true;
			Text_8.useGUILayout=true;
			
			// Both anchors sit at the centre of content. The y offsets -756.18 and 1822.32 give a
			// height of 2578.5, and the centre is -756.18 + 2578.5 × 0.5 = 533.07 above the
			// middle, which matches anchoredPosition.
			RectTransform_8.pivot = new Vector2(0.5f,0.5f);
			RectTransform_8.anchorMax = new Vector2(0.5f,0.5f);
			RectTransform_8.anchorMin = new Vector2(0.5f,0.5f);
			RectTransform_8.offsetMax = new Vector2(1025f,1822.32f);
			RectTransform_8.offsetMin = new Vector2(-1025f,-756.18f);
			RectTransform_8.sizeDelta = new Vector2(2050f,2578.5f);
			RectTransform_8.anchoredPosition = new Vector2(0f,533.07f);
			RectTransform_8.anchoredPosition3D = new Vector3(0f,533.07f,0f);
			RectTransform_8.localScale = new Vector3(1f,1f,1f);
			
			CanvasRenderer_9.isMask=false;
			
			// A sliced sprite keeps its borders fixed and stretches only the middle, so the frame
			// can take any size.
			Image_9.sprite=GetSprite(Zallanex.Infrastructure.MainGuiHdAtlas.ShopClothFrame9SliceHd);
			Image_9.type=Image.Type.Sliced;
			Image_9.preserveAspect=false;
			Image_9.fillCenter=true;
			// The fill settings take effect only for Image.Type.Filled, so they do nothing on this
			// sliced image.
			Image_9.fillMethod=Image.FillMethod.Radial360;
			Image_9.fillAmount=1f;
			Image_9.fillClockwise=true;
			Image_9.fillOrigin=0;
			Image_9.eventAlphaThreshold=1f;
			Image_9.maskable=true;
			Image_9.useGUILayout=true;
			
			RectTransform_9.pivot = new Vector2(0.5f,0.5f);
			RectTransform_9.anchorMax = new Vector2(0.5f,0.5f);
			RectTransform_9.anchorMin = new Vector2(0.5f,0.5f);
			// Centred anchors with offsets from -736.375 to 452.375 give a height of 1188.75,
			// centred at -736.375 + 594.375 = -142, which matches anchoredPosition.
			RectTransform_9.offsetMax = new Vector2(585.21f,452.375f);
			RectTransform_9.offsetMin = new Vector2(-585.21f,-736.375f);
			RectTransform_9.sizeDelta = new Vector2(1170.42f,1188.75f);
			RectTransform_9.anchoredPosition = new Vector2(0f,-142f);
			RectTransform_9.anchoredPosition3D = new Vector3(0f,-142f,0f);
			RectTransform_9.localScale = new Vector3(1f,1f,1f);
			
			CanvasRenderer_10.isMask=false;
			
			// No sprite is set, so this Image is a plain rectangle whose only job is to define the
			// Mask area.
			Image_10.type=Image.Type.Simple;
			Image_10.preserveAspect=false;
			Image_10.fillCenter=true;
			Image_10.fillMethod=Image.FillMethod.Radial360;
			Image_10.fillAmount=1f;
			Image_10.fillClockwise=true;
			Image_10.fillOrigin=0;
			Image_10.eventAlphaThreshold=1f;
			Image_10.maskable=true;
			Image_10.useGUILayout=true;
			
			// The mask graphic is hidden, so the viewport clips without drawing a visible
			// rectangle of its own.
			Mask_10.showMaskGraphic=false;
			Mask_10.useGUILayout=true;
			
			// Only vertical scrolling is enabled. Elastic movement lets the content overshoot and
			// spring back, damped by inertia and the deceleration rate.
			ScrollRect_10.horizontal=false;
			ScrollRect_10.vertical=true;
			ScrollRect_10.movementType=ScrollRect.MovementType.Elastic;
			ScrollRect_10.elasticity=0.1f;
			ScrollRect_10.inertia=true;
			ScrollRect_10.decelerationRate=0.135f;
			ScrollRect_10.scrollSensitivity=1f;
			ScrollRect_10.velocity= new Vector2(0f,0f);
			// For ScrollRect, a normalized position of 0 is the bottom end on the vertical axis.
			ScrollRect_10.normalizedPosition= new Vector2(0f,0f);
			ScrollRect_10.horizontalNormalizedPosition=0f;
			ScrollRect_10.verticalNormalizedPosition=0f;
			ScrollRect_10.useGUILayout=true;
			
			RectTransform_10.pivot = new Vector2(0.5f,0.5f);
			RectTransform_10.anchorMax = new Vector2(1f,1f);
			RectTransform_10.anchorMin = new Vector2(0f,0f);
			// Offsets of +25 and -25 on stretched anchors inset the viewport 25 units inside the
			// frame on every side, so sizeDelta is (-50,-50).
			RectTransform_10.offsetMax = new Vector2(-25f,-25f);
			RectTransform_10.offsetMin = new Vector2(25f,25f);
			RectTransform_10.sizeDelta = new Vector2(-50f,-50f);
			RectTransform_10.anchoredPosition = new Vector2(0f,0f);
			RectTransform_10.anchoredPosition3D = new Vector3(0f,0f,0f);
			RectTransform_10.localScale = new Vector3(1f,1f,1f);
			
			CanvasRenderer_11.isMask=false;
			// Items fill left to right from the top-left corner, with exactly three per row. A row
			// spans 3 × 370 + 2 × 5 = 1120 units.
			GridLayoutGroup_11.startCorner=GridLayoutGroup.Corner.UpperLeft;
			GridLayoutGroup_11.startAxis=GridLayoutGroup.Axis.Horizontal;
			GridLayoutGroup_11.cellSize= new Vector2(370f,422f);
			GridLayoutGroup_11.spacing= new Vector2(5f,5f);
			GridLayoutGroup_11.constraint=GridLayoutGroup.Constraint.FixedColumnCount;
			GridLayoutGroup_11.constraintCount=3;
			GridLayoutGroup_11.padding= new RectOffset(0,0,0,0);
			GridLayoutGroup_11.childAlignment=TextAnchor.UpperLeft;
			GridLayoutGroup_11.useGUILayout=true;
			
			ContentSizeFitter_11.horizontalFit=ContentSizeFitter.FitMode.Unconstrained;
			// MinSize makes the grid as tall as its rows. For example, 7 items make ceil(7/3) = 3
			// rows, and 3 × 422 + 2 × 5 = 1276 units.
			ContentSizeFitter_11.verticalFit=ContentSizeFitter.FitMode.MinSize;
			ContentSizeFitter_11.useGUILayout=true;
			
			// Pivot and anchors at the top centre keep the grid's top edge fixed at the viewport
			// top, so a growing height extends it downward.
			RectTransform_11.pivot = new Vector2(0.5f,1f);
			RectTransform_11.anchorMax = new Vector2(0.5f,1f);
			RectTransform_11.anchorMin = new Vector2(0.5f,1f);
			RectTransform_11.offsetMax = new Vector2(559f,0f);
			RectTransform_11.offsetMin = new Vector2(-559f,0f);
			RectTransform_11.sizeDelta = new Vector2(1118f,0f);
			RectTransform_11.anchoredPosition = new Vector2(0f,0f);
			RectTransform_11.anchoredPosition3D = new Vector3(0f,0f,0f);
			RectTransform_11.localScale = new Vector3(1f,1f,1f);
			
			CanvasRenderer_12.isMask=false;
			
			// Both gradient strips use the same sprite; the top one is rotated so it faces the
			// other way.
			Image_12.sprite=GetSprite(Zallanex.Infrastructure.MainGuiHdAtlas.ShopWindowBodyGradient3SliceHd);
			Image_12.type=Image.Type.Simple;
			Image_12.preserveAspect=false;
			Image_12.fillCenter=true;
			Image_12.fillMethod=Image.FillMethod.Radial360;
			Image_12.fillAmount=1f;
			Image_12.fillClockwise=true;
			Image_12.fillOrigin=0;
			Image_12.eventAlphaThreshold=1f;
			Image_12.maskable=true;
			Image_12.useGUILayout=true;
			
			RectTransform_12.pivot = new Vector2(0.5f,0.5f);
			RectTransform_12.anchorMax = new Vector2(0.5f,1f);
			RectTransform_12.anchorMin = new Vector2(0.5f,1f);
			RectTransform_12.offsetMax = new Vector2(555.15f,27.56647f);
			// Anchored to the viewport's top centre. The y offsets -32.43 and 27.57 give the
			// 60-unit strip height.
			RectTransform_12.offsetMin = new Vector2(-559.15f,-32.43353f);
			RectTransform_12.sizeDelta = new Vector2(1114.3f,60f);
			RectTransform_12.anchoredPosition = new Vector2(-2f,-2.433533f);
			RectTransform_12.anchoredPosition3D = new Vector3(-2f,-2.433533f,0.00010638f);
			// A quaternion of (0,0,1,≈0) is a 180-degree rotation about Z, which turns the strip
			// upside down and mirrors it horizontally.
			RectTransform_12.localRotation = new Quaternion(0f,0f,1f,-1.629207E-07f);
			RectTransform_12.localScale = new Vector3(1f,1f,1f);
			
			CanvasRenderer_13.isMask=false;
			
			Image_13.sprite=GetSprite(Zallanex.Infrastructure.MainGuiHdAtlas.ShopWindowBodyGradient3SliceHd);
			Image_13.type=Image.Type.Simple;
			Image_13.preserveAspect=false;
			Image_13.fillCenter=true;
			Image_13.fillMethod=Image.FillMethod.Radial360;
			Image_13.fillAmount=1f;
			Image_13.fillClockwise=true;
			Image_13.fillOrigin=0;
			Image_13.eventAlphaThreshold=1f;
			Image_13.maskable=true;
			Image_13.useGUILayout=true;
			
			RectTransform_13.pivot = new Vector2(0.5f,0.5f);
			// Anchored to the viewport's bottom centre. This strip is not rotated and is 60 units
			// tall, from -20.86 to 39.14.
			RectTransform_13.anchorMax = new Vector2(0.5f,0f);
			RectTransform_13.anchorMin = new Vector2(0.5f,0f);
			RectTransform_13.offsetMax = new Vector2(566.5f,39.14279f);
			RectTransform_13.offsetMin = new Vector2(-570.5f,-20.85721f);
			RectTransform_13.sizeDelta = new Vector2(1137f,60f);
			RectTransform_13.anchoredPosition = new Vector2(-2f,9.142792f);
			RectTransform_13.anchoredPosition3D = new Vector3(-2f,9.142792f,0f);
			RectTransform_13.localScale = new Vector3(1f,1f,1f);
			
			CanvasRenderer_14.isMask=false;
			
			Image_14.type=Image.Type.Sliced;
			Image_14.preserveAspect=false;
			Image_14.fillCenter=true;
			Image_14.fillMethod=Image.FillMethod.Radial360;
			Image_14.fillAmount=1f;
			Image_14.fillClockwise=true;
			Image_14.fillOrigin=0;
			Image_14.eventAlphaThreshold=1f;
			Image_14.maskable=true;
			// The 0.392 alpha has no visible effect while showMaskGraphic is false, because the
			// masking graphic is not drawn.
			Image_14.color= new Color(1f,1f,1f,0.392f);
			Image_14.useGUILayout=true;
			
			Mask_14.showMaskGraphic=false;
			Mask_14.useGUILayout=true;
			
			ScrollRect_14.horizontal=false;
			ScrollRect_14.vertical=true;
			ScrollRect_14.movementType=ScrollRect.MovementType.Elastic;
			ScrollRect_14.elasticity=0.1f;
			ScrollRect_14.inertia=true;
			ScrollRect_14.decelerationRate=0.135f;
			ScrollRect_14.scrollSensitivity=1f;
			ScrollRect_14.velocity= new Vector2(0f,0f);
			ScrollRect_14.normalizedPosition= new Vector2(0f,0f);
			ScrollRect_14.horizontalNormalizedPosition=0f;
			ScrollRect_14.verticalNormalizedPosition=0f;
			ScrollRect_14.useGUILayout=true;
			
			// Anchored at the frame's left middle with pivot (1,0), the panel spans x from -280 to
			// 0, so it lies just left of the frame. Its y span of -594 to 594 makes it 1188 tall.
			// The pivot then sits at offsetMin + size × pivot = (-280 + 280, -594 + 0) = (0,-594).
			RectTransform_14.pivot = new Vector2(1f,0f);
			RectTransform_14.anchorMax = new Vector2(0f,0.5f);
			RectTransform_14.anchorMin = new Vector2(0f,0.5f);
			RectTransform_14.offsetMax = new Vector2(0f,594f);
			RectTransform_14.offsetMin = new Vector2(-280f,-594f);
			RectTransform_14.sizeDelta = new Vector2(280f,1188f);
			RectTransform_14.anchoredPosition = new Vector2(0f,-594f);
			RectTransform_14.anchoredPosition3D = new Vector3(0f,-594f,0f);
			RectTransform_14.localScale = new Vector3(1f,1f,1f);
			
			// Stacks tabs from the top right with 2 units between them; childForceExpand is off,
			// so each tab keeps its own size.
			VerticalLayoutGroup_15.spacing=2f;
			VerticalLayoutGroup_15.childForceExpandWidth=false;
			VerticalLayoutGroup_15.childForceExpandHeight=false;
			VerticalLayoutGroup_15.padding= new RectOffset(0,0,0,0);
			VerticalLayoutGroup_15.childAlignment=TextAnchor.UpperRight;
			VerticalLayoutGroup_15.useGUILayout=true;
			
			ContentSizeFitter_15.horizontalFit=ContentSizeFitter.FitMode.Unconstrained;
			// PreferredSize makes the tab list exactly as tall as its stacked tabs, which lets the
			// tab ScrollRect scroll once the list is taller than 1188.
			ContentSizeFitter_15.verticalFit=ContentSizeFitter.FitMode.PreferredSize;
			ContentSizeFitter_15.useGUILayout=true;
			
			// Pivot and anchors at the top-right corner keep the list's top edge fixed, so added
			// tabs extend it downward.
			RectTransform_15.pivot = new Vector2(1f,1f);
			RectTransform_15.anchorMax = new Vector2(1f,1f);
			RectTransform_15.anchorMin = new Vector2(1f,1f);
			RectTransform_15.offsetMax = new Vector2(0f,0f);
			RectTransform_15.offsetMin = new Vector2(-280f,0f);
			RectTransform_15.sizeDelta = new Vector2(280f,0f);
			RectTransform_15.anchoredPosition = new Vector2(0f,0f);
			RectTransform_15.anchoredPosition3D = new Vector3(0f,0f,0f);
			RectTransform_15.localScale = new Vector3(1f,1f,1f);
			
			CanvasRenderer_16.isMask=false;
			
			Image_16.sprite=GetSprite(Zallanex.Infrastructure.MainGuiHdAtlas.ArrowBack2Hd);
			Image_16.type=Image.Type.Simple;
			Image_16.preserveAspect=false;
			Image_16.fillCenter=true;
			// Fill settings apply only to Filled images, so they have no effect while the type is
			// Simple.
			Image_16.fillMethod=Image.FillMethod.Vertical;
			Image_16.fillAmount=1f;
			Image_16.fillClockwise=true;
			Image_16.fillOrigin=1;
			Image_16.eventAlphaThreshold=1f;
			Image_16.maskable=true;
			Image_16.useGUILayout=true;
			
			// With transition set to None, the ColorBlock below is stored but never tints the
			// button. Any visual feedback comes from the Animator.
			Button_16.transition=Selectable.Transition.None;
			Button_16.colors= new ColorBlock { 
			disabledColor = new Color(0.2509804f,0.2509804f,0.2509804f,0.5019608f), 
			highlightedColor = new Color(0.5019608f,0.5019608f,0.5019608f,0.6980392f), 
			normalColor = new Color(0.5019608f,0.5019608f,0.5019608f,0.5019608f), 
			pressedColor = new Color(0.345098f,0.345098f,0.345098f,0.6980392f), 
			colorMultiplier = 2f 
			};
			Button_16.interactable=true;
			Button_16.useGUILayout=true;
			
			// The runtime controller is loaded from a resource path, so renaming that asset breaks
			// the back button animation.
			Animator_16.runtimeAnimatorController=LoadAsset<UnityEngine.RuntimeAnimatorController>("_prefabs/gui/animations/BackButtonController");
			Animator_16.applyRootMotion=true;
			Animator_16.updateMode=AnimatorUpdateMode.Normal;
			Animator_16.cullingMode=AnimatorCullingMode.AlwaysAnimate;
			
			// Anchored to content's bottom-left corner. The offsets 73.5..306.5 and 51..281 give
			// 233 × 230, centred at 73.5 + 116.5 = 190 and 51 + 115 = 166.
			RectTransform_16.pivot = new Vector2(0.5f,0.5f);
			RectTransform_16.anchorMax = new Vector2(0f,0f);
			RectTransform_16.anchorMin = new Vector2(0f,0f);
			RectTransform_16.offsetMax = new Vector2(306.5f,281f);
			RectTransform_16.offsetMin = new Vector2(73.5f,51f);
			RectTransform_16.sizeDelta = new Vector2(233f,230f);
			RectTransform_16.anchoredPosition = new Vector2(190f,166f);
			RectTransform_16.anchoredPosition3D = new Vector3(190f,166f,0f);
			RectTransform_16.localScale = new Vector3(1f,1f,1f);
			
			// The caption starts inactive, so only the arrow sprite shows unless something
			// activates this object.
			GameObject_17.SetActive(false);
			
			CanvasRenderer_17.isMask=false;
			
			Text_17.font=LoadAsset<UnityEngine.Font>("fonts/Ubuntu-B");
			Text_17.text="Назад";
			Text_17.supportRichText=false;
			Text_17.resizeTextForBestFit=false;
			Text_17.resizeTextMinSize=10;
			Text_17.resizeTextMaxSize=40;
			Text_17.alignment=TextAnchor.MiddleCenter;
			Text_17.fontSize=50;
			Text_17.horizontalOverflow=HorizontalWrapMode.Wrap;
			Text_17.verticalOverflow=VerticalWrapMode.Truncate;
			Text_17.lineSpacing=1f;
			Text_17.fontStyle=FontStyle.Normal;
			Text_17.maskable=true;
			// A near-white colour; the green and blue channels are slightly below 1.
			Text_17.color= new Color(1f,0.9926471f,0.9926471f,1f);
			Text_17.useGUILayout=true;
			
			// The caption stretches with the button, but its edges sit about 139 units lower:
			// bottom at -138.89, top at -140 from the top edge. Against the 230-unit button that
			// gives a height of 228.89.
			RectTransform_17.pivot = new Vector2(0.5f,0.5f);
			RectTransform_17.anchorMax = new Vector2(1f,1f);
			RectTransform_17.anchorMin = new Vector2(0f,0f);
			RectTransform_17.offsetMax = new Vector2(-11.268f,-140f);
			RectTransform_17.offsetMin = new Vector2(0f,-138.89f);
			RectTransform_17.sizeDelta = new Vector2(-11.268f,-1.110001f);
			RectTransform_17.anchoredPosition = new Vector2(-5.634f,-139.445f);
			RectTransform_17.anchoredPosition3D = new Vector3(-5.634f,-139.445f,0f);
			RectTransform_17.localScale = new Vector3(1f,1f,1f);
			
			// Both CallPostAwake calls run only after every component value and reference above
			// has been assigned, so they see the finished hierarchy. They should stay the last
			// statements, with the button controller first and the view model second.
			ButtonAnimationController_16.CallPostAwake();
			
			ShopFurnitureViewModel_1.CallPostAwake();
		}
	}
}
