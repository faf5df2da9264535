/*
 * Builds a dialog in code as a tree of Unity UI objects: a root that fills its parent and holds
 * the dialog component, a translucent shadow, and a centred panel. The panel contains a frame, a
 * content area showing an actor, a bottom button with a text label, and a corner close button.
 * BuildInitial creates only the root object; BuildHierarchy reads that root, so it must run
 * afterwards. BuildHierarchy first creates all objects and components, then wires references
 * between them, then sets each component's properties and layout. Finally it calls CallPostAwake
 * on the five custom components, with the dialog component last, once its references are assigned.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Zallanex.Infrastructure;
using TalriTec.Utils;
using Zallanex.ViewModels;

namespace Services.GUIGenClass.Prefabs
{
/// <summary>
/// Holds no state of its own; the root object lives in the inherited gameobject field, which
/// BuildInitial fills and BuildHierarchy builds under.
/// </summary>
public class GenClassShopClothExitDlg : GenClassTextPrefab
{
	public GenClassShopClothExitDlg(): base()
	{
	}

	/// <summary>
	/// Creates only the bare root object; BuildHierarchy attaches every child and component to it,
	/// so it relies on this having run first.
	/// </summary>
	public override void BuildInitial()
	{
		gameobject = new GameObject( "ShopClothExitDlg" );
	}

	/// <summary>
	/// Works in three passes: create objects and components, wire component references, then set
	/// properties and rect layouts. Splitting it this way means every local component exists before
	/// any reference to it is assigned.
	/// </summary>
	public override void BuildHierarchy()
	{
		//build
		ShopCloth2ExitDialog shopcloth2exitdialog = GameObjectUtils.GetOrSet<ShopCloth2ExitDialog>(gameobject); 
		// The root's own RectTransform is kept here and given its full-stretch layout further
		// down.
		RectTransform rectTransform = GameObjectUtils.GetOrSet<RectTransform>(gameobject); 
		GameObject gameObject = new GameObject ("shadow" );
		// Layer 5 is Unity's built-in UI layer; each object created in this method is put on it.
		gameObject.layer = 5; 
		// Assigning transform.parent keeps the world position, but each rect's anchors and offsets
		// are set explicitly later, so the final layout does not depend on where the object
		// started.
		gameObject.transform.parent = ( gameobject.transform );
		CanvasRenderer canvasRenderer = GameObjectUtils.GetOrSet<CanvasRenderer>(gameObject); 
		Image image = GameObjectUtils.GetOrSet<Image>(gameObject); 
		RectTransform rectTransform_gameObject = GameObjectUtils.GetOrSet<RectTransform>(gameObject); 
		// Siblings draw in creation order, so the shadow created above is drawn beneath this
		// panel.
		GameObject gameObject_ = new GameObject ("background" );
		gameObject_.layer = 5; 
		gameObject_.transform.parent = ( gameobject.transform );
		CanvasRenderer canvasRenderer_ = GameObjectUtils.GetOrSet<CanvasRenderer>(gameObject_); 
		Image image_ = GameObjectUtils.GetOrSet<Image>(gameObject_); 
		RectTransform rectTransform_gameObject_ = GameObjectUtils.GetOrSet<RectTransform>(gameObject_); 
		// border, content and CloseBorder become children of the panel in that order, so the close
		// corner is drawn over the content area.
		GameObject gameObject1 = new GameObject ("border" );
		gameObject1.layer = 5; 
		gameObject1.transform.parent = ( gameObject_.transform );
		CanvasRenderer canvasRenderer1 = GameObjectUtils.GetOrSet<CanvasRenderer>(gameObject1); 
		Image image1 = GameObjectUtils.GetOrSet<Image>(gameObject1); 
		RectTransform rectTransform_gameObject1 = GameObjectUtils.GetOrSet<RectTransform>(gameObject1); 
		GameObject gameObject_1 = new GameObject ("content" );
		gameObject_1.layer = 5; 
		gameObject_1.transform.parent = ( gameObject_.transform );
		CanvasRenderer canvasRenderer_1 = GameObjectUtils.GetOrSet<CanvasRenderer>(gameObject_1); 
		RectTransform rectTransform_gameObject_1 = GameObjectUtils.GetOrSet<RectTransform>(gameObject_1); 
		// This inner plaque is the first child of content, so it draws behind CharacterView and
		// Buy.
		GameObject gameObject12 = new GameObject ("background" );
		gameObject12.layer = 5; 
		gameObject12.transform.parent = ( gameObject_1.transform );
		CanvasRenderer canvasRenderer12 = GameObjectUtils.GetOrSet<CanvasRenderer>(gameObject12); 
		Image image12 = GameObjectUtils.GetOrSet<Image>(gameObject12); 
		RectTransform rectTransform12 = GameObjectUtils.GetOrSet<RectTransform>(gameObject12); 
		GameObject gameObject_2 = new GameObject ("CharacterView" );
		gameObject_2.layer = 5; 
		gameObject_2.transform.parent = ( gameObject_1.transform );
		CanvasRenderer canvasRenderer_2 = GameObjectUtils.GetOrSet<CanvasRenderer>(gameObject_2); 
		MeshFilter meshFilter = GameObjectUtils.GetOrSet<MeshFilter>(gameObject_2); 
		MeshRenderer meshRenderer = GameObjectUtils.GetOrSet<MeshRenderer>(gameObject_2); 
		RectTransform rectTransform_gameObject_2 = GameObjectUtils.GetOrSet<RectTransform>(gameObject_2); 
		// Character carries the actor components; the loader and renderer added here are the same
		// instances wired to the actor below.
		GameObject gameObject13 = new GameObject ("Character" );
		gameObject13.layer = 5; 
		gameObject13.transform.parent = ( gameObject_2.transform );
		CanvasRenderer canvasRenderer13 = GameObjectUtils.GetOrSet<CanvasRenderer>(gameObject13); 
		IsometricActor isometricActor = GameObjectUtils.GetOrSet<IsometricActor>(gameObject13);
		IsometricActorLoader isometricActorLoader = GameObjectUtils.GetOrSet<IsometricActorLoader>(gameObject13);
		ActorRenderer actorRenderer = GameObjectUtils.GetOrSet<ActorRenderer>(gameObject13);
		MeshFilter meshFilter1 = GameObjectUtils.GetOrSet<MeshFilter>(gameObject13); 
		MeshRenderer meshRenderer1 = GameObjectUtils.GetOrSet<MeshRenderer>(gameObject13); 
		ActorClothesDressListener actorClothesDressListener = GameObjectUtils.GetOrSet<ActorClothesDressListener>(gameObject13);
		CanvasGroup canvasGroup = GameObjectUtils.GetOrSet<CanvasGroup>(gameObject13); 
		RectTransform rectTransform_gameObject_13 = GameObjectUtils.GetOrSet<RectTransform>(gameObject13); 
		GameObject gameObject14 = new GameObject ("Buy" );
		gameObject14.layer = 5; 
		gameObject14.transform.parent = ( gameObject_1.transform );
		CanvasRenderer canvasRenderer15 = GameObjectUtils.GetOrSet<CanvasRenderer>(gameObject14); 
		Image image13 = GameObjectUtils.GetOrSet<Image>(gameObject14); 
		Button button = GameObjectUtils.GetOrSet<Button>(gameObject14);
		RectTransform rectTransform14 = GameObjectUtils.GetOrSet<RectTransform>(gameObject14); 
		GameObject gameObject15 = new GameObject ("Text" );
		gameObject15.layer = 5; 
		gameObject15.transform.parent = ( gameObject14.transform );
		CanvasRenderer canvasRenderer16 = GameObjectUtils.GetOrSet<CanvasRenderer>(gameObject15); 
		Text text = GameObjectUtils.GetOrSet<Text>(gameObject15);
		RectTransform rectTransform_gameObject15 = GameObjectUtils.GetOrSet<RectTransform>(gameObject15); 
		GameObject gameObject16 = new GameObject ("CloseBorder" );
		gameObject16.layer = 5; 
		gameObject16.transform.parent = ( gameObject_.transform );
		CanvasRenderer canvasRenderer17 = GameObjectUtils.GetOrSet<CanvasRenderer>(gameObject16); 
		Image image14 = GameObjectUtils.GetOrSet<Image>(gameObject16); 
		RectTransform rectTransform15 = GameObjectUtils.GetOrSet<RectTransform>(gameObject16); 
		GameObject gameObject17 = new GameObject ("close" );
		gameObject17.layer = 5; 
		gameObject17.transform.parent = ( gameObject16.transform );
		CanvasRenderer canvasRenderer18 = GameObjectUtils.GetOrSet<CanvasRenderer>(gameObject17); 
		Image image15 = GameObjectUtils.GetOrSet<Image>(gameObject17); 
		Button button1 = GameObjectUtils.GetOrSet<Button>(gameObject17);
		RectTransform rectTransform_gameObject17 = GameObjectUtils.GetOrSet<RectTransform>(gameObject17); 
		
		
		// Begin of code protected area, do not remove next line
		/* protected start shopcloth2exitdialog */
		shopcloth2exitdialog.m_actor = isometricActor;
		shopcloth2exitdialog.m_buyButton = button;
		shopcloth2exitdialog.m_closeButton = button1;
		/* protected end shopcloth2exitdialog */
		isometricActor.isometricActorLoader = isometricActorLoader;
		// The actor and its loader both point to the one ActorRenderer on Character, so they share
		// a single renderer instance.
		isometricActor.actorRenderer = actorRenderer;
		isometricActorLoader.actorRenderer = actorRenderer;
		// Each button tints the Image on its own object: Buy uses image13 and close uses image15,
		// so the colour states below apply to those sprites.
		button.targetGraphic = image13;
		button.image = image13;
		button1.targetGraphic = image15;
		button1.image = image15;
		
		// Anchors spanning 0 to 1 with zero offsets make the root cover its parent exactly,
		// whatever the parent's size.
		rectTransform.pivot = new Vector2(0.5f, 0.5f);
		rectTransform.anchorMax = new Vector2(1f, 1f);
		rectTransform.anchorMin = new Vector2(0f, 0f);
		// Offsets, sizeDelta and anchoredPosition describe the same rectangle, and later setters
		// overwrite earlier ones. The values in each layout block must therefore stay consistent
		// with one another, or the last one set wins.
		rectTransform.offsetMax = new Vector2(0f, 0f);
		rectTransform.offsetMin = new Vector2(0f, 0f);
		rectTransform.sizeDelta = new Vector2(0f, 0f);
		rectTransform.anchoredPosition = new Vector2(0f, 0f);
		rectTransform.anchoredPosition3D = new Vector3(0f, 0f, 0f);
		rectTransform.localScale = new Vector3(1f, 1f, 1f);
		
		
		
		
		
		canvasRenderer.isMask = false;
		
		image.type = Image.Type.Simple;
		image.preserveAspect = false;
		image.fillCenter = true;
		// Fill settings only take effect for Image.Type.Filled; with the Simple or Sliced types
		// used on every image here, they do not change what is drawn.
		image.fillMethod = Image.FillMethod.Radial360;
		image.fillAmount = 1f;
		image.fillClockwise = true;
		image.fillOrigin = 0;
		image.eventAlphaThreshold = 1f;
		image.maskable = true;
		// Black with partial alpha over the full root area darkens whatever lies behind the
		// dialog.
		image.color = new Color(0f, 0f, 0f, 0.3921569f);
		image.useGUILayout = true;
		
		rectTransform_gameObject.pivot = new Vector2(0.5f, 0.5f);
		rectTransform_gameObject.anchorMax = new Vector2(1f, 1f);
		rectTransform_gameObject.anchorMin = new Vector2(0f, 0f);
		// Offsets of -2 and +2 push the shadow 2 units past the root on every side, giving
		// sizeDelta 2 - (-2) = 4 on each axis.
		rectTransform_gameObject.offsetMax = new Vector2(2f, 2f);
		rectTransform_gameObject.offsetMin = new Vector2(-2f, -2f);
		rectTransform_gameObject.sizeDelta = new Vector2(4f, 4f);
		rectTransform_gameObject.anchoredPosition = new Vector2(0f, 0f);
		rectTransform_gameObject.anchoredPosition3D = new Vector3(0f, 0f, 0f);
		rectTransform_gameObject.localScale = new Vector3(1f, 1f, 1f);
		
		
		
		canvasRenderer_.isMask = false;
		
		image_.sprite = GetSprite(MainGuiHdAtlas.ShopWindowBack9SliceHd);
		// Sliced keeps the sprite's border regions unscaled while the centre stretches, so the
		// panel can be any size without distorting its edges.
		image_.type = Image.Type.Sliced;
		image_.preserveAspect = false;
		image_.fillCenter = true;
		image_.fillMethod = Image.FillMethod.Radial360;
		image_.fillAmount = 1f;
		image_.fillClockwise = true;
		image_.fillOrigin = 0;
		image_.eventAlphaThreshold = 1f;
		image_.maskable = true;
		image_.useGUILayout = true;
		
		rectTransform_gameObject_.pivot = new Vector2(0.5f, 0.5f);
		rectTransform_gameObject_.anchorMax = new Vector2(0.5f, 0.5f);
		rectTransform_gameObject_.anchorMin = new Vector2(0.5f, 0.5f);
		// The panel is anchored at the parent's centre. Its size is offsetMax - offsetMin:
		// 291.2424 + 291.5976 = 582.84 wide and 359.7722 + 355.3503 ≈ 715.12 high. With pivot 0.5,
		// anchoredPosition is the midpoint of the offsets: (291.2424 - 291.5976) / 2 ≈ -0.178 and
		// (359.7722 - 355.3503) / 2 ≈ 2.21.
		rectTransform_gameObject_.offsetMax = new Vector2(291.2424f, 359.7722f);
		rectTransform_gameObject_.offsetMin = new Vector2(-291.5976f, -355.3503f);
		rectTransform_gameObject_.sizeDelta = new Vector2(582.84f, 715.1226f);
		rectTransform_gameObject_.anchoredPosition = new Vector2(-0.1776254f, 2.210925f);
		rectTransform_gameObject_.anchoredPosition3D = new Vector3(-0.1776254f, 2.210925f, 0f);
		rectTransform_gameObject_.localScale = new Vector3(1f, 1f, 1f);
		
		
		
		canvasRenderer1.isMask = false;
		
		// The frame stretches over the whole panel with zero offsets and is drawn first among the
		// panel's children.
		image1.sprite = GetSprite(MainGuiHdAtlas.ShopClothFrame9SliceHd);
		image1.type = Image.Type.Sliced;
		image1.preserveAspect = false;
		image1.fillCenter = true;
		image1.fillMethod = Image.FillMethod.Radial360;
		image1.fillAmount = 1f;
		image1.fillClockwise = true;
		image1.fillOrigin = 0;
		image1.eventAlphaThreshold = 1f;
		image1.maskable = true;
		image1.useGUILayout = true;
		
		rectTransform_gameObject1.pivot = new Vector2(0.5f, 0.5f);
		rectTransform_gameObject1.anchorMax = new Vector2(1f, 1f);
		rectTransform_gameObject1.anchorMin = new Vector2(0f, 0f);
		rectTransform_gameObject1.offsetMax = new Vector2(0f, 0f);
		rectTransform_gameObject1.offsetMin = new Vector2(0f, 0f);
		rectTransform_gameObject1.sizeDelta = new Vector2(0f, 0f);
		rectTransform_gameObject1.anchoredPosition = new Vector2(0f, 0f);
		rectTransform_gameObject1.anchoredPosition3D = new Vector3(0f, 0f, 0f);
		rectTransform_gameObject1.localScale = new Vector3(1f, 1f, 1f);
		
		
		
		canvasRenderer_1.isMask = false;
		
		rectTransform_gameObject_1.pivot = new Vector2(0.5f, 0.5f);
		rectTransform_gameObject_1.anchorMax = new Vector2(1f, 1f);
		rectTransform_gameObject_1.anchorMin = new Vector2(0f, 0f);
		// content stretches inside the panel, inset by 50 on every side: offsetMin (50, 50) and
		// offsetMax (-50, -50) give sizeDelta -100. That makes it 100 smaller than the panel on
		// each axis, about 482.84 by 615.12.
		rectTransform_gameObject_1.offsetMax = new Vector2(-50f, -50f);
		rectTransform_gameObject_1.offsetMin = new Vector2(50f, 50f);
		rectTransform_gameObject_1.sizeDelta = new Vector2(-100f, -100f);
		rectTransform_gameObject_1.anchoredPosition = new Vector2(0f, 0f);
		rectTransform_gameObject_1.anchoredPosition3D = new Vector3(0f, 0f, 0f);
		rectTransform_gameObject_1.localScale = new Vector3(1f, 1f, 1f);
		
		
		
		canvasRenderer12.isMask = false;
		
		image12.sprite = GetSprite(MainGuiHdAtlas.BankItemPlaqueShortHd);
		image12.type = Image.Type.Simple;
		image12.preserveAspect = false;
		image12.fillCenter = true;
		image12.fillMethod = Image.FillMethod.Radial360;
		image12.fillAmount = 1f;
		image12.fillClockwise = true;
		image12.fillOrigin = 0;
		image12.eventAlphaThreshold = 1f;
		image12.maskable = true;
		image12.useGUILayout = true;
		
		rectTransform12.pivot = new Vector2(0.5f, 0.5f);
		rectTransform12.anchorMax = new Vector2(1f, 1f);
		rectTransform12.anchorMin = new Vector2(0f, 0f);
		// Only a tiny x shift of -0.000122 separates this plaque from an exact fill of content;
		// sizeDelta stays 0.
		rectTransform12.offsetMax = new Vector2(-0.0001220703f, 0f);
		rectTransform12.offsetMin = new Vector2(-0.0001220703f, 0f);
		rectTransform12.sizeDelta = new Vector2(0f, 0f);
		rectTransform12.anchoredPosition = new Vector2(-0.0001220703f, 0f);
		rectTransform12.anchoredPosition3D = new Vector3(-0.0001220703f, 0f, 0f);
		rectTransform12.localScale = new Vector3(1f, 1f, 1f);
		
		
		
		canvasRenderer_2.isMask = false;
		
		meshRenderer.castShadows = true;
		meshRenderer.receiveShadows = true;
		meshRenderer.useLightProbes = false;
		
		rectTransform_gameObject_2.pivot = new Vector2(0.5f, 0.5f);
		rectTransform_gameObject_2.anchorMax = new Vector2(0.5f, 0.5f);
		rectTransform_gameObject_2.anchorMin = new Vector2(0.5f, 0.5f);
		// Anchored at content's centre: size is 96.428 + 86.572 = 183 by 333.23 + 115.77 = 449.
		// The centre lies at ((96.428 - 86.572) / 2, (333.23 - 115.77) / 2) = (4.928, 108.73),
		// above the middle of content.
		rectTransform_gameObject_2.offsetMax = new Vector2(96.428f, 333.23f);
		rectTransform_gameObject_2.offsetMin = new Vector2(-86.572f, -115.77f);
		rectTransform_gameObject_2.sizeDelta = new Vector2(183f, 449f);
		rectTransform_gameObject_2.anchoredPosition = new Vector2(4.928f, 108.73f);
		rectTransform_gameObject_2.anchoredPosition3D = new Vector3(4.928f, 108.73f, 0f);
		// Scale 0.8 shrinks this view and everything under it, including Character, to 80% of its
		// layout size, so the 183 by 449 box covers about 146.4 by 359.2.
		rectTransform_gameObject_2.localScale = new Vector3(0.8f, 0.8f, 0.8f);
		
		
		
		canvasRenderer13.isMask = false;
		
		
		
		
		
		// Begin of code protected area, do not remove next line
		/* protected start isometricactorloader */
		isometricActorLoader.clothShader = Shader.Find("Fancy/ColorizeBlendVertexColor");
		/* protected end isometricactorloader */
		// Begin of code protected area, do not remove next line
		/* protected start actorrendered */
		actorRenderer.timeScale = 1f;
		actorRenderer.loop = false;
		actorRenderer._animationName = string.Empty;
		actorRenderer.valid = false;
		actorRenderer.initialSkinName = string.Empty;
		actorRenderer.calculateNormals = false;
		actorRenderer.calculateTangents = false;
		actorRenderer.zSpacing = 0f;
		actorRenderer.renderMeshes = true;
		actorRenderer.immutableTriangles = false;
		/* protected end actorrendered */
		
		meshRenderer1.castShadows = true;
		meshRenderer1.receiveShadows = true;
		meshRenderer1.useLightProbes = false;
		
		// ignoreParentGroups false means any enclosing CanvasGroup's alpha and interaction
		// settings still combine with these on Character.
		canvasGroup.alpha = 1f;
		canvasGroup.interactable = true;
		canvasGroup.blocksRaycasts = true;
		canvasGroup.ignoreParentGroups = false;
		
		// Pivot (0.5, 1) puts the reference point at the top centre of a zero-size rect. It sits
		// 190 below CharacterView's centre and is pushed to z -10 through anchoredPosition3D.
		rectTransform_gameObject_13.pivot = new Vector2(0.5f, 1f);
		rectTransform_gameObject_13.anchorMax = new Vector2(0.5f, 0.5f);
		rectTransform_gameObject_13.anchorMin = new Vector2(0.5f, 0.5f);
		rectTransform_gameObject_13.offsetMax = new Vector2(0f, -190f);
		rectTransform_gameObject_13.offsetMin = new Vector2(0f, -190f);
		rectTransform_gameObject_13.sizeDelta = new Vector2(0f, 0f);
		rectTransform_gameObject_13.anchoredPosition = new Vector2(0f, -190f);
		rectTransform_gameObject_13.anchoredPosition3D = new Vector3(0f, -190f, -10f);
		rectTransform_gameObject_13.localScale = new Vector3(1f, 1f, 1f);
		
		
		
		canvasRenderer15.isMask = false;
		
		image13.sprite = GetSprite(MainGuiHdAtlas.ShopButtonGreen3SliceHd);
		image13.type = Image.Type.Sliced;
		image13.preserveAspect = false;
		image13.fillCenter = true;
		image13.fillMethod = Image.FillMethod.Radial360;
		image13.fillAmount = 1f;
		image13.fillClockwise = true;
		image13.fillOrigin = 0;
		image13.eventAlphaThreshold = 1f;
		image13.maskable = true;
		image13.useGUILayout = true;
		
		// With colorMultiplier 2, each state colour is doubled. Normal 0.502 becomes about 1.0 in
		// every channel, so the sprite shows at its own colours. Pressed 0.345 becomes about 0.69,
		// which darkens it, and disabled 0.251 becomes about 0.5 in colour with about 1.0 alpha.
		button.transition = Selectable.Transition.ColorTint;
		button.colors = new ColorBlock() { disabledColor = new Color(0.2509804f, 0.2509804f, 0.2509804f, 0.5019608f), highlightedColor = new Color(0.5019608f, 0.5019608f, 0.5019608f, 0.6980392f), normalColor = new Color(0.5019608f, 0.5019608f, 0.5019608f, 0.5019608f), pressedColor = new Color(0.345098f, 0.345098f, 0.345098f, 0.6980392f), colorMultiplier = 2f };
		button.interactable = true;
		button.useGUILayout = true;
		
		rectTransform14.pivot = new Vector2(0.5f, 0.5f);
		rectTransform14.anchorMax = new Vector2(0.5f, 0f);
		rectTransform14.anchorMin = new Vector2(0.5f, 0f);
		rectTransform14.offsetMax = new Vector2(226.8f, 96.3f);
		// Anchored at content's bottom centre: width 226.8 + 226.8 = 453.6 and height 96.3 - 10.3
		// = 86. With pivot 0.5, the centre's y is 10.3 + 86 / 2 = 53.3, so the button's bottom
		// edge sits 10.3 above content's bottom.
		rectTransform14.offsetMin = new Vector2(-226.8f, 10.3f);
		rectTransform14.sizeDelta = new Vector2(453.6f, 86f);
		rectTransform14.anchoredPosition = new Vector2(0f, 53.3f);
		rectTransform14.anchoredPosition3D = new Vector3(0f, 53.3f, 0f);
		rectTransform14.localScale = new Vector3(1f, 1f, 1f);
		
		
		
		canvasRenderer16.isMask = false;
		
		// The font is loaded by resource path through the inherited LoadAsset and cast to Font
		// before it is assigned.
		text.font = (Font)LoadAsset<Font>("fonts/Ubuntu-B"); 
		text.text = "Купить все";
		text.supportRichText = true;
		// Best fit is off, so the 10 and 40 size limits are not used and the fixed size of 54
		// applies.
		text.resizeTextForBestFit = false;
		text.resizeTextMinSize = 10;
		text.resizeTextMaxSize = 40;
		text.alignment = TextAnchor.MiddleCenter;
		text.fontSize = 54;
		// Lines wrap at the button's width, and any lines that do not fit its 86 height are cut
		// off rather than overflowing.
		text.horizontalOverflow = HorizontalWrapMode.Wrap;
		text.verticalOverflow = VerticalWrapMode.Truncate;
		text.lineSpacing = 1f;
		text.fontStyle = FontStyle.Normal;
		text.maskable = true;
		text.useGUILayout = true;
		
		rectTransform_gameObject15.pivot = new Vector2(0.5f, 0.5f);
		rectTransform_gameObject15.anchorMax = new Vector2(1f, 1f);
		rectTransform_gameObject15.anchorMin = new Vector2(0f, 0f);
		// The label fills the Buy button and is shifted 2.08 to the left, so its text centres
		// slightly left of the button's middle.
		rectTransform_gameObject15.offsetMax = new Vector2(-2.083801f, 0f);
		rectTransform_gameObject15.offsetMin = new Vector2(-2.083801f, 0f);
		rectTransform_gameObject15.sizeDelta = new Vector2(0f, 0f);
		rectTransform_gameObject15.anchoredPosition = new Vector2(-2.083801f, 0f);
		rectTransform_gameObject15.anchoredPosition3D = new Vector3(-2.083801f, 0f, 0f);
		rectTransform_gameObject15.localScale = new Vector3(1f, 1f, 1f);
		
		
		
		canvasRenderer17.isMask = false;
		
		image14.sprite = GetSprite(MainGuiHdAtlas.ShopWindowBtnRimHd);
		image14.type = Image.Type.Simple;
		image14.preserveAspect = false;
		image14.fillCenter = true;
		image14.fillMethod = Image.FillMethod.Radial360;
		image14.fillAmount = 1f;
		image14.fillClockwise = true;
		image14.fillOrigin = 0;
		image14.eventAlphaThreshold = 1f;
		image14.maskable = true;
		image14.useGUILayout = true;
		
		rectTransform15.pivot = new Vector2(0.5f, 0.5f);
		rectTransform15.anchorMax = new Vector2(0.5f, 0.5f);
		rectTransform15.anchorMin = new Vector2(0.5f, 0.5f);
		// Anchored at the panel's centre: 219.09 to 339.09 and 286.96 to 406.96 give a 120 by 120
		// box centred at (279.09, 346.96). Against the panel's top-right corner, near (291.2,
		// 359.8), that places most of the box inside the panel.
		rectTransform15.offsetMax = new Vector2(339.09f, 406.96f);
		rectTransform15.offsetMin = new Vector2(219.09f, 286.96f);
		rectTransform15.sizeDelta = new Vector2(120f, 120f);
		rectTransform15.anchoredPosition = new Vector2(279.09f, 346.96f);
		rectTransform15.anchoredPosition3D = new Vector3(279.09f, 346.96f, 0f);
		rectTransform15.localScale = new Vector3(1f, 1f, 1f);
		
		
		
		canvasRenderer18.isMask = false;
		
		image15.sprite = GetSprite(MainGuiHdAtlas.ShopWindowBtnCloseHd);
		image15.type = Image.Type.Simple;
		image15.preserveAspect = false;
		image15.fillCenter = true;
		image15.fillMethod = Image.FillMethod.Radial360;
		image15.fillAmount = 1f;
		image15.fillClockwise = true;
		image15.fillOrigin = 0;
		image15.eventAlphaThreshold = 1f;
		image15.maskable = true;
		image15.useGUILayout = true;
		
		button1.transition = Selectable.Transition.ColorTint;
		// Same tint states as the Buy button, applied to the close sprite in image15.
		button1.colors = new ColorBlock() { disabledColor = new Color(0.2509804f, 0.2509804f, 0.2509804f, 0.5019608f), highlightedColor = new Color(0.5019608f, 0.5019608f, 0.5019608f, 0.6980392f), normalColor = new Color(0.5019608f, 0.5019608f, 0.5019608f, 0.5019608f), pressedColor = new Color(0.345098f, 0.345098f, 0.345098f, 0.6980392f), colorMultiplier = 2f };
		button1.interactable = true;
		button1.useGUILayout = true;
		
		rectTransform_gameObject17.pivot = new Vector2(0.5f, 0.5f);
		rectTransform_gameObject17.anchorMax = new Vector2(0.5f, 0.5f);
		rectTransform_gameObject17.anchorMin = new Vector2(0.5f, 0.5f);
		// A 100 by 100 box centred in the 120 by 120 CloseBorder leaves a 10-unit rim on each
		// side. The -0.00003 y offset moves it only negligibly.
		rectTransform_gameObject17.offsetMax = new Vector2(50f, 49.99997f);
		rectTransform_gameObject17.offsetMin = new Vector2(-50f, -50.00003f);
		rectTransform_gameObject17.sizeDelta = new Vector2(100f, 100f);
		rectTransform_gameObject17.anchoredPosition = new Vector2(0f, -3.051758e-05f);
		rectTransform_gameObject17.anchoredPosition3D = new Vector3(0f, -3.051758e-05f, 0f);
		rectTransform_gameObject17.localScale = new Vector3(1f, 1f, 1f);
		
		
		
		
	
		((ActorClothesDressListener)actorClothesDressListener).CallPostAwake();
		((ActorRenderer)actorRenderer).CallPostAwake();
		((IsometricActorLoader)isometricActorLoader).CallPostAwake();
		((IsometricActor)isometricActor).CallPostAwake();
		((ShopCloth2ExitDialog)shopcloth2exitdialog).CallPostAwake();
	
	
		
	}
}
}
