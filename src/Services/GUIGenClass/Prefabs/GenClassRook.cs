/*
 * Builds a popup window in code as a Unity UI hierarchy. It has a root object with a
 * RookViewModel, a content panel that starts hidden, and a nested bank item that carries its own
 * BankItemViewModel. BuildInitial must run before BuildHierarchy, because BuildHierarchy reads the
 * gameobject that BuildInitial creates and hangs every child beneath it. BuildHierarchy works in
 * three passes: it creates the children and their components, wires Buttons, Texts and Images into
 * the two view models, then sets sprites, fonts, texts, colours and RectTransform geometry. Only
 * after all of that does it call CallPostAwake, first on the bank item's view model and then on
 * the outer one.
 */
using TalriTec.Utils;
using Zallanex;
using Zallanex.Infrastructure;
using Zallanex.ViewModels;
using UnityEngine;
using UnityEngine.UI;
namespace Services.GUIGenClass.Prefabs
{
/// <summary>
/// Prefab builder whose two overrides split the work: BuildInitial only creates the root, and
/// BuildHierarchy fills it with every component, child and setting the window needs.
/// </summary>
public class GenClassRook : GenClassTextPrefab
{
    public GenClassRook()
    {
    }

    /// <summary>
    /// Creates the bare root and stores it in gameobject. No component is added here, so the root
    /// is an empty object until BuildHierarchy runs.
    /// </summary>
    public override void BuildInitial()
    {
        gameobject = new GameObject("rook");
    }

    /// <summary>
    /// Builds the whole window under the existing root. Each component is obtained through
    /// GetOrSet, held in a local variable, and configured further down, so creation order and
    /// configuration order are independent of each other.
    /// </summary>
    public override void BuildHierarchy()
    {
        // The root's view model and RectTransform are fetched first, because later passes assign
        // references into the view model and geometry into the root rect.
        RookViewModel viewModel = gameobject.GetOrSet<RookViewModel>();
        RectTransform transform = gameobject.GetOrSet<RectTransform>();
		
		//Child game objects
		GameObject GameObject_content = new GameObject("content");
		// Layer 5 is Unity's built-in UI layer. Content, background, frame, CloseBg, close and the
		// last icon use it, while the remaining children stay on layer 0, the Default layer.
		GameObject_content.layer = 5;
		// Children are parented in creation order, which fixes their sibling order. In Unity UI,
		// later siblings draw over earlier ones, so the frame covers the background and the last
		// icon draws above everything else in content.
		GameObject_content.transform.parent = gameobject.transform;
		RectTransform RectTransform_content = GameObject_content.GetOrSet<RectTransform>();
		
		// Full-panel backdrop under content. It is the first child, so every other element draws
		// on top of it.
		GameObject GameObject_background = new GameObject("background");
		GameObject_background.layer = 5;
		GameObject_background.transform.parent = GameObject_content.transform;
		CanvasRenderer CanvasRenderer_background = GameObject_background.GetOrSet<CanvasRenderer>();
		Image Image_background = GameObject_background.GetOrSet<Image>();
		RectTransform RectTransform_background = GameObject_background.GetOrSet<RectTransform>();
		
		GameObject GameObject_frame = new GameObject("frame");
		GameObject_frame.layer = 5;
		GameObject_frame.transform.parent = GameObject_content.transform;
		CanvasRenderer CanvasRenderer_frame = GameObject_frame.GetOrSet<CanvasRenderer>();
		Image Image_frame = GameObject_frame.GetOrSet<Image>();
		RectTransform RectTransform_frame = GameObject_frame.GetOrSet<RectTransform>();
		
		// Standalone green button directly under content. Its only child, priceText, supplies the
		// label.
		GameObject GameObject_bankButton = new GameObject("bankButton");
		GameObject_bankButton.layer = 0;
		GameObject_bankButton.transform.parent = GameObject_content.transform;
		CanvasRenderer CanvasRenderer_bankButton = GameObject_bankButton.GetOrSet<CanvasRenderer>();
		Image Image_bankButton = GameObject_bankButton.GetOrSet<Image>();
		Button Button_bankButton = GameObject_bankButton.GetOrSet<Button>();
		RectTransform RectTransform_bankButton = GameObject_bankButton.GetOrSet<RectTransform>();
		
		GameObject GameObject_priceText = new GameObject("priceText");
		GameObject_priceText.layer = 0;
		GameObject_priceText.transform.parent = GameObject_bankButton.transform;
		CanvasRenderer CanvasRenderer_priceText = GameObject_priceText.GetOrSet<CanvasRenderer>();
		Text Text_priceText = GameObject_priceText.GetOrSet<Text>();
		Outline Outline_priceText = GameObject_priceText.GetOrSet<Outline>();
		RectTransform RectTransform_priceText = GameObject_priceText.GetOrSet<RectTransform>();
		
		// Rim image that holds the close button as its child, so moving CloseBg moves the button
		// with it.
		GameObject GameObject_CloseBg = new GameObject("CloseBg");
		GameObject_CloseBg.layer = 5;
		GameObject_CloseBg.transform.parent = GameObject_content.transform;
		CanvasRenderer CanvasRenderer_CloseBg = GameObject_CloseBg.GetOrSet<CanvasRenderer>();
		Image Image_CloseBg = GameObject_CloseBg.GetOrSet<Image>();
		RectTransform RectTransform_CloseBg = GameObject_CloseBg.GetOrSet<RectTransform>();
		
		GameObject GameObject_close = new GameObject("close");
		GameObject_close.layer = 5;
		GameObject_close.transform.parent = GameObject_CloseBg.transform;
		CanvasRenderer CanvasRenderer_close = GameObject_close.GetOrSet<CanvasRenderer>();
		Image Image_close = GameObject_close.GetOrSet<Image>();
		Button Button_close = GameObject_close.GetOrSet<Button>();
		CanvasGroup CanvasGroup_close = GameObject_close.GetOrSet<CanvasGroup>();
		RectTransform RectTransform_close = GameObject_close.GetOrSet<RectTransform>();
		
		GameObject GameObject_text = new GameObject("text");
		GameObject_text.layer = 0;
		GameObject_text.transform.parent = GameObject_content.transform;
		CanvasRenderer CanvasRenderer_text = GameObject_text.GetOrSet<CanvasRenderer>();
		Text Text_text = GameObject_text.GetOrSet<Text>();
		RectTransform RectTransform_text = GameObject_text.GetOrSet<RectTransform>();
		
		// Nested sub-panel driven by its own BankItemViewModel. Its children reuse the names
		// background, icon and priceText that also occur elsewhere in the tree, so only their
		// parent path tells them apart.
		GameObject GameObject_bankItem = new GameObject("bankItem");
		GameObject_bankItem.layer = 0;
		GameObject_bankItem.transform.parent = GameObject_content.transform;
		CanvasRenderer CanvasRenderer_bankItem = GameObject_bankItem.GetOrSet<CanvasRenderer>();
		BankItemViewModel BankItemViewModel_bankItem = GameObject_bankItem.GetOrSet<BankItemViewModel>();
		RectTransform RectTransform_bankItem = GameObject_bankItem.GetOrSet<RectTransform>();
		
		GameObject GameObject_background1 = new GameObject("background");
		GameObject_background1.layer = 0;
		GameObject_background1.transform.parent = GameObject_bankItem.transform;
		CanvasRenderer CanvasRenderer_background1 = GameObject_background1.GetOrSet<CanvasRenderer>();
		Image Image_background1 = GameObject_background1.GetOrSet<Image>();
		RectTransform RectTransform_background1 = GameObject_background1.GetOrSet<RectTransform>();
		
		GameObject GameObject_icon = new GameObject("icon");
		GameObject_icon.layer = 0;
		GameObject_icon.transform.parent = GameObject_bankItem.transform;
		CanvasRenderer CanvasRenderer_icon = GameObject_icon.GetOrSet<CanvasRenderer>();
		Image Image_icon = GameObject_icon.GetOrSet<Image>();
		RectTransform RectTransform_icon = GameObject_icon.GetOrSet<RectTransform>();
		
		// Row container whose HorizontalLayoutGroup places the value text and the value icon side
		// by side.
		GameObject GameObject_layout = new GameObject("layout");
		GameObject_layout.layer = 0;
		GameObject_layout.transform.parent = GameObject_bankItem.transform;
		HorizontalLayoutGroup HorizontalLayoutGroup_layout = GameObject_layout.GetOrSet<HorizontalLayoutGroup>();
		ContentSizeFitter ContentSizeFitter_layout = GameObject_layout.GetOrSet<ContentSizeFitter>();
		RectTransform RectTransform_layout = GameObject_layout.GetOrSet<RectTransform>();
		
		GameObject GameObject_value = new GameObject("value");
		GameObject_value.layer = 0;
		GameObject_value.transform.parent = GameObject_layout.transform;
		CanvasRenderer CanvasRenderer_value = GameObject_value.GetOrSet<CanvasRenderer>();
		Text Text_value = GameObject_value.GetOrSet<Text>();
		RectTransform RectTransform_value = GameObject_value.GetOrSet<RectTransform>();
		
		GameObject GameObject_valueIcon = new GameObject("valueIcon");
		GameObject_valueIcon.layer = 0;
		GameObject_valueIcon.transform.parent = GameObject_layout.transform;
		CanvasRenderer CanvasRenderer_valueIcon = GameObject_valueIcon.GetOrSet<CanvasRenderer>();
		Image Image_valueIcon = GameObject_valueIcon.GetOrSet<Image>();
		RectTransform RectTransform_valueIcon = GameObject_valueIcon.GetOrSet<RectTransform>();
		
		GameObject GameObject_Button = new GameObject("Button");
		GameObject_Button.layer = 0;
		GameObject_Button.transform.parent = GameObject_bankItem.transform;
		CanvasRenderer CanvasRenderer_Button = GameObject_Button.GetOrSet<CanvasRenderer>();
		Image Image_Button = GameObject_Button.GetOrSet<Image>();
		Button Button_Button = GameObject_Button.GetOrSet<Button>();
		RectTransform RectTransform_Button = GameObject_Button.GetOrSet<RectTransform>();
		
		GameObject GameObject_priceText1 = new GameObject("priceText");
		GameObject_priceText1.layer = 0;
		GameObject_priceText1.transform.parent = GameObject_Button.transform;
		CanvasRenderer CanvasRenderer_priceText1 = GameObject_priceText1.GetOrSet<CanvasRenderer>();
		Text Text_priceText1 = GameObject_priceText1.GetOrSet<Text>();
		Outline Outline_priceText1 = GameObject_priceText1.GetOrSet<Outline>();
		RectTransform RectTransform_priceText1 = GameObject_priceText1.GetOrSet<RectTransform>();
		
		// Created last, so it is the final child of content and draws over all of its earlier
		// siblings.
		GameObject GameObject_icon1 = new GameObject("icon");
		GameObject_icon1.layer = 5;
		GameObject_icon1.transform.parent = GameObject_content.transform;
		CanvasRenderer CanvasRenderer_icon1 = GameObject_icon1.GetOrSet<CanvasRenderer>();
		Image Image_icon1 = GameObject_icon1.GetOrSet<Image>();
		RectTransform RectTransform_icon1 = GameObject_icon1.GetOrSet<RectTransform>();

		//Component initializations
        viewModel.closeButton = Button_close;
		// Hands the outer view model the controls it works with: the two buttons, the nested bank
		// item, the message text and the side icon.
		viewModel.bankButton = Button_bankButton;
		viewModel.bankitem = BankItemViewModel_bankItem;
		viewModel.text = Text_text;
		viewModel.icon = Image_icon1;
		// Button.image and targetGraphic both point at the button's own Image, so the colour-tint
		// transition tints the sprite that is visible.
		Button_bankButton.targetGraphic = Image_bankButton;
		Button_bankButton.image = Image_bankButton;
		Button_close.targetGraphic = Image_close;
		Button_close.image = Image_close;
		// Gives the bank item's view model its icon, its amount text and icon, its button, and the
		// button's label.
		BankItemViewModel_bankItem.icon = Image_icon;
		BankItemViewModel_bankItem.value = Text_value;
		BankItemViewModel_bankItem.valueIcon = Image_valueIcon;
		BankItemViewModel_bankItem.buttonLabel = Text_priceText1;
		BankItemViewModel_bankItem.button = Button_Button;
		Button_Button.targetGraphic = Image_Button;
		Button_Button.image = Image_Button;
		// The view model receives the content object itself, which is the node that starts
		// inactive further below.
		viewModel.content = GameObject_content;
		viewModel.isModal = false;
		viewModel.dontShowSmartphoneWhenClosed = true;

		//RectTransform initializations
		transform.pivot = new Vector2(0.5f, 0.5f);
		// The root stretches over its parent, so its offsets give its size. For example, sizeDelta
		// = offsetMax - offsetMin = (-730.31 - 591.63, -320.46 - 351.89) = (-1321.94, -672.35),
		// and with pivot 0.5, anchoredPosition is their midpoint (-69.34, 15.72). All these values
		// agree, so the later setters leave the same rect.
		transform.anchorMax = new Vector2(1f, 1f);
		transform.anchorMin = new Vector2(0f, 0f);
		transform.offsetMax = new Vector2(-730.3138f, -320.4558f);
		transform.offsetMin = new Vector2(591.6263f, 351.8938f);
		transform.sizeDelta = new Vector2(-1321.94f, -672.3496f);
		transform.anchoredPosition = new Vector2(-69.34375f, 15.71899f);
		transform.anchoredPosition3D = new Vector3(-69.34375f, 15.71899f, 0f);
		// The whole window is drawn at 1.5 times its authored size. Every child size below is
		// therefore multiplied by this factor on screen.
		transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
		
		// Content starts inactive, so nothing in the window renders until something reactivates
		// the content object the view model holds.
		GameObject_content.SetActive(false);
		RectTransform_content.pivot = new Vector2(0.5f, 0.5f);
		RectTransform_content.anchorMax = new Vector2(0.5f, 0.5f);
		RectTransform_content.anchorMin = new Vector2(0.5f, 0.5f);
		// Content is anchored at the parent's centre, and its offsets span ±391.25 by ±240. That
		// gives the 782.5 × 480 panel that every other child is laid out in.
		RectTransform_content.offsetMax = new Vector2(391.25f, 240f);
		RectTransform_content.offsetMin = new Vector2(-391.25f, -240f);
		RectTransform_content.sizeDelta = new Vector2(782.5f, 480f);
		RectTransform_content.anchoredPosition = new Vector2(0f, 0f);
		RectTransform_content.anchoredPosition3D = new Vector3(0f, 0f, 0f);
		RectTransform_content.localScale = new Vector3(1f, 1f, 1f);
		
		CanvasRenderer_background.isMask = false;
		// Sliced type stretches the nine-slice sprite using the sprite's borders, so the corners
		// keep their size while the panel grows.
		Image_background.sprite = GetSprite(MainGuiHdAtlas.ShopWindowBack9SliceHd);
		Image_background.type = UnityEngine.UI.Image.Type.Sliced;
		Image_background.preserveAspect = false;
		Image_background.fillCenter = true;
		// The fill fields only take effect for the Filled image type, so with Sliced or Simple
		// they leave the picture unchanged.
		Image_background.fillMethod = UnityEngine.UI.Image.FillMethod.Radial360;
		Image_background.fillAmount = 1f;
		Image_background.fillClockwise = true;
		Image_background.fillOrigin = 0;
		Image_background.eventAlphaThreshold = 1f;
		Image_background.maskable = true;
		Image_background.useGUILayout = true;
		RectTransform_background.pivot = new Vector2(0.5f, 0.5f);
		RectTransform_background.anchorMax = new Vector2(1f, 1f);
		RectTransform_background.anchorMin = new Vector2(0f, 0f);
		// Stretched to the content edges but inset about 21.55 on the left, 20.95 on the right and
		// 11.7 at the bottom. The background therefore sits slightly inside the frame, which fills
		// content exactly.
		RectTransform_background.offsetMax = new Vector2(-20.95001f, 0.0001068115f);
		RectTransform_background.offsetMin = new Vector2(21.54999f, 11.70009f);
		RectTransform_background.sizeDelta = new Vector2(-42.5f, -11.69998f);
		RectTransform_background.anchoredPosition = new Vector2(0.2999878f, 5.850098f);
		RectTransform_background.anchoredPosition3D = new Vector3(0.2999878f, 5.850098f, 0f);
		RectTransform_background.localScale = new Vector3(1f, 1f, 1f);
		
		CanvasRenderer_frame.isMask = false;
		Image_frame.sprite = GetSprite(MainGuiHdAtlas.ShopClothFrame9SliceHd);
		Image_frame.type = UnityEngine.UI.Image.Type.Sliced;
		Image_frame.preserveAspect = false;
		Image_frame.fillCenter = true;
		Image_frame.fillMethod = UnityEngine.UI.Image.FillMethod.Radial360;
		Image_frame.fillAmount = 1f;
		Image_frame.fillClockwise = true;
		Image_frame.fillOrigin = 0;
		Image_frame.eventAlphaThreshold = 1f;
		Image_frame.maskable = true;
		Image_frame.useGUILayout = true;
		RectTransform_frame.pivot = new Vector2(0.5f, 0.5f);
		RectTransform_frame.anchorMax = new Vector2(1f, 1f);
		RectTransform_frame.anchorMin = new Vector2(0f, 0f);
		// Zero offsets with full-stretch anchors make the frame match content's rect in every
		// direction.
		RectTransform_frame.offsetMax = new Vector2(0f, 0f);
		RectTransform_frame.offsetMin = new Vector2(0f, 0f);
		RectTransform_frame.sizeDelta = new Vector2(0f, 0f);
		RectTransform_frame.anchoredPosition = new Vector2(0f, 0f);
		RectTransform_frame.anchoredPosition3D = new Vector3(0f, 0f, 0f);
		RectTransform_frame.localScale = new Vector3(1f, 1f, 1f);
		
		CanvasRenderer_bankButton.isMask = false;
		Image_bankButton.sprite = GetSprite(MainGuiHdAtlas.ShopButtonGreen3SliceHd);
		Image_bankButton.type = UnityEngine.UI.Image.Type.Sliced;
		Image_bankButton.preserveAspect = false;
		Image_bankButton.fillCenter = true;
		Image_bankButton.fillMethod = UnityEngine.UI.Image.FillMethod.Radial360;
		Image_bankButton.fillAmount = 1f;
		Image_bankButton.fillClockwise = true;
		Image_bankButton.fillOrigin = 0;
		Image_bankButton.eventAlphaThreshold = 1f;
		Image_bankButton.maskable = true;
		Image_bankButton.useGUILayout = true;
		// Under ColorTint, each state colour is multiplied by colorMultiplier 2. Normal gives
		// about 0.502 × 2 ≈ 1.0 in every channel, which is the untinted sprite. Pressed gives
		// about 0.69, which darkens it, and disabled gives about 0.5 brightness.
		Button_bankButton.transition = UnityEngine.UI.Selectable.Transition.ColorTint;
		Button_bankButton.colors = new UnityEngine.UI.ColorBlock()
		{
			disabledColor = new Color(0.2509804f, 0.2509804f, 0.2509804f, 0.5019608f),
			highlightedColor = new Color(0.5019608f, 0.5019608f, 0.5019608f, 0.6980392f),
			normalColor = new Color(0.5019608f, 0.5019608f, 0.5019608f, 0.5019608f),
			pressedColor = new Color(0.345098f, 0.345098f, 0.345098f, 0.6980392f),
			colorMultiplier = 2f,
		};
		Button_bankButton.interactable = true;
		Button_bankButton.useGUILayout = true;
		RectTransform_bankButton.pivot = new Vector2(0.5f, 0.5f);
		RectTransform_bankButton.anchorMax = new Vector2(0.5f, 0.5f);
		RectTransform_bankButton.anchorMin = new Vector2(0.5f, 0.5f);
		// The rect is 446 × 88 and centred at (-169.65, -164) in content. At scale 0.646 around
		// its centre pivot, it shows as about 288 × 57 content units.
		RectTransform_bankButton.offsetMax = new Vector2(53.34998f, -120f);
		RectTransform_bankButton.offsetMin = new Vector2(-392.65f, -208f);
		RectTransform_bankButton.sizeDelta = new Vector2(446f, 88f);
		RectTransform_bankButton.anchoredPosition = new Vector2(-169.65f, -164f);
		RectTransform_bankButton.anchoredPosition3D = new Vector3(-169.65f, -164f, 0f);
		RectTransform_bankButton.localScale = new Vector3(0.6462148f, 0.6462148f, 0.6462148f);
		
		CanvasRenderer_priceText.isMask = false;
		// The font is loaded by path through LoadAsset, so the path must match an asset that the
		// loader can find.
		Text_priceText.font = LoadAsset<Font>("fonts/ttf/PTSansCations");
		Text_priceText.text = "В банк";
		Text_priceText.supportRichText = true;
		// With best fit off, fontSize 42 is used and the 10 to 40 resize bounds have no effect.
		Text_priceText.resizeTextForBestFit = false;
		Text_priceText.resizeTextMinSize = 10;
		Text_priceText.resizeTextMaxSize = 40;
		Text_priceText.alignment = UnityEngine.TextAnchor.MiddleCenter;
		Text_priceText.fontSize = 42;
		Text_priceText.horizontalOverflow = UnityEngine.HorizontalWrapMode.Wrap;
		// Long labels wrap onto new lines, and any lines that exceed the rect height are cut off
		// rather than spilling outside.
		Text_priceText.verticalOverflow = UnityEngine.VerticalWrapMode.Truncate;
		Text_priceText.lineSpacing = 1f;
		Text_priceText.fontStyle = UnityEngine.FontStyle.Bold;
		Text_priceText.maskable = true;
		Text_priceText.useGUILayout = true;
		// A solid black outline offset by 2 units right and 2 down, scaled by the text's own alpha
		// when it fades.
		Outline_priceText.effectColor = new Color(0f, 0f, 0f, 1f);
		Outline_priceText.effectDistance = new Vector2(2f, -2f);
		Outline_priceText.useGraphicAlpha = true;
		Outline_priceText.useGUILayout = true;
		RectTransform_priceText.pivot = new Vector2(0.5f, 0.5f);
		RectTransform_priceText.anchorMax = new Vector2(1f, 1f);
		RectTransform_priceText.anchorMin = new Vector2(0f, 0f);
		RectTransform_priceText.offsetMax = new Vector2(0f, 0f);
		RectTransform_priceText.offsetMin = new Vector2(0f, 0f);
		RectTransform_priceText.sizeDelta = new Vector2(0f, 0f);
		RectTransform_priceText.anchoredPosition = new Vector2(0f, 0f);
		RectTransform_priceText.anchoredPosition3D = new Vector3(0f, 0f, 0f);
		RectTransform_priceText.localScale = new Vector3(1f, 1f, 1f);
		
		CanvasRenderer_CloseBg.isMask = false;
		Image_CloseBg.sprite = GetSprite(MainGuiHdAtlas.ShopWindowBtnRimHd);
		// Simple type draws the whole sprite stretched to the rect, without nine-slice borders.
		Image_CloseBg.type = UnityEngine.UI.Image.Type.Simple;
		Image_CloseBg.preserveAspect = false;
		Image_CloseBg.fillCenter = true;
		Image_CloseBg.fillMethod = UnityEngine.UI.Image.FillMethod.Radial360;
		Image_CloseBg.fillAmount = 1f;
		Image_CloseBg.fillClockwise = true;
		Image_CloseBg.fillOrigin = 0;
		Image_CloseBg.eventAlphaThreshold = 1f;
		Image_CloseBg.maskable = true;
		Image_CloseBg.useGUILayout = true;
		RectTransform_CloseBg.pivot = new Vector2(0.5f, 0.5f);
		RectTransform_CloseBg.anchorMax = new Vector2(0.5f, 0.5f);
		RectTransform_CloseBg.anchorMin = new Vector2(0.5f, 0.5f);
		// The 80 × 80 rim is centred at (350.53, 225.67). Its top edge reaches y 265.67, which is
		// 25.67 above content's top edge at 240, so it overhangs the panel's upper right corner.
		RectTransform_CloseBg.offsetMax = new Vector2(390.53f, 265.67f);
		RectTransform_CloseBg.offsetMin = new Vector2(310.53f, 185.67f);
		RectTransform_CloseBg.sizeDelta = new Vector2(80f, 80f);
		RectTransform_CloseBg.anchoredPosition = new Vector2(350.53f, 225.67f);
		RectTransform_CloseBg.anchoredPosition3D = new Vector3(350.53f, 225.67f, 0f);
		RectTransform_CloseBg.localScale = new Vector3(1f, 1f, 1f);
		
		CanvasRenderer_close.isMask = false;
		// A tag must be defined in the project's tag list, or Unity raises an error when it is
		// assigned.
		GameObject_close.tag = "UnblockableUi";
		Image_close.sprite = GetSprite(MainGuiHdAtlas.ShopWindowBtnCloseHd);
		Image_close.type = UnityEngine.UI.Image.Type.Simple;
		Image_close.preserveAspect = false;
		Image_close.fillCenter = true;
		Image_close.fillMethod = UnityEngine.UI.Image.FillMethod.Radial360;
		Image_close.fillAmount = 1f;
		Image_close.fillClockwise = true;
		Image_close.fillOrigin = 0;
		Image_close.eventAlphaThreshold = 1f;
		Image_close.maskable = true;
		Image_close.useGUILayout = true;
		GameObject_close.tag = "UnblockableUi";
		Button_close.transition = UnityEngine.UI.Selectable.Transition.ColorTint;
		Button_close.colors = new UnityEngine.UI.ColorBlock()
		{
			disabledColor = new Color(0.2509804f, 0.2509804f, 0.2509804f, 0.5019608f),
			highlightedColor = new Color(0.5019608f, 0.5019608f, 0.5019608f, 0.6980392f),
			normalColor = new Color(0.5019608f, 0.5019608f, 0.5019608f, 0.5019608f),
			pressedColor = new Color(0.345098f, 0.345098f, 0.345098f, 0.6980392f),
			colorMultiplier = 2f,
		};
		Button_close.interactable = true;
		Button_close.useGUILayout = true;
		GameObject_close.tag = "UnblockableUi";
		// A fully opaque group that is interactable and blocks raycasts. Because
		// ignoreParentGroups is false, any CanvasGroup above it still combines with these
		// settings.
		CanvasGroup_close.alpha = 1f;
		CanvasGroup_close.interactable = true;
		CanvasGroup_close.blocksRaycasts = true;
		CanvasGroup_close.ignoreParentGroups = false;
		GameObject_close.tag = "UnblockableUi";
		RectTransform_close.pivot = new Vector2(0.5f, 0.5f);
		RectTransform_close.anchorMax = new Vector2(0.5f, 0.5f);
		RectTransform_close.anchorMin = new Vector2(0.5f, 0.5f);
		// The 70 × 70 close button sits centred inside the 80 × 80 rim, leaving a 5 unit border of
		// rim on every side.
		RectTransform_close.offsetMax = new Vector2(35f, 35f);
		RectTransform_close.offsetMin = new Vector2(-35f, -35f);
		RectTransform_close.sizeDelta = new Vector2(70f, 70f);
		RectTransform_close.anchoredPosition = new Vector2(0f, 0f);
		RectTransform_close.anchoredPosition3D = new Vector3(0f, 0f, 0f);
		RectTransform_close.localScale = new Vector3(1f, 1f, 1f);
		
		CanvasRenderer_text.isMask = false;
		// A different font from the button labels, loaded by path in the same way.
		Text_text.font = LoadAsset<Font>("fonts/ttf/officinasanswincttbold");
		Text_text.text = "Вам не хватает 42 помидора ";
		Text_text.supportRichText = true;
		Text_text.resizeTextForBestFit = false;
		Text_text.resizeTextMinSize = 10;
		Text_text.resizeTextMaxSize = 40;
		Text_text.alignment = UnityEngine.TextAnchor.UpperCenter;
		Text_text.fontSize = 48;
		Text_text.horizontalOverflow = UnityEngine.HorizontalWrapMode.Wrap;
		Text_text.verticalOverflow = UnityEngine.VerticalWrapMode.Truncate;
		Text_text.lineSpacing = 1f;
		Text_text.fontStyle = UnityEngine.FontStyle.Normal;
		Text_text.maskable = true;
		Text_text.useGUILayout = true;
		RectTransform_text.pivot = new Vector2(0.5f, 0.5f);
		RectTransform_text.anchorMax = new Vector2(0f, 1f);
		RectTransform_text.anchorMin = new Vector2(0f, 1f);
		// Anchored to content's top left corner. The text box spans x 47.9 to 395.3 and 120 to 360
		// below the top, which fills the left part of the panel.
		RectTransform_text.offsetMax = new Vector2(395.3f, -120f);
		RectTransform_text.offsetMin = new Vector2(47.90001f, -360f);
		RectTransform_text.sizeDelta = new Vector2(347.4f, 240f);
		RectTransform_text.anchoredPosition = new Vector2(221.6f, -240f);
		RectTransform_text.anchoredPosition3D = new Vector3(221.6f, -240f, 0f);
		RectTransform_text.localScale = new Vector3(1f, 1f, 1f);
		
		CanvasRenderer_bankItem.isMask = false;
		// Pivot and anchors sit at content's bottom left, so anchoredPosition (420, 44) is the
		// item's lower left corner. At scale 0.65, the 440 × 474 rect covers about 286 × 308
		// units, reaching x 706 of content's 782.5 width.
		RectTransform_bankItem.pivot = new Vector2(0f, 0f);
		RectTransform_bankItem.anchorMax = new Vector2(0f, 0f);
		RectTransform_bankItem.anchorMin = new Vector2(0f, 0f);
		RectTransform_bankItem.offsetMax = new Vector2(860f, 518f);
		RectTransform_bankItem.offsetMin = new Vector2(420f, 44f);
		RectTransform_bankItem.sizeDelta = new Vector2(440f, 474f);
		RectTransform_bankItem.anchoredPosition = new Vector2(420f, 44f);
		RectTransform_bankItem.anchoredPosition3D = new Vector3(420f, 44f, 0f);
		RectTransform_bankItem.localScale = new Vector3(0.65f, 0.65f, 1f);
		
		CanvasRenderer_background1.isMask = false;
		Image_background1.sprite = GetSprite(MainGuiHdAtlas.BankItemPlaqueShortHd);
		Image_background1.type = UnityEngine.UI.Image.Type.Simple;
		Image_background1.preserveAspect = false;
		Image_background1.fillCenter = true;
		Image_background1.fillMethod = UnityEngine.UI.Image.FillMethod.Radial360;
		Image_background1.fillAmount = 1f;
		Image_background1.fillClockwise = true;
		Image_background1.fillOrigin = 0;
		Image_background1.eventAlphaThreshold = 1f;
		Image_background1.maskable = true;
		Image_background1.useGUILayout = true;
		RectTransform_background1.pivot = new Vector2(0.5f, 0.5f);
		RectTransform_background1.anchorMax = new Vector2(1f, 1f);
		RectTransform_background1.anchorMin = new Vector2(0f, 0f);
		// The vertical offset of -6.1e-05 is effectively zero, so this plaque fills the bank item.
		RectTransform_background1.offsetMax = new Vector2(0f, -6.103516E-05f);
		RectTransform_background1.offsetMin = new Vector2(0f, -6.103516E-05f);
		RectTransform_background1.sizeDelta = new Vector2(0f, 0f);
		RectTransform_background1.anchoredPosition = new Vector2(0f, -6.103516E-05f);
		RectTransform_background1.anchoredPosition3D = new Vector3(0f, -6.103516E-05f, 0f);
		RectTransform_background1.localScale = new Vector3(1f, 1f, 1f);
		
		CanvasRenderer_icon.isMask = false;
		// No sprite is assigned to this Image here. It is passed to the bank item's view model
		// instead.
		Image_icon.type = UnityEngine.UI.Image.Type.Simple;
		Image_icon.preserveAspect = false;
		Image_icon.fillCenter = true;
		Image_icon.fillMethod = UnityEngine.UI.Image.FillMethod.Radial360;
		Image_icon.fillAmount = 1f;
		Image_icon.fillClockwise = true;
		Image_icon.fillOrigin = 0;
		Image_icon.eventAlphaThreshold = 1f;
		Image_icon.maskable = true;
		Image_icon.useGUILayout = true;
		RectTransform_icon.pivot = new Vector2(0.5f, 0.5f);
		RectTransform_icon.anchorMax = new Vector2(0.5f, 0.5f);
		RectTransform_icon.anchorMin = new Vector2(0.5f, 0.5f);
		RectTransform_icon.offsetMax = new Vector2(62f, 155.64f);
		RectTransform_icon.offsetMin = new Vector2(-62f, 47.64f);
		RectTransform_icon.sizeDelta = new Vector2(124f, 108f);
		RectTransform_icon.anchoredPosition = new Vector2(0f, 101.64f);
		RectTransform_icon.anchoredPosition3D = new Vector3(0f, 101.64f, 0f);
		RectTransform_icon.localScale = new Vector3(1f, 1f, 1f);
		
		// Children are laid out in a row with 20 units between them and no padding, and they are
		// expanded to fill the row. The layout group drives the children's rects, so the values
		// written on value and valueIcon are recalculated when layout runs.
		HorizontalLayoutGroup_layout.spacing = 20f;
		HorizontalLayoutGroup_layout.childForceExpandWidth = true;
		HorizontalLayoutGroup_layout.childForceExpandHeight = true;
		HorizontalLayoutGroup_layout.padding = new RectOffset(0, 0, 0, 0);
		HorizontalLayoutGroup_layout.childAlignment = UnityEngine.TextAnchor.UpperLeft;
		HorizontalLayoutGroup_layout.useGUILayout = true;
		// Width follows the children's preferred widths, while height stays at whatever the rect
		// sets.
		ContentSizeFitter_layout.horizontalFit = UnityEngine.UI.ContentSizeFitter.FitMode.PreferredSize;
		ContentSizeFitter_layout.verticalFit = UnityEngine.UI.ContentSizeFitter.FitMode.Unconstrained;
		ContentSizeFitter_layout.useGUILayout = true;
		RectTransform_layout.pivot = new Vector2(0.5f, 0.5f);
		RectTransform_layout.anchorMax = new Vector2(0f, 0.5f);
		RectTransform_layout.anchorMin = new Vector2(0.5f, 0.5f);
		RectTransform_layout.offsetMax = new Vector2(220f, -45f);
		RectTransform_layout.offsetMin = new Vector2(0f, -145f);
		RectTransform_layout.sizeDelta = new Vector2(220f, 100f);
		RectTransform_layout.anchoredPosition = new Vector2(110f, -95f);
		RectTransform_layout.anchoredPosition3D = new Vector3(110f, -95f, 0f);
		RectTransform_layout.localScale = new Vector3(1f, 1f, 1f);
		
		CanvasRenderer_value.isMask = false;
		Text_value.font = LoadAsset<Font>("fonts/ttf/officinasanswincttbold");
		Text_value.text = "300\n";
		Text_value.supportRichText = true;
		Text_value.resizeTextForBestFit = false;
		Text_value.resizeTextMinSize = 10;
		Text_value.resizeTextMaxSize = 40;
		Text_value.alignment = UnityEngine.TextAnchor.MiddleCenter;
		Text_value.fontSize = 50;
		Text_value.horizontalOverflow = UnityEngine.HorizontalWrapMode.Wrap;
		Text_value.verticalOverflow = UnityEngine.VerticalWrapMode.Truncate;
		Text_value.lineSpacing = 1f;
		Text_value.fontStyle = UnityEngine.FontStyle.Normal;
		Text_value.maskable = true;
		Text_value.useGUILayout = true;
		RectTransform_value.pivot = new Vector2(0.5f, 0.5f);
		RectTransform_value.anchorMax = new Vector2(0f, 1f);
		RectTransform_value.anchorMin = new Vector2(0f, 1f);
		// The authored positions match the row spacing: value spans x 0 to 84, and valueIcon
		// starts at 84 + 20 = 104.
		RectTransform_value.offsetMax = new Vector2(84f, 0f);
		RectTransform_value.offsetMin = new Vector2(0f, -100f);
		RectTransform_value.sizeDelta = new Vector2(84f, 100f);
		RectTransform_value.anchoredPosition = new Vector2(42f, -50f);
		RectTransform_value.anchoredPosition3D = new Vector3(42f, -50f, 0f);
		RectTransform_value.localScale = new Vector3(1f, 1f, 1f);
		
		CanvasRenderer_valueIcon.isMask = false;
		Image_valueIcon.type = UnityEngine.UI.Image.Type.Simple;
		Image_valueIcon.preserveAspect = false;
		Image_valueIcon.fillCenter = true;
		Image_valueIcon.fillMethod = UnityEngine.UI.Image.FillMethod.Radial360;
		Image_valueIcon.fillAmount = 1f;
		Image_valueIcon.fillClockwise = true;
		Image_valueIcon.fillOrigin = 0;
		Image_valueIcon.eventAlphaThreshold = 1f;
		Image_valueIcon.maskable = true;
		Image_valueIcon.useGUILayout = true;
		RectTransform_valueIcon.pivot = new Vector2(0.5f, 0.5f);
		RectTransform_valueIcon.anchorMax = new Vector2(0f, 1f);
		RectTransform_valueIcon.anchorMin = new Vector2(0f, 1f);
		RectTransform_valueIcon.offsetMax = new Vector2(228f, 0f);
		RectTransform_valueIcon.offsetMin = new Vector2(104f, -100f);
		RectTransform_valueIcon.sizeDelta = new Vector2(124f, 100f);
		RectTransform_valueIcon.anchoredPosition = new Vector2(166f, -50f);
		RectTransform_valueIcon.anchoredPosition3D = new Vector3(166f, -50f, 0f);
		RectTransform_valueIcon.localScale = new Vector3(1f, 1f, 1f);
		
		CanvasRenderer_Button.isMask = false;
		Image_Button.sprite = GetSprite(MainGuiHdAtlas.ShopButtonGreen3SliceHd);
		Image_Button.type = UnityEngine.UI.Image.Type.Sliced;
		Image_Button.preserveAspect = false;
		Image_Button.fillCenter = true;
		Image_Button.fillMethod = UnityEngine.UI.Image.FillMethod.Radial360;
		Image_Button.fillAmount = 1f;
		Image_Button.fillClockwise = true;
		Image_Button.fillOrigin = 0;
		Image_Button.eventAlphaThreshold = 1f;
		Image_Button.maskable = true;
		Image_Button.useGUILayout = true;
		Button_Button.transition = UnityEngine.UI.Selectable.Transition.ColorTint;
		Button_Button.colors = new UnityEngine.UI.ColorBlock()
		{
			disabledColor = new Color(0.2509804f, 0.2509804f, 0.2509804f, 0.5019608f),
			highlightedColor = new Color(0.5019608f, 0.5019608f, 0.5019608f, 0.6980392f),
			normalColor = new Color(0.5019608f, 0.5019608f, 0.5019608f, 0.5019608f),
			pressedColor = new Color(0.345098f, 0.345098f, 0.345098f, 0.6980392f),
			colorMultiplier = 2f,
		};
		Button_Button.interactable = true;
		Button_Button.useGUILayout = true;
		// Pivot and anchors sit at the bottom centre, so the 420 × 88 button rests 4 units above
		// the plaque's lower edge.
		RectTransform_Button.pivot = new Vector2(0.5f, 0f);
		RectTransform_Button.anchorMax = new Vector2(0.5f, 0f);
		RectTransform_Button.anchorMin = new Vector2(0.5f, 0f);
		RectTransform_Button.offsetMax = new Vector2(210f, 92f);
		RectTransform_Button.offsetMin = new Vector2(-210f, 4f);
		RectTransform_Button.sizeDelta = new Vector2(420f, 88f);
		RectTransform_Button.anchoredPosition = new Vector2(0f, 4f);
		RectTransform_Button.anchoredPosition3D = new Vector3(0f, 4f, 0f);
		RectTransform_Button.localScale = new Vector3(1f, 1f, 1f);
		
		CanvasRenderer_priceText1.isMask = false;
		Text_priceText1.font = LoadAsset<Font>("fonts/ttf/PTSansCations");
		Text_priceText1.text = "Купить за 5490.32 ₽";
		Text_priceText1.supportRichText = true;
		// With best fit on, Unity picks the largest size from 30 to 42 that fits the button.
		// Longer price strings shrink toward 30 before wrapping and truncation apply.
		Text_priceText1.resizeTextForBestFit = true;
		Text_priceText1.resizeTextMinSize = 30;
		Text_priceText1.resizeTextMaxSize = 42;
		Text_priceText1.alignment = UnityEngine.TextAnchor.MiddleCenter;
		Text_priceText1.fontSize = 42;
		Text_priceText1.horizontalOverflow = UnityEngine.HorizontalWrapMode.Wrap;
		Text_priceText1.verticalOverflow = UnityEngine.VerticalWrapMode.Truncate;
		Text_priceText1.lineSpacing = 1f;
		Text_priceText1.fontStyle = UnityEngine.FontStyle.Bold;
		Text_priceText1.maskable = true;
		Text_priceText1.useGUILayout = true;
		Outline_priceText1.effectColor = new Color(0f, 0f, 0f, 1f);
		Outline_priceText1.effectDistance = new Vector2(2f, -2f);
		Outline_priceText1.useGraphicAlpha = true;
		Outline_priceText1.useGUILayout = true;
		RectTransform_priceText1.pivot = new Vector2(0.5f, 0.5f);
		RectTransform_priceText1.anchorMax = new Vector2(1f, 1f);
		RectTransform_priceText1.anchorMin = new Vector2(0f, 0f);
		RectTransform_priceText1.offsetMax = new Vector2(0f, 0f);
		RectTransform_priceText1.offsetMin = new Vector2(0f, 0f);
		RectTransform_priceText1.sizeDelta = new Vector2(0f, 0f);
		RectTransform_priceText1.anchoredPosition = new Vector2(0f, 0f);
		RectTransform_priceText1.anchoredPosition3D = new Vector3(0f, 0f, 0f);
		RectTransform_priceText1.localScale = new Vector3(1f, 1f, 1f);
		
		// The side icon receives no sprite here either. The outer view model gets it through its
		// icon field.
		CanvasRenderer_icon1.isMask = false;
		Image_icon1.type = UnityEngine.UI.Image.Type.Simple;
		Image_icon1.preserveAspect = false;
		Image_icon1.fillCenter = true;
		Image_icon1.fillMethod = UnityEngine.UI.Image.FillMethod.Radial360;
		Image_icon1.fillAmount = 1f;
		Image_icon1.fillClockwise = true;
		Image_icon1.fillOrigin = 0;
		Image_icon1.eventAlphaThreshold = 1f;
		Image_icon1.maskable = true;
		Image_icon1.useGUILayout = true;
		RectTransform_icon1.pivot = new Vector2(0.5f, 0.5f);
		RectTransform_icon1.anchorMax = new Vector2(0.5f, 0.5f);
		RectTransform_icon1.anchorMin = new Vector2(0.5f, 0.5f);
		RectTransform_icon1.offsetMax = new Vector2(-119.6501f, 0f);
		RectTransform_icon1.offsetMin = new Vector2(-219.6501f, -100f);
		RectTransform_icon1.sizeDelta = new Vector2(100f, 100f);
		RectTransform_icon1.anchoredPosition = new Vector2(-169.6501f, -50f);
		RectTransform_icon1.anchoredPosition3D = new Vector3(-169.6501f, -50f, 0f);
		RectTransform_icon1.localScale = new Vector3(1f, 1f, 1f);
		
		// Called only once every reference and layout value is in place. The nested view model is
		// finished before the outer one, which holds it in bankitem.
		BankItemViewModel_bankItem.CallPostAwake();
		
		// The outer view model runs its post-awake step last, after the whole hierarchy, including
		// the bank item, is complete.
		viewModel.CallPostAwake();
    }
}
}
