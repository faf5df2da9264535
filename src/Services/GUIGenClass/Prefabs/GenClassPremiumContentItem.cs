/*
 * Builds in code a Unity UI card for one premium item, 890 by 480 units. The left side is a
 * clickable square preview with a centred icon and a frame. The right side is a column with a
 * title, two separators, two text blocks, a flexible spacer and a buy button that holds a label
 * and a coin icon. BuildInitial must run before BuildHierarchy, because BuildHierarchy reads the
 * inherited gameobject field that BuildInitial assigns and parents every new object under it.
 * BuildHierarchy first creates all objects and components, then gives the key images, texts and
 * button to the PremiumItemViewModel on the root, then sets every style and RectTransform value,
 * and calls CallPostAwake last.
 */
using UnityEngine;
using UnityEngine.UI;
using TalriTec.Utils;
using Zallanex.Infrastructure;


namespace Services.GUIGenClass.Prefabs
{
	/// <summary>
	/// A prefab builder split into two steps. BuildInitial creates the empty root object, and
	/// BuildHierarchy fills it with children, components and values. Every size and position
	/// written below is in canvas units. The rect values of objects under layout groups agree with
	/// what those groups compute from the padding, spacing and size settings set here, so a change
	/// to one number usually needs matching changes to its neighbours.
	/// </summary>
	public class GenClassPremiumContentItem : GenClassTextPrefab
	{
		#region Constructor
		/// <summary>
		/// Adds nothing to the base construction. No GameObject exists until BuildInitial runs, so
		/// the instance cannot be used to build anything before that call.
		/// </summary>
		public GenClassPremiumContentItem() : base()
		{
		}

		#endregion

		#region Methods
		/// <summary>
		/// Creates the root object named premiumContentItem and stores it in the inherited
		/// gameobject field. This is the only place in this class that assigns the field.
		/// BuildHierarchy depends on it, and would fail at the first transform access if the field
		/// were still null.
		/// </summary>
		public override void BuildInitial()
		{
			// The root gets no layer assignment here. Only the children created in BuildHierarchy
			// are moved to layer 5 explicitly.
			gameobject = new GameObject( "premiumContentItem" );
		}

		/// <summary>
		/// Runs in three phases, and the order matters. First every child object is created and
		/// parented, and its components are fetched. Then the view model fields and button graphics
		/// are wired up. Then all visual and rect properties are set, and the view model's
		/// CallPostAwake is invoked at the very end, so that call sees a finished, fully configured
		/// hierarchy.
		/// </summary>
		public override void BuildHierarchy()
		{
			// The root carries the background image, the horizontal layout that places the preview
			// and the info panel side by side, and the view model. The view model receives
			// references to widgets deeper in the tree further down.
			CanvasRenderer objPremiumContentItemCanvasRenderer = GameObjectUtils.GetOrSet<CanvasRenderer> ( gameobject );
			Image objPremiumContentItemImage = GameObjectUtils.GetOrSet<Image> ( gameobject );
			HorizontalLayoutGroup objPremiumContentItemHorizontalLayoutGroup = GameObjectUtils.GetOrSet<HorizontalLayoutGroup> ( gameobject );
			PremiumItemViewModel objPremiumContentItemPremiumItemViewModel = GameObjectUtils.GetOrSet<PremiumItemViewModel> ( gameobject );
			RectTransform objPremiumContentItemRectTransform = GameObjectUtils.GetOrSet<RectTransform> ( gameobject );
			
			// The preview square. It is a direct child of the root, so the root's horizontal
			// layout places it first, on the left. It has a Button, so the whole preview can be
			// clicked.
			GameObject previewImage = new GameObject( "previewImage");
			// Layer 5 is Unity's built-in UI layer. A GameObject created with new starts on the
			// Default layer, so each child is moved explicitly, and the same line repeats for
			// every child below.
			previewImage.layer = 5;
			// Setting transform.parent keeps the world position at the time of parenting. The
			// local rect values that matter are written later in this method and override whatever
			// results from this step.
			previewImage.transform.parent = gameobject.transform;
			CanvasRenderer objPremiumContentItemPreviewImageCanvasRenderer = GameObjectUtils.GetOrSet<CanvasRenderer> ( previewImage );
			Image objPremiumContentItemPreviewImageImage = GameObjectUtils.GetOrSet<Image> ( previewImage );
			LayoutElement objPremiumContentItemPreviewImageLayoutElement = GameObjectUtils.GetOrSet<LayoutElement> ( previewImage );
			Button objPremiumContentItemPreviewImageButton = GameObjectUtils.GetOrSet<Button> ( previewImage );
			RectTransform objPremiumContentItemPreviewImageRectTransform = GameObjectUtils.GetOrSet<RectTransform> ( previewImage );
			
			// The icon is a child of the preview, so it is centred inside the 300 by 300 square
			// instead of taking part in the root's layout.
			GameObject previewIcon = new GameObject( "previewIcon");
			previewIcon.layer = 5;
			previewIcon.transform.parent = previewImage.transform;
			CanvasRenderer objPremiumContentItemPreviewImagePreviewIconCanvasRenderer = GameObjectUtils.GetOrSet<CanvasRenderer> ( previewIcon );
			Image objPremiumContentItemPreviewImagePreviewIconImage = GameObjectUtils.GetOrSet<Image> ( previewIcon );
			RectTransform objPremiumContentItemPreviewImagePreviewIconRectTransform = GameObjectUtils.GetOrSet<RectTransform> ( previewIcon );
			
			// Created after previewIcon under the same parent. Unity UI draws later siblings on
			// top, so the frame is drawn over the icon and over the preview image. Reordering
			// these two blocks changes what is visible.
			GameObject imageFrame = new GameObject( "imageFrame");
			imageFrame.layer = 5;
			imageFrame.transform.parent = previewImage.transform;
			CanvasRenderer objPremiumContentItemPreviewImageImageFrameCanvasRenderer = GameObjectUtils.GetOrSet<CanvasRenderer> ( imageFrame );
			Image objPremiumContentItemPreviewImageImageFrameImage = GameObjectUtils.GetOrSet<Image> ( imageFrame );
			RectTransform objPremiumContentItemPreviewImageImageFrameRectTransform = GameObjectUtils.GetOrSet<RectTransform> ( imageFrame );
			
			// The second child of the root, placed to the right of the preview by the horizontal
			// layout. Its own vertical layout stacks the text block, the spacer and the control
			// block from top to bottom.
			GameObject previewInfoPanel = new GameObject( "previewInfoPanel");
			previewInfoPanel.layer = 5;
			previewInfoPanel.transform.parent = gameobject.transform;
			CanvasRenderer objPremiumContentItemPreviewInfoPanelCanvasRenderer = GameObjectUtils.GetOrSet<CanvasRenderer> ( previewInfoPanel );
			VerticalLayoutGroup objPremiumContentItemPreviewInfoPanelVerticalLayoutGroup = GameObjectUtils.GetOrSet<VerticalLayoutGroup> ( previewInfoPanel );
			RectTransform objPremiumContentItemPreviewInfoPanelRectTransform = GameObjectUtils.GetOrSet<RectTransform> ( previewInfoPanel );
			
			// Groups the title, the two separators and the two text fields under their own
			// vertical layout, with tighter spacing than the info panel uses.
			GameObject contentTextBlock = new GameObject( "contentTextBlock");
			contentTextBlock.layer = 5;
			contentTextBlock.transform.parent = previewInfoPanel.transform;
			CanvasRenderer objPremiumContentItemPreviewInfoPanelContentTextBlockCanvasRenderer = GameObjectUtils.GetOrSet<CanvasRenderer> ( contentTextBlock );
			VerticalLayoutGroup objPremiumContentItemPreviewInfoPanelContentTextBlockVerticalLayoutGroup = GameObjectUtils.GetOrSet<VerticalLayoutGroup> ( contentTextBlock );
			RectTransform objPremiumContentItemPreviewInfoPanelContentTextBlockRectTransform = GameObjectUtils.GetOrSet<RectTransform> ( contentTextBlock );
			
			// Child order under contentTextBlock sets the vertical stacking order: title,
			// separator1, description, text, separator2.
			GameObject contentTitle = new GameObject( "contentTitle");
			contentTitle.layer = 5;
			contentTitle.transform.parent = contentTextBlock.transform;
			CanvasRenderer objPremiumContentItemPreviewInfoPanelContentTextBlockContentTitleCanvasRenderer = GameObjectUtils.GetOrSet<CanvasRenderer> ( contentTitle );
			Text objPremiumContentItemPreviewInfoPanelContentTextBlockContentTitleText = GameObjectUtils.GetOrSet<Text> ( contentTitle );
			Shadow objPremiumContentItemPreviewInfoPanelContentTextBlockContentTitleShadow = GameObjectUtils.GetOrSet<Shadow> ( contentTitle );
			RectTransform objPremiumContentItemPreviewInfoPanelContentTextBlockContentTitleRectTransform = GameObjectUtils.GetOrSet<RectTransform> ( contentTitle );
			
			// The separators have LayoutElements so that they can claim a fixed height in the
			// vertical layout even though they carry no text.
			GameObject separator1 = new GameObject( "separator1");
			separator1.layer = 5;
			separator1.transform.parent = contentTextBlock.transform;
			CanvasRenderer objPremiumContentItemPreviewInfoPanelContentTextBlockSeparator1CanvasRenderer = GameObjectUtils.GetOrSet<CanvasRenderer> ( separator1 );
			Image objPremiumContentItemPreviewInfoPanelContentTextBlockSeparator1Image = GameObjectUtils.GetOrSet<Image> ( separator1 );
			LayoutElement objPremiumContentItemPreviewInfoPanelContentTextBlockSeparator1LayoutElement = GameObjectUtils.GetOrSet<LayoutElement> ( separator1 );
			RectTransform objPremiumContentItemPreviewInfoPanelContentTextBlockSeparator1RectTransform = GameObjectUtils.GetOrSet<RectTransform> ( separator1 );
			
			// The description and the text below it share the same font, size and line spacing.
			// They differ only in content and colour.
			GameObject contentDescription = new GameObject( "contentDescription");
			contentDescription.layer = 5;
			contentDescription.transform.parent = contentTextBlock.transform;
			CanvasRenderer objPremiumContentItemPreviewInfoPanelContentTextBlockContentDescriptionCanvasRenderer = GameObjectUtils.GetOrSet<CanvasRenderer> ( contentDescription );
			Text objPremiumContentItemPreviewInfoPanelContentTextBlockContentDescriptionText = GameObjectUtils.GetOrSet<Text> ( contentDescription );
			RectTransform objPremiumContentItemPreviewInfoPanelContentTextBlockContentDescriptionRectTransform = GameObjectUtils.GetOrSet<RectTransform> ( contentDescription );
			
			// This Text is later given to the view model as m_text, and its colour is set to
			// yellow further down.
			GameObject contentText = new GameObject( "contentText");
			contentText.layer = 5;
			contentText.transform.parent = contentTextBlock.transform;
			CanvasRenderer objPremiumContentItemPreviewInfoPanelContentTextBlockContentTextCanvasRenderer = GameObjectUtils.GetOrSet<CanvasRenderer> ( contentText );
			Text objPremiumContentItemPreviewInfoPanelContentTextBlockContentTextText = GameObjectUtils.GetOrSet<Text> ( contentText );
			RectTransform objPremiumContentItemPreviewInfoPanelContentTextBlockContentTextRectTransform = GameObjectUtils.GetOrSet<RectTransform> ( contentText );
			
			// The second separator closes the text block. Its bottom edge, plus the block's 5 unit
			// bottom padding, sets the block's total height of 244.6474.
			GameObject separator2 = new GameObject( "separator2");
			separator2.layer = 5;
			separator2.transform.parent = contentTextBlock.transform;
			CanvasRenderer objPremiumContentItemPreviewInfoPanelContentTextBlockSeparator2CanvasRenderer = GameObjectUtils.GetOrSet<CanvasRenderer> ( separator2 );
			Image objPremiumContentItemPreviewInfoPanelContentTextBlockSeparator2Image = GameObjectUtils.GetOrSet<Image> ( separator2 );
			LayoutElement objPremiumContentItemPreviewInfoPanelContentTextBlockSeparator2LayoutElement = GameObjectUtils.GetOrSet<LayoutElement> ( separator2 );
			RectTransform objPremiumContentItemPreviewInfoPanelContentTextBlockSeparator2RectTransform = GameObjectUtils.GetOrSet<RectTransform> ( separator2 );
			
			// Lies between the text block and the control block in the info panel's layout. It has
			// no graphic, only a LayoutElement and a RectTransform, so it takes up space without
			// drawing anything.
			GameObject contentSpacer = new GameObject( "contentSpacer");
			contentSpacer.layer = 5;
			contentSpacer.transform.parent = previewInfoPanel.transform;
			CanvasRenderer objPremiumContentItemPreviewInfoPanelContentSpacerCanvasRenderer = GameObjectUtils.GetOrSet<CanvasRenderer> ( contentSpacer );
			LayoutElement objPremiumContentItemPreviewInfoPanelContentSpacerLayoutElement = GameObjectUtils.GetOrSet<LayoutElement> ( contentSpacer );
			RectTransform objPremiumContentItemPreviewInfoPanelContentSpacerRectTransform = GameObjectUtils.GetOrSet<RectTransform> ( contentSpacer );
			
			// A plain container with a fixed 80 unit height and no layout group of its own. The
			// button inside it is therefore placed by its own anchors and pivot, not by a layout.
			GameObject contentControlBlock = new GameObject( "contentControlBlock");
			contentControlBlock.layer = 5;
			contentControlBlock.transform.parent = previewInfoPanel.transform;
			CanvasRenderer objPremiumContentItemPreviewInfoPanelContentControlBlockCanvasRenderer = GameObjectUtils.GetOrSet<CanvasRenderer> ( contentControlBlock );
			LayoutElement objPremiumContentItemPreviewInfoPanelContentControlBlockLayoutElement = GameObjectUtils.GetOrSet<LayoutElement> ( contentControlBlock );
			RectTransform objPremiumContentItemPreviewInfoPanelContentControlBlockRectTransform = GameObjectUtils.GetOrSet<RectTransform> ( contentControlBlock );
			
			// The buy button. It has an Image for its background, a Button for clicks and a
			// horizontal layout that centres the label and the coin icon side by side.
			GameObject contentButton = new GameObject( "contentButton");
			contentButton.layer = 5;
			contentButton.transform.parent = contentControlBlock.transform;
			CanvasRenderer objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonCanvasRenderer = GameObjectUtils.GetOrSet<CanvasRenderer> ( contentButton );
			Image objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonImage = GameObjectUtils.GetOrSet<Image> ( contentButton );
			Button objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonButton = GameObjectUtils.GetOrSet<Button> ( contentButton );
			HorizontalLayoutGroup objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonHorizontalLayoutGroup = GameObjectUtils.GetOrSet<HorizontalLayoutGroup> ( contentButton );
			RectTransform objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonRectTransform = GameObjectUtils.GetOrSet<RectTransform> ( contentButton );
			
			// Created before contentButtonImage, so the button's horizontal layout places the
			// label to the left of the coin.
			GameObject contentButtonText = new GameObject( "contentButtonText");
			contentButtonText.layer = 5;
			contentButtonText.transform.parent = contentButton.transform;
			CanvasRenderer objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonContentButtonTextCanvasRenderer = GameObjectUtils.GetOrSet<CanvasRenderer> ( contentButtonText );
			Text objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonContentButtonTextText = GameObjectUtils.GetOrSet<Text> ( contentButtonText );
			Shadow objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonContentButtonTextShadow = GameObjectUtils.GetOrSet<Shadow> ( contentButtonText );
			RectTransform objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonContentButtonTextRectTransform = GameObjectUtils.GetOrSet<RectTransform> ( contentButtonText );
			
			// The coin icon that follows the label inside the button.
			GameObject contentButtonImage = new GameObject( "contentButtonImage");
			contentButtonImage.layer = 5;
			contentButtonImage.transform.parent = contentButton.transform;
			CanvasRenderer objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonContentButtonImageCanvasRenderer = GameObjectUtils.GetOrSet<CanvasRenderer> ( contentButtonImage );
			Image objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonContentButtonImageImage = GameObjectUtils.GetOrSet<Image> ( contentButtonImage );
			RectTransform objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonContentButtonImageRectTransform = GameObjectUtils.GetOrSet<RectTransform> ( contentButtonImage );
			
			// Only these eight references reach the view model: the preview image, the icon, the
			// three texts, the buy button, its label and its coin image. The frame, the separators
			// and the layout objects are not handed over.
			objPremiumContentItemPremiumItemViewModel.m_preview = objPremiumContentItemPreviewImageImage;
			objPremiumContentItemPremiumItemViewModel.m_icon = objPremiumContentItemPreviewImagePreviewIconImage;
			objPremiumContentItemPremiumItemViewModel.m_title = objPremiumContentItemPreviewInfoPanelContentTextBlockContentTitleText;
			objPremiumContentItemPremiumItemViewModel.m_description = objPremiumContentItemPreviewInfoPanelContentTextBlockContentDescriptionText;
			objPremiumContentItemPremiumItemViewModel.m_text = objPremiumContentItemPreviewInfoPanelContentTextBlockContentTextText;
			objPremiumContentItemPremiumItemViewModel.m_button = objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonButton;
			objPremiumContentItemPremiumItemViewModel.m_buttonText = objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonContentButtonTextText;
			objPremiumContentItemPremiumItemViewModel.m_buttonIcon = objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonContentButtonImageImage;
			// The preview button tints the preview image itself, and the buy button below tints
			// its own background. Without a targetGraphic, a ColorTint transition has nothing to
			// colour.
			objPremiumContentItemPreviewImageButton.targetGraphic = objPremiumContentItemPreviewImageImage;
			objPremiumContentItemPreviewImageButton.image = objPremiumContentItemPreviewImageImage;
			objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonButton.targetGraphic = objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonImage;
			objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonButton.image = objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonImage;
			// Every CanvasRenderer in this method is set with isMask false. None of the objects
			// created here clips its children.
			objPremiumContentItemCanvasRenderer.isMask = false;
			
			// The root background is a sliced sprite, so its edges keep their size while the
			// centre stretches to fill the 890 by 480 rect.
			objPremiumContentItemImage.sprite = GetSprite ( MainGuiHdAtlas.PremiumPlaque3SliceHd );
			objPremiumContentItemImage.type = UnityEngine.UI.Image.Type.Sliced;
			objPremiumContentItemImage.preserveAspect = false;
			objPremiumContentItemImage.fillCenter = true;
			// The fill settings only take effect when an Image's type is Filled. This image and
			// every other image here is Sliced or Simple, so these fill lines have no visible
			// effect, and the same is true wherever they repeat below.
			objPremiumContentItemImage.fillMethod = UnityEngine.UI.Image.FillMethod.Radial360;
			objPremiumContentItemImage.fillAmount = 1f;
			objPremiumContentItemImage.fillClockwise = true;
			objPremiumContentItemImage.fillOrigin = 0;
			// eventAlphaThreshold is the older form of alphaHitTestMinimumThreshold, with the
			// value mirrored: setting it to 1 makes the minimum threshold 0. Every pixel inside
			// the rect therefore accepts raycasts, whatever the sprite's alpha.
			objPremiumContentItemImage.eventAlphaThreshold = 1.000000f;
			objPremiumContentItemImage.maskable = true;
			// useGUILayout belongs to MonoBehaviour and only concerns immediate-mode OnGUI calls.
			// It does not affect this uGUI layout, and neither do its repeats below.
			objPremiumContentItemImage.useGUILayout = true;
			
			// With both force-expand flags off, the preview keeps its preferred 300 width, and the
			// info panel is not stretched by the group beyond its own size.
			objPremiumContentItemHorizontalLayoutGroup.spacing = 10.000000f;
			objPremiumContentItemHorizontalLayoutGroup.childForceExpandWidth = false;
			objPremiumContentItemHorizontalLayoutGroup.childForceExpandHeight = false;
			// RectOffset takes left, right, top and bottom in that order. This leaves 40 units of
			// margin on the left and top and 20 on the right and bottom. So the preview starts at
			// x 40, and the info panel starts at 40 + 300 + 10 spacing = 350.
			objPremiumContentItemHorizontalLayoutGroup.padding = new RectOffset ( 40, 20, 40, 20 );
			objPremiumContentItemHorizontalLayoutGroup.childAlignment = TextAnchor.UpperLeft;
			objPremiumContentItemHorizontalLayoutGroup.useGUILayout = true;
			// m_buyForString ends with a space, and the initial button label further down equals
			// this string followed by 199. These three Russian strings are the texts the view
			// model receives. The texts set directly on the widgets below are the values shown
			// before the view model changes them.
			objPremiumContentItemPremiumItemViewModel.m_buyForString = "Купить за ";
			objPremiumContentItemPremiumItemViewModel.m_downloadString = "Скачивается...";
			objPremiumContentItemPremiumItemViewModel.m_lookString = "Смотреть";
			// Pivot and both anchors sit at the parent's bottom-left corner, so anchoredPosition
			// (500, 500) puts the card's lower-left corner 500 units right of and above that
			// corner.
			objPremiumContentItemRectTransform.pivot = new Vector2 ( 0.000000f, 0.000000f );
			objPremiumContentItemRectTransform.anchorMax = new Vector2 ( 0.000000f, 0.000000f );
			objPremiumContentItemRectTransform.anchorMin = new Vector2 ( 0.000000f, 0.000000f );
			objPremiumContentItemRectTransform.offsetMax = new Vector2 ( 1390.000000f, 980.000000f );
			objPremiumContentItemRectTransform.offsetMin = new Vector2 ( 500.000000f, 500.000000f );
			// The offset, sizeDelta and anchoredPosition setters all write to the same rect, and
			// whichever runs last wins. These values agree with one another: 1390 - 500 = 890 and
			// 980 - 500 = 480. When resizing the card, change every one of them consistently.
			objPremiumContentItemRectTransform.sizeDelta = new Vector2 ( 890.000000f, 480.000000f );
			objPremiumContentItemRectTransform.anchoredPosition = new Vector2 ( 500.000000f, 500.000000f );
			// Sets the same x and y as the line above and fixes z at 0. Changing only the 2D line
			// while leaving this one would restore the old position.
			objPremiumContentItemRectTransform.anchoredPosition3D = new Vector3(500.000000f, 500.000000f, 0.000000f);
			
			objPremiumContentItemRectTransform.localScale = new Vector3 ( 1f, 1f, 1f );
			objPremiumContentItemPreviewImageCanvasRenderer.isMask = false;
			
			// No sprite is set for the preview. It is passed to the view model as m_preview, and
			// preserveAspect keeps whatever sprite is shown there undistorted within the 300
			// square.
			objPremiumContentItemPreviewImageImage.type = UnityEngine.UI.Image.Type.Simple;
			objPremiumContentItemPreviewImageImage.preserveAspect = true;
			objPremiumContentItemPreviewImageImage.fillCenter = true;
			objPremiumContentItemPreviewImageImage.fillMethod = UnityEngine.UI.Image.FillMethod.Radial360;
			objPremiumContentItemPreviewImageImage.fillAmount = 1f;
			objPremiumContentItemPreviewImageImage.fillClockwise = true;
			objPremiumContentItemPreviewImageImage.fillOrigin = 0;
			objPremiumContentItemPreviewImageImage.eventAlphaThreshold = 1.000000f;
			objPremiumContentItemPreviewImageImage.maskable = true;
			objPremiumContentItemPreviewImageImage.useGUILayout = true;
			
			objPremiumContentItemPreviewImageLayoutElement.ignoreLayout = false;
			// Min, preferred and fixed flexible sizes of 300 with zero flexibility lock the
			// preview to 300 by 300 in the root layout, whatever the card's size.
			objPremiumContentItemPreviewImageLayoutElement.minWidth = 300.000000f;
			objPremiumContentItemPreviewImageLayoutElement.minHeight = 300.000000f;
			objPremiumContentItemPreviewImageLayoutElement.preferredWidth = 300.000000f;
			objPremiumContentItemPreviewImageLayoutElement.preferredHeight = 300.000000f;
			objPremiumContentItemPreviewImageLayoutElement.flexibleWidth = 0.000000f;
			objPremiumContentItemPreviewImageLayoutElement.flexibleHeight = 0.000000f;
			objPremiumContentItemPreviewImageLayoutElement.useGUILayout = true;
			
			objPremiumContentItemPreviewImageButton.transition = UnityEngine.UI.Selectable.Transition.ColorTint;
			// ColorTint multiplies each state colour by colorMultiplier before applying it. Normal
			// 0.502 × 2 comes to about 1.0 on every channel, leaving the image untinted. Pressed
			// 0.345 × 2 ≈ 0.69 darkens it. Disabled 0.251 × 2 ≈ 0.50 dims it, with alpha near 1.
			objPremiumContentItemPreviewImageButton.colors = new ColorBlock ( ) { colorMultiplier = 2.000000f, disabledColor = new Color ( 0.2509804f, 0.2509804f, 0.2509804f, 0.5019608f ), highlightedColor = new Color ( 0.5019608f, 0.5019608f, 0.5019608f, 0.6980392f ), normalColor = new Color ( 0.5019608f, 0.5019608f, 0.5019608f, 0.5019608f ), pressedColor = new Color ( 0.345098f, 0.345098f, 0.345098f, 0.6980392f ) };
			objPremiumContentItemPreviewImageButton.interactable = true;
			objPremiumContentItemPreviewImageButton.useGUILayout = true;
			// Anchored to the root's top-left corner. offsetMin (40, -340) and offsetMax (340,
			// -40) place the square 40 in from the left and 40 down from the top, which matches
			// the layout padding, with a centre y of -190.
			objPremiumContentItemPreviewImageRectTransform.pivot = new Vector2 ( 0.000000f, 0.500000f );
			objPremiumContentItemPreviewImageRectTransform.anchorMax = new Vector2 ( 0.000000f, 1.000000f );
			objPremiumContentItemPreviewImageRectTransform.anchorMin = new Vector2 ( 0.000000f, 1.000000f );
			objPremiumContentItemPreviewImageRectTransform.offsetMax = new Vector2 ( 340.000000f, -40.000000f );
			objPremiumContentItemPreviewImageRectTransform.offsetMin = new Vector2 ( 40.000000f, -340.000000f );
			objPremiumContentItemPreviewImageRectTransform.sizeDelta = new Vector2 ( 300.000000f, 300.000000f );
			objPremiumContentItemPreviewImageRectTransform.anchoredPosition = new Vector2 ( 40.000000f, -190.000000f );
			objPremiumContentItemPreviewImageRectTransform.anchoredPosition3D = new Vector3(40.000000f, -190.000000f, 0.000000f);
			
			objPremiumContentItemPreviewImageRectTransform.localScale = new Vector3 ( 1f, 1f, 1f );
			objPremiumContentItemPreviewImagePreviewIconCanvasRenderer.isMask = false;
			
			// The icon gets a fixed sprite here. It is also handed to the view model as m_icon, so
			// the view model can replace it.
			objPremiumContentItemPreviewImagePreviewIconImage.sprite = GetSprite ( MainGuiHdAtlas.WorkGearSmallHd );
			objPremiumContentItemPreviewImagePreviewIconImage.type = UnityEngine.UI.Image.Type.Simple;
			objPremiumContentItemPreviewImagePreviewIconImage.preserveAspect = true;
			objPremiumContentItemPreviewImagePreviewIconImage.fillCenter = true;
			objPremiumContentItemPreviewImagePreviewIconImage.fillMethod = UnityEngine.UI.Image.FillMethod.Radial360;
			objPremiumContentItemPreviewImagePreviewIconImage.fillAmount = 1f;
			objPremiumContentItemPreviewImagePreviewIconImage.fillClockwise = true;
			objPremiumContentItemPreviewImagePreviewIconImage.fillOrigin = 0;
			objPremiumContentItemPreviewImagePreviewIconImage.eventAlphaThreshold = 1.000000f;
			objPremiumContentItemPreviewImagePreviewIconImage.maskable = true;
			objPremiumContentItemPreviewImagePreviewIconImage.useGUILayout = true;
			// Pivot and anchors at the preview's centre, with offsets of ±50, give a 100 by 100
			// icon centred in the 300 square.
			objPremiumContentItemPreviewImagePreviewIconRectTransform.pivot = new Vector2 ( 0.500000f, 0.500000f );
			objPremiumContentItemPreviewImagePreviewIconRectTransform.anchorMax = new Vector2 ( 0.500000f, 0.500000f );
			objPremiumContentItemPreviewImagePreviewIconRectTransform.anchorMin = new Vector2 ( 0.500000f, 0.500000f );
			objPremiumContentItemPreviewImagePreviewIconRectTransform.offsetMax = new Vector2 ( 50.000000f, 50.000000f );
			objPremiumContentItemPreviewImagePreviewIconRectTransform.offsetMin = new Vector2 ( -50.000000f, -50.000000f );
			objPremiumContentItemPreviewImagePreviewIconRectTransform.sizeDelta = new Vector2 ( 100.000000f, 100.000000f );
			objPremiumContentItemPreviewImagePreviewIconRectTransform.anchoredPosition = new Vector2 ( 0.000000f, 0.000000f );
			objPremiumContentItemPreviewImagePreviewIconRectTransform.anchoredPosition3D = new Vector3(0.000000f, 0.000000f, 0.000000f);
			
			objPremiumContentItemPreviewImagePreviewIconRectTransform.localScale = new Vector3 ( 1f, 1f, 1f );
			objPremiumContentItemPreviewImageImageFrameCanvasRenderer.isMask = false;
			
			// The frame sprite is sliced, so its border keeps its thickness while the frame
			// stretches with the preview.
			objPremiumContentItemPreviewImageImageFrameImage.sprite = GetSprite ( MainGuiHdAtlas.ShopClothFrame9SliceHd );
			objPremiumContentItemPreviewImageImageFrameImage.type = UnityEngine.UI.Image.Type.Sliced;
			objPremiumContentItemPreviewImageImageFrameImage.preserveAspect = false;
			objPremiumContentItemPreviewImageImageFrameImage.fillCenter = true;
			objPremiumContentItemPreviewImageImageFrameImage.fillMethod = UnityEngine.UI.Image.FillMethod.Radial360;
			objPremiumContentItemPreviewImageImageFrameImage.fillAmount = 1f;
			objPremiumContentItemPreviewImageImageFrameImage.fillClockwise = true;
			objPremiumContentItemPreviewImageImageFrameImage.fillOrigin = 0;
			objPremiumContentItemPreviewImageImageFrameImage.eventAlphaThreshold = 1.000000f;
			objPremiumContentItemPreviewImageImageFrameImage.maskable = true;
			objPremiumContentItemPreviewImageImageFrameImage.useGUILayout = true;
			// Anchors span the whole preview, from (0,0) to (1,1), and the offsets of -20 and +20
			// push each edge 20 units outward. The frame is therefore 340 by 340 around the 300
			// square, which is why sizeDelta reads 40 by 40, meaning 40 larger than the parent.
			objPremiumContentItemPreviewImageImageFrameRectTransform.pivot = new Vector2 ( 0.500000f, 0.500000f );
			objPremiumContentItemPreviewImageImageFrameRectTransform.anchorMax = new Vector2 ( 1.000000f, 1.000000f );
			objPremiumContentItemPreviewImageImageFrameRectTransform.anchorMin = new Vector2 ( 0.000000f, 0.000000f );
			objPremiumContentItemPreviewImageImageFrameRectTransform.offsetMax = new Vector2 ( 20.000000f, 20.000000f );
			objPremiumContentItemPreviewImageImageFrameRectTransform.offsetMin = new Vector2 ( -20.000000f, -20.000000f );
			objPremiumContentItemPreviewImageImageFrameRectTransform.sizeDelta = new Vector2 ( 40.000000f, 40.000000f );
			objPremiumContentItemPreviewImageImageFrameRectTransform.anchoredPosition = new Vector2 ( 0.000000f, 0.000000f );
			objPremiumContentItemPreviewImageImageFrameRectTransform.anchoredPosition3D = new Vector3(0.000000f, 0.000000f, 0.000000f);
			
			objPremiumContentItemPreviewImageImageFrameRectTransform.localScale = new Vector3 ( 1f, 1f, 1f );
			objPremiumContentItemPreviewInfoPanelCanvasRenderer.isMask = false;
			
			// Force-expand width is on, so each child spans the panel's 520 width. Force-expand
			// height is off, so leftover height goes only to children with a flexible height,
			// namely the spacer.
			objPremiumContentItemPreviewInfoPanelVerticalLayoutGroup.spacing = 5.000000f;
			objPremiumContentItemPreviewInfoPanelVerticalLayoutGroup.childForceExpandWidth = true;
			objPremiumContentItemPreviewInfoPanelVerticalLayoutGroup.childForceExpandHeight = false;
			objPremiumContentItemPreviewInfoPanelVerticalLayoutGroup.padding = new RectOffset ( 0, 0, 0, 0 );
			objPremiumContentItemPreviewInfoPanelVerticalLayoutGroup.childAlignment = TextAnchor.UpperLeft;
			objPremiumContentItemPreviewInfoPanelVerticalLayoutGroup.useGUILayout = true;
			objPremiumContentItemPreviewInfoPanelRectTransform.pivot = new Vector2 ( 0.000000f, 0.500000f );
			objPremiumContentItemPreviewInfoPanelRectTransform.anchorMax = new Vector2 ( 0.000000f, 1.000000f );
			objPremiumContentItemPreviewInfoPanelRectTransform.anchorMin = new Vector2 ( 0.000000f, 1.000000f );
			// Width 520 = 890 - 40 - 20 padding - 300 preview - 10 spacing. Height 420 = 480 - 40
			// - 20. With the top-left anchor, the panel spans x 350 to 870 and y -40 to -460.
			objPremiumContentItemPreviewInfoPanelRectTransform.offsetMax = new Vector2 ( 870.000000f, -40.000000f );
			objPremiumContentItemPreviewInfoPanelRectTransform.offsetMin = new Vector2 ( 350.000000f, -460.000000f );
			objPremiumContentItemPreviewInfoPanelRectTransform.sizeDelta = new Vector2 ( 520.000000f, 420.000000f );
			objPremiumContentItemPreviewInfoPanelRectTransform.anchoredPosition = new Vector2 ( 350.000000f, -250.000000f );
			objPremiumContentItemPreviewInfoPanelRectTransform.anchoredPosition3D = new Vector3(350.000000f, -250.000000f, 0.000000f);
			
			objPremiumContentItemPreviewInfoPanelRectTransform.localScale = new Vector3 ( 1f, 1f, 1f );
			objPremiumContentItemPreviewInfoPanelContentTextBlockCanvasRenderer.isMask = false;
			
			// Padding (20, 20, 0, 5) narrows each child to 520 - 40 = 480 wide, starting at x 20.
			// It puts the title flush with the top and leaves 5 units below the last separator.
			objPremiumContentItemPreviewInfoPanelContentTextBlockVerticalLayoutGroup.spacing = 2.000000f;
			objPremiumContentItemPreviewInfoPanelContentTextBlockVerticalLayoutGroup.childForceExpandWidth = true;
			objPremiumContentItemPreviewInfoPanelContentTextBlockVerticalLayoutGroup.childForceExpandHeight = false;
			objPremiumContentItemPreviewInfoPanelContentTextBlockVerticalLayoutGroup.padding = new RectOffset ( 20, 20, 0, 5 );
			objPremiumContentItemPreviewInfoPanelContentTextBlockVerticalLayoutGroup.childAlignment = TextAnchor.UpperLeft;
			objPremiumContentItemPreviewInfoPanelContentTextBlockVerticalLayoutGroup.useGUILayout = true;
			objPremiumContentItemPreviewInfoPanelContentTextBlockRectTransform.pivot = new Vector2 ( 0.500000f, 0.500000f );
			objPremiumContentItemPreviewInfoPanelContentTextBlockRectTransform.anchorMax = new Vector2 ( 0.000000f, 1.000000f );
			objPremiumContentItemPreviewInfoPanelContentTextBlockRectTransform.anchorMin = new Vector2 ( 0.000000f, 1.000000f );
			// The height 244.6474 is the stacked total: title 56.0243, then 2 spacing, separator
			// 10, 2, description 77.8116, 2, text 77.8116, 2, separator 10, plus 5 bottom padding.
			objPremiumContentItemPreviewInfoPanelContentTextBlockRectTransform.offsetMax = new Vector2 ( 520.000000f, 0.000000f );
			objPremiumContentItemPreviewInfoPanelContentTextBlockRectTransform.offsetMin = new Vector2 ( 0.000000f, -244.6474f );
			objPremiumContentItemPreviewInfoPanelContentTextBlockRectTransform.sizeDelta = new Vector2 ( 520.000000f, 244.6474f );
			objPremiumContentItemPreviewInfoPanelContentTextBlockRectTransform.anchoredPosition = new Vector2 ( 260.000000f, -122.323669f );
			objPremiumContentItemPreviewInfoPanelContentTextBlockRectTransform.anchoredPosition3D = new Vector3(260.000000f, -122.323669f, 0.000000f);
			
			objPremiumContentItemPreviewInfoPanelContentTextBlockRectTransform.localScale = new Vector3 ( 1f, 1f, 1f );
			objPremiumContentItemPreviewInfoPanelContentTextBlockContentTitleCanvasRenderer.isMask = false;
			
			// The same font asset path is loaded separately for each of the four Text components
			// in this method.
			objPremiumContentItemPreviewInfoPanelContentTextBlockContentTitleText.font = LoadAsset<Font> ( "fonts/ttf/officinasanswincttbold" );
			objPremiumContentItemPreviewInfoPanelContentTextBlockContentTitleText.text = "Название контента";
			objPremiumContentItemPreviewInfoPanelContentTextBlockContentTitleText.supportRichText = true;
			// Best-fit is off, so resizeTextMinSize and resizeTextMaxSize are ignored, and the
			// fixed fontSize of 48 set below is used as is.
			objPremiumContentItemPreviewInfoPanelContentTextBlockContentTitleText.resizeTextForBestFit = false;
			objPremiumContentItemPreviewInfoPanelContentTextBlockContentTitleText.resizeTextMinSize = 10;
			objPremiumContentItemPreviewInfoPanelContentTextBlockContentTitleText.resizeTextMaxSize = 40;
			objPremiumContentItemPreviewInfoPanelContentTextBlockContentTitleText.alignment = TextAnchor.MiddleCenter;
			objPremiumContentItemPreviewInfoPanelContentTextBlockContentTitleText.fontSize = 48;
			// Wrap breaks long titles into lines within the 480 width. Vertical Overflow lets the
			// extra lines draw past the rect's height instead of being cut off.
			objPremiumContentItemPreviewInfoPanelContentTextBlockContentTitleText.horizontalOverflow = HorizontalWrapMode.Wrap;
			objPremiumContentItemPreviewInfoPanelContentTextBlockContentTitleText.verticalOverflow = VerticalWrapMode.Overflow;
			objPremiumContentItemPreviewInfoPanelContentTextBlockContentTitleText.lineSpacing = 1.000000f;
			objPremiumContentItemPreviewInfoPanelContentTextBlockContentTitleText.fontStyle = FontStyle.Normal;
			objPremiumContentItemPreviewInfoPanelContentTextBlockContentTitleText.maskable = true;
			objPremiumContentItemPreviewInfoPanelContentTextBlockContentTitleText.useGUILayout = true;
			// A half-transparent black copy of the text drawn 4 units right and 4 down.
			// useGraphicAlpha makes the shadow fade along with the text's own alpha.
			objPremiumContentItemPreviewInfoPanelContentTextBlockContentTitleShadow.effectColor = new Color ( 0.000000f, 0.000000f, 0.000000f, 0.500000f );
			objPremiumContentItemPreviewInfoPanelContentTextBlockContentTitleShadow.effectDistance = new Vector2 ( 4.000000f, -4.000000f );
			objPremiumContentItemPreviewInfoPanelContentTextBlockContentTitleShadow.useGraphicAlpha = true;
			objPremiumContentItemPreviewInfoPanelContentTextBlockContentTitleShadow.useGUILayout = true;
			objPremiumContentItemPreviewInfoPanelContentTextBlockContentTitleRectTransform.pivot = new Vector2 ( 0.500000f, 0.500000f );
			objPremiumContentItemPreviewInfoPanelContentTextBlockContentTitleRectTransform.anchorMax = new Vector2 ( 0.000000f, 1.000000f );
			objPremiumContentItemPreviewInfoPanelContentTextBlockContentTitleRectTransform.anchorMin = new Vector2 ( 0.000000f, 1.000000f );
			// The title spans x 20 to 500 of the text block and y 0 to -56.0243, so its centre
			// sits at (260, -28.0122).
			objPremiumContentItemPreviewInfoPanelContentTextBlockContentTitleRectTransform.offsetMax = new Vector2 ( 500.000000f, 0.000000f );
			objPremiumContentItemPreviewInfoPanelContentTextBlockContentTitleRectTransform.offsetMin = new Vector2 ( 20.000000f, -56.024311f );
			objPremiumContentItemPreviewInfoPanelContentTextBlockContentTitleRectTransform.sizeDelta = new Vector2 ( 480.000000f, 56.024311f );
			objPremiumContentItemPreviewInfoPanelContentTextBlockContentTitleRectTransform.anchoredPosition = new Vector2 ( 260.000000f, -28.012156f );
			objPremiumContentItemPreviewInfoPanelContentTextBlockContentTitleRectTransform.anchoredPosition3D = new Vector3(260.000000f, -28.012156f, 0.000000f);
			
			objPremiumContentItemPreviewInfoPanelContentTextBlockContentTitleRectTransform.localScale = new Vector3 ( 1f, 1f, 1f );
			objPremiumContentItemPreviewInfoPanelContentTextBlockSeparator1CanvasRenderer.isMask = false;
			
			objPremiumContentItemPreviewInfoPanelContentTextBlockSeparator1Image.sprite = GetSprite ( MainGuiHdAtlas.PremiumDivierTop3SliceHd );
			objPremiumContentItemPreviewInfoPanelContentTextBlockSeparator1Image.type = UnityEngine.UI.Image.Type.Sliced;
			objPremiumContentItemPreviewInfoPanelContentTextBlockSeparator1Image.preserveAspect = false;
			objPremiumContentItemPreviewInfoPanelContentTextBlockSeparator1Image.fillCenter = true;
			objPremiumContentItemPreviewInfoPanelContentTextBlockSeparator1Image.fillMethod = UnityEngine.UI.Image.FillMethod.Radial360;
			objPremiumContentItemPreviewInfoPanelContentTextBlockSeparator1Image.fillAmount = 1f;
			objPremiumContentItemPreviewInfoPanelContentTextBlockSeparator1Image.fillClockwise = true;
			objPremiumContentItemPreviewInfoPanelContentTextBlockSeparator1Image.fillOrigin = 0;
			objPremiumContentItemPreviewInfoPanelContentTextBlockSeparator1Image.eventAlphaThreshold = 1.000000f;
			objPremiumContentItemPreviewInfoPanelContentTextBlockSeparator1Image.maskable = true;
			objPremiumContentItemPreviewInfoPanelContentTextBlockSeparator1Image.useGUILayout = true;
			objPremiumContentItemPreviewInfoPanelContentTextBlockSeparator1LayoutElement.ignoreLayout = false;
			// In a LayoutElement, -1 leaves that setting unset. Only the minimum height of 10 and
			// the flexible height of 0 take part, so the separator stays exactly 10 tall.
			objPremiumContentItemPreviewInfoPanelContentTextBlockSeparator1LayoutElement.minWidth = -1f;
			objPremiumContentItemPreviewInfoPanelContentTextBlockSeparator1LayoutElement.minHeight = 10.000000f;
			objPremiumContentItemPreviewInfoPanelContentTextBlockSeparator1LayoutElement.preferredWidth = -1f;
			objPremiumContentItemPreviewInfoPanelContentTextBlockSeparator1LayoutElement.preferredHeight = -1f;
			objPremiumContentItemPreviewInfoPanelContentTextBlockSeparator1LayoutElement.flexibleWidth = -1f;
			objPremiumContentItemPreviewInfoPanelContentTextBlockSeparator1LayoutElement.flexibleHeight = 0.000000f;
			objPremiumContentItemPreviewInfoPanelContentTextBlockSeparator1LayoutElement.useGUILayout = true;
			objPremiumContentItemPreviewInfoPanelContentTextBlockSeparator1RectTransform.pivot = new Vector2 ( 0.500000f, 0.500000f );
			objPremiumContentItemPreviewInfoPanelContentTextBlockSeparator1RectTransform.anchorMax = new Vector2 ( 0.000000f, 1.000000f );
			objPremiumContentItemPreviewInfoPanelContentTextBlockSeparator1RectTransform.anchorMin = new Vector2 ( 0.000000f, 1.000000f );
			// The top is at -58.0243, which is the title's bottom of -56.0243 minus 2 units of
			// spacing. The bottom is at -68.0243, giving the separator its 10 units of height.
			objPremiumContentItemPreviewInfoPanelContentTextBlockSeparator1RectTransform.offsetMax = new Vector2 ( 500.000000f, -58.024311f );
			objPremiumContentItemPreviewInfoPanelContentTextBlockSeparator1RectTransform.offsetMin = new Vector2 ( 20.000000f, -68.024311f );
			objPremiumContentItemPreviewInfoPanelContentTextBlockSeparator1RectTransform.sizeDelta = new Vector2 ( 480.000000f, 10.000000f );
			objPremiumContentItemPreviewInfoPanelContentTextBlockSeparator1RectTransform.anchoredPosition = new Vector2 ( 260.000000f, -63.024311f );
			objPremiumContentItemPreviewInfoPanelContentTextBlockSeparator1RectTransform.anchoredPosition3D = new Vector3(260.000000f, -63.024311f, 0.000000f);
			
			objPremiumContentItemPreviewInfoPanelContentTextBlockSeparator1RectTransform.localScale = new Vector3 ( 1f, 1f, 1f );
			objPremiumContentItemPreviewInfoPanelContentTextBlockContentDescriptionCanvasRenderer.isMask = false;
			
			objPremiumContentItemPreviewInfoPanelContentTextBlockContentDescriptionText.font = LoadAsset<Font> ( "fonts/ttf/officinasanswincttbold" );
			objPremiumContentItemPreviewInfoPanelContentTextBlockContentDescriptionText.text = "Описание: что внутри контента";
			objPremiumContentItemPreviewInfoPanelContentTextBlockContentDescriptionText.supportRichText = true;
			objPremiumContentItemPreviewInfoPanelContentTextBlockContentDescriptionText.resizeTextForBestFit = false;
			objPremiumContentItemPreviewInfoPanelContentTextBlockContentDescriptionText.resizeTextMinSize = 10;
			objPremiumContentItemPreviewInfoPanelContentTextBlockContentDescriptionText.resizeTextMaxSize = 40;
			objPremiumContentItemPreviewInfoPanelContentTextBlockContentDescriptionText.alignment = TextAnchor.MiddleCenter;
			objPremiumContentItemPreviewInfoPanelContentTextBlockContentDescriptionText.fontSize = 42;
			objPremiumContentItemPreviewInfoPanelContentTextBlockContentDescriptionText.horizontalOverflow = HorizontalWrapMode.Wrap;
			objPremiumContentItemPreviewInfoPanelContentTextBlockContentDescriptionText.verticalOverflow = VerticalWrapMode.Overflow;
			// A line spacing of 0.8 packs the wrapped lines of the description closer together
			// than the title's spacing of 1.0.
			objPremiumContentItemPreviewInfoPanelContentTextBlockContentDescriptionText.lineSpacing = 0.800000f;
			objPremiumContentItemPreviewInfoPanelContentTextBlockContentDescriptionText.fontStyle = FontStyle.Normal;
			objPremiumContentItemPreviewInfoPanelContentTextBlockContentDescriptionText.maskable = true;
			objPremiumContentItemPreviewInfoPanelContentTextBlockContentDescriptionText.useGUILayout = true;
			objPremiumContentItemPreviewInfoPanelContentTextBlockContentDescriptionRectTransform.pivot = new Vector2 ( 0.500000f, 0.500000f );
			objPremiumContentItemPreviewInfoPanelContentTextBlockContentDescriptionRectTransform.anchorMax = new Vector2 ( 0.000000f, 1.000000f );
			objPremiumContentItemPreviewInfoPanelContentTextBlockContentDescriptionRectTransform.anchorMin = new Vector2 ( 0.000000f, 1.000000f );
			// The top is at -70.0243 (separator1's bottom minus 2) and the bottom at -147.8359, a
			// height of 77.8116. The same height is used for the text field below.
			objPremiumContentItemPreviewInfoPanelContentTextBlockContentDescriptionRectTransform.offsetMax = new Vector2 ( 500.000000f, -70.024311f );
			objPremiumContentItemPreviewInfoPanelContentTextBlockContentDescriptionRectTransform.offsetMin = new Vector2 ( 20.000000f, -147.835922f );
			objPremiumContentItemPreviewInfoPanelContentTextBlockContentDescriptionRectTransform.sizeDelta = new Vector2 ( 480.000000f, 77.81155f );
			objPremiumContentItemPreviewInfoPanelContentTextBlockContentDescriptionRectTransform.anchoredPosition = new Vector2 ( 260.000000f, -108.930115f );
			objPremiumContentItemPreviewInfoPanelContentTextBlockContentDescriptionRectTransform.anchoredPosition3D = new Vector3(260.000000f, -108.930115f, 0.000000f);
			
			objPremiumContentItemPreviewInfoPanelContentTextBlockContentDescriptionRectTransform.localScale = new Vector3 ( 1f, 1f, 1f );
			objPremiumContentItemPreviewInfoPanelContentTextBlockContentTextCanvasRenderer.isMask = false;
			
			objPremiumContentItemPreviewInfoPanelContentTextBlockContentTextText.font = LoadAsset<Font> ( "fonts/ttf/officinasanswincttbold" );
			objPremiumContentItemPreviewInfoPanelContentTextBlockContentTextText.text = "Как получить: что сделать, чтобы разлочить контент";
			objPremiumContentItemPreviewInfoPanelContentTextBlockContentTextText.supportRichText = true;
			objPremiumContentItemPreviewInfoPanelContentTextBlockContentTextText.resizeTextForBestFit = false;
			objPremiumContentItemPreviewInfoPanelContentTextBlockContentTextText.resizeTextMinSize = 10;
			objPremiumContentItemPreviewInfoPanelContentTextBlockContentTextText.resizeTextMaxSize = 40;
			objPremiumContentItemPreviewInfoPanelContentTextBlockContentTextText.alignment = TextAnchor.MiddleCenter;
			objPremiumContentItemPreviewInfoPanelContentTextBlockContentTextText.fontSize = 42;
			objPremiumContentItemPreviewInfoPanelContentTextBlockContentTextText.horizontalOverflow = HorizontalWrapMode.Wrap;
			objPremiumContentItemPreviewInfoPanelContentTextBlockContentTextText.verticalOverflow = VerticalWrapMode.Overflow;
			objPremiumContentItemPreviewInfoPanelContentTextBlockContentTextText.lineSpacing = 0.800000f;
			objPremiumContentItemPreviewInfoPanelContentTextBlockContentTextText.fontStyle = FontStyle.Normal;
			objPremiumContentItemPreviewInfoPanelContentTextBlockContentTextText.maskable = true;
			// Full red, about 0.97 green, no blue: the text field is drawn in yellow, unlike the
			// description and the title.
			objPremiumContentItemPreviewInfoPanelContentTextBlockContentTextText.color = new Color ( 1.000000f, 0.9724138f, 0.000000f, 1.000000f );
			objPremiumContentItemPreviewInfoPanelContentTextBlockContentTextText.useGUILayout = true;
			objPremiumContentItemPreviewInfoPanelContentTextBlockContentTextRectTransform.pivot = new Vector2 ( 0.500000f, 0.500000f );
			objPremiumContentItemPreviewInfoPanelContentTextBlockContentTextRectTransform.anchorMax = new Vector2 ( 0.000000f, 1.000000f );
			objPremiumContentItemPreviewInfoPanelContentTextBlockContentTextRectTransform.anchorMin = new Vector2 ( 0.000000f, 1.000000f );
			// It starts 2 units below the description, at -149.8359, and ends at -227.6474, again
			// 77.8116 tall.
			objPremiumContentItemPreviewInfoPanelContentTextBlockContentTextRectTransform.offsetMax = new Vector2 ( 500.000000f, -149.835922f );
			objPremiumContentItemPreviewInfoPanelContentTextBlockContentTextRectTransform.offsetMin = new Vector2 ( 20.000000f, -227.6474f );
			objPremiumContentItemPreviewInfoPanelContentTextBlockContentTextRectTransform.sizeDelta = new Vector2 ( 480.000000f, 77.81155f );
			objPremiumContentItemPreviewInfoPanelContentTextBlockContentTextRectTransform.anchoredPosition = new Vector2 ( 260.000000f, -188.741729f );
			objPremiumContentItemPreviewInfoPanelContentTextBlockContentTextRectTransform.anchoredPosition3D = new Vector3(260.000000f, -188.741729f, 0.000000f);
			
			objPremiumContentItemPreviewInfoPanelContentTextBlockContentTextRectTransform.localScale = new Vector3 ( 1f, 1f, 1f );
			objPremiumContentItemPreviewInfoPanelContentTextBlockSeparator2CanvasRenderer.isMask = false;
			
			objPremiumContentItemPreviewInfoPanelContentTextBlockSeparator2Image.sprite = GetSprite ( MainGuiHdAtlas.PremiumDivierTop3SliceHd );
			objPremiumContentItemPreviewInfoPanelContentTextBlockSeparator2Image.type = UnityEngine.UI.Image.Type.Sliced;
			objPremiumContentItemPreviewInfoPanelContentTextBlockSeparator2Image.preserveAspect = false;
			objPremiumContentItemPreviewInfoPanelContentTextBlockSeparator2Image.fillCenter = true;
			objPremiumContentItemPreviewInfoPanelContentTextBlockSeparator2Image.fillMethod = UnityEngine.UI.Image.FillMethod.Radial360;
			objPremiumContentItemPreviewInfoPanelContentTextBlockSeparator2Image.fillAmount = 1f;
			objPremiumContentItemPreviewInfoPanelContentTextBlockSeparator2Image.fillClockwise = true;
			objPremiumContentItemPreviewInfoPanelContentTextBlockSeparator2Image.fillOrigin = 0;
			objPremiumContentItemPreviewInfoPanelContentTextBlockSeparator2Image.eventAlphaThreshold = 1.000000f;
			objPremiumContentItemPreviewInfoPanelContentTextBlockSeparator2Image.maskable = true;
			objPremiumContentItemPreviewInfoPanelContentTextBlockSeparator2Image.useGUILayout = true;
			objPremiumContentItemPreviewInfoPanelContentTextBlockSeparator2LayoutElement.ignoreLayout = false;
			objPremiumContentItemPreviewInfoPanelContentTextBlockSeparator2LayoutElement.minWidth = -1f;
			objPremiumContentItemPreviewInfoPanelContentTextBlockSeparator2LayoutElement.minHeight = 10.000000f;
			objPremiumContentItemPreviewInfoPanelContentTextBlockSeparator2LayoutElement.preferredWidth = -1f;
			objPremiumContentItemPreviewInfoPanelContentTextBlockSeparator2LayoutElement.preferredHeight = -1f;
			objPremiumContentItemPreviewInfoPanelContentTextBlockSeparator2LayoutElement.flexibleWidth = -1f;
			objPremiumContentItemPreviewInfoPanelContentTextBlockSeparator2LayoutElement.flexibleHeight = 0.000000f;
			objPremiumContentItemPreviewInfoPanelContentTextBlockSeparator2LayoutElement.useGUILayout = true;
			objPremiumContentItemPreviewInfoPanelContentTextBlockSeparator2RectTransform.pivot = new Vector2 ( 0.500000f, 0.500000f );
			objPremiumContentItemPreviewInfoPanelContentTextBlockSeparator2RectTransform.anchorMax = new Vector2 ( 0.000000f, 1.000000f );
			objPremiumContentItemPreviewInfoPanelContentTextBlockSeparator2RectTransform.anchorMin = new Vector2 ( 0.000000f, 1.000000f );
			// The separator spans -229.6474 to -239.6474. Adding the 5 unit bottom padding gives
			// the text block's height of 244.6474.
			objPremiumContentItemPreviewInfoPanelContentTextBlockSeparator2RectTransform.offsetMax = new Vector2 ( 500.000000f, -229.6474f );
			objPremiumContentItemPreviewInfoPanelContentTextBlockSeparator2RectTransform.offsetMin = new Vector2 ( 20.000000f, -239.6474f );
			objPremiumContentItemPreviewInfoPanelContentTextBlockSeparator2RectTransform.sizeDelta = new Vector2 ( 480.000000f, 10.000000f );
			objPremiumContentItemPreviewInfoPanelContentTextBlockSeparator2RectTransform.anchoredPosition = new Vector2 ( 260.000000f, -234.6474f );
			objPremiumContentItemPreviewInfoPanelContentTextBlockSeparator2RectTransform.anchoredPosition3D = new Vector3(260.000000f, -234.6474f, 0.000000f);
			
			objPremiumContentItemPreviewInfoPanelContentTextBlockSeparator2RectTransform.localScale = new Vector3 ( 1f, 1f, 1f );
			objPremiumContentItemPreviewInfoPanelContentSpacerCanvasRenderer.isMask = false;
			
			objPremiumContentItemPreviewInfoPanelContentSpacerLayoutElement.ignoreLayout = false;
			objPremiumContentItemPreviewInfoPanelContentSpacerLayoutElement.minWidth = -1f;
			objPremiumContentItemPreviewInfoPanelContentSpacerLayoutElement.minHeight = -1f;
			objPremiumContentItemPreviewInfoPanelContentSpacerLayoutElement.preferredWidth = -1f;
			objPremiumContentItemPreviewInfoPanelContentSpacerLayoutElement.preferredHeight = -1f;
			objPremiumContentItemPreviewInfoPanelContentSpacerLayoutElement.flexibleWidth = -1f;
			// The spacer is the only child of the info panel with a flexible height, so it absorbs
			// all leftover height and pushes the control block to the panel's bottom edge.
			objPremiumContentItemPreviewInfoPanelContentSpacerLayoutElement.flexibleHeight = 1.000000f;
			objPremiumContentItemPreviewInfoPanelContentSpacerLayoutElement.useGUILayout = true;
			objPremiumContentItemPreviewInfoPanelContentSpacerRectTransform.pivot = new Vector2 ( 0.500000f, 0.500000f );
			objPremiumContentItemPreviewInfoPanelContentSpacerRectTransform.anchorMax = new Vector2 ( 0.000000f, 1.000000f );
			objPremiumContentItemPreviewInfoPanelContentSpacerRectTransform.anchorMin = new Vector2 ( 0.000000f, 1.000000f );
			// It starts 5 units below the text block, at -249.6474, and ends at -335. Its height
			// of 85.3526 is 420 - 244.6474 - 80 - 2 × 5 spacing. It shrinks if the text block
			// grows.
			objPremiumContentItemPreviewInfoPanelContentSpacerRectTransform.offsetMax = new Vector2 ( 520.000000f, -249.6474f );
			objPremiumContentItemPreviewInfoPanelContentSpacerRectTransform.offsetMin = new Vector2 ( 0.000000f, -335.000000f );
			objPremiumContentItemPreviewInfoPanelContentSpacerRectTransform.sizeDelta = new Vector2 ( 520.000000f, 85.35257f );
			objPremiumContentItemPreviewInfoPanelContentSpacerRectTransform.anchoredPosition = new Vector2 ( 260.000000f, -292.323669f );
			objPremiumContentItemPreviewInfoPanelContentSpacerRectTransform.anchoredPosition3D = new Vector3(260.000000f, -292.323669f, 0.000000f);
			
			objPremiumContentItemPreviewInfoPanelContentSpacerRectTransform.localScale = new Vector3 ( 1f, 1f, 1f );
			objPremiumContentItemPreviewInfoPanelContentControlBlockCanvasRenderer.isMask = false;
			
			objPremiumContentItemPreviewInfoPanelContentControlBlockLayoutElement.ignoreLayout = false;
			objPremiumContentItemPreviewInfoPanelContentControlBlockLayoutElement.minWidth = -1f;
			// Min and preferred height of 80 with no flexibility keep the control block at 80
			// units, whatever height the spacer takes.
			objPremiumContentItemPreviewInfoPanelContentControlBlockLayoutElement.minHeight = 80.000000f;
			objPremiumContentItemPreviewInfoPanelContentControlBlockLayoutElement.preferredWidth = -1f;
			objPremiumContentItemPreviewInfoPanelContentControlBlockLayoutElement.preferredHeight = 80.000000f;
			objPremiumContentItemPreviewInfoPanelContentControlBlockLayoutElement.flexibleWidth = -1f;
			objPremiumContentItemPreviewInfoPanelContentControlBlockLayoutElement.flexibleHeight = 0.000000f;
			objPremiumContentItemPreviewInfoPanelContentControlBlockLayoutElement.useGUILayout = true;
			objPremiumContentItemPreviewInfoPanelContentControlBlockRectTransform.pivot = new Vector2 ( 0.500000f, 0.500000f );
			objPremiumContentItemPreviewInfoPanelContentControlBlockRectTransform.anchorMax = new Vector2 ( 0.000000f, 1.000000f );
			objPremiumContentItemPreviewInfoPanelContentControlBlockRectTransform.anchorMin = new Vector2 ( 0.000000f, 1.000000f );
			// It lies 5 units below the spacer, from -340 to -420, the bottom of the 420 tall
			// panel.
			objPremiumContentItemPreviewInfoPanelContentControlBlockRectTransform.offsetMax = new Vector2 ( 520.000000f, -340.000000f );
			objPremiumContentItemPreviewInfoPanelContentControlBlockRectTransform.offsetMin = new Vector2 ( 0.000000f, -420.000000f );
			objPremiumContentItemPreviewInfoPanelContentControlBlockRectTransform.sizeDelta = new Vector2 ( 520.000000f, 80.000000f );
			objPremiumContentItemPreviewInfoPanelContentControlBlockRectTransform.anchoredPosition = new Vector2 ( 260.000000f, -380.000000f );
			objPremiumContentItemPreviewInfoPanelContentControlBlockRectTransform.anchoredPosition3D = new Vector3(260.000000f, -380.000000f, 0.000000f);
			
			objPremiumContentItemPreviewInfoPanelContentControlBlockRectTransform.localScale = new Vector3 ( 1f, 1f, 1f );
			objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonCanvasRenderer.isMask = false;
			
			objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonImage.sprite = GetSprite ( MainGuiHdAtlas.ShopButtonGreen3SliceHd );
			objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonImage.type = UnityEngine.UI.Image.Type.Sliced;
			objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonImage.preserveAspect = false;
			objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonImage.fillCenter = true;
			objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonImage.fillMethod = UnityEngine.UI.Image.FillMethod.Radial360;
			objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonImage.fillAmount = 1f;
			objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonImage.fillClockwise = true;
			objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonImage.fillOrigin = 0;
			objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonImage.eventAlphaThreshold = 1.000000f;
			objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonImage.maskable = true;
			// An alpha of 0.588 makes the green background partly transparent. The Button's tint
			// multiplies this colour again for each state.
			objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonImage.color = new Color ( 1.000000f, 1.000000f, 1.000000f, 0.588000f );
			objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonImage.useGUILayout = true;
			objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonButton.transition = UnityEngine.UI.Selectable.Transition.ColorTint;
			// These are the same state colours and multiplier as on the preview button, so both
			// buttons react to hover, press and disable in the same way.
			objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonButton.colors = new ColorBlock ( ) { colorMultiplier = 2.000000f, disabledColor = new Color ( 0.2509804f, 0.2509804f, 0.2509804f, 0.5019608f ), highlightedColor = new Color ( 0.5019608f, 0.5019608f, 0.5019608f, 0.6980392f ), normalColor = new Color ( 0.5019608f, 0.5019608f, 0.5019608f, 0.5019608f ), pressedColor = new Color ( 0.345098f, 0.345098f, 0.345098f, 0.6980392f ) };
			objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonButton.interactable = true;
			objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonButton.useGUILayout = true;
			// Padding 10 on each side leaves a content area of 480 by 60 inside the 500 by 80
			// button. Force-expand height gives both children the full 60 height. MiddleCenter
			// centres them horizontally: the label (284.79) plus the coin (86) is 370.79, so each
			// side gets (480 - 370.79) / 2 ≈ 54.6.
			objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonHorizontalLayoutGroup.spacing = 0.000000f;
			objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonHorizontalLayoutGroup.childForceExpandWidth = false;
			objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonHorizontalLayoutGroup.childForceExpandHeight = true;
			objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonHorizontalLayoutGroup.padding = new RectOffset ( 10, 10, 10, 10 );
			objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonHorizontalLayoutGroup.childAlignment = TextAnchor.MiddleCenter;
			objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonHorizontalLayoutGroup.useGUILayout = true;
			// The anchors sit at the centre of the control block, x 260, and the pivot is on the
			// button's right edge. anchoredPosition 250 puts that edge at 510, and the 500 width
			// starts the button at 10, as offsetMin -250 from the anchor also shows.
			objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonRectTransform.pivot = new Vector2 ( 1.000000f, 0.500000f );
			objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonRectTransform.anchorMax = new Vector2 ( 0.500000f, 0.500000f );
			objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonRectTransform.anchorMin = new Vector2 ( 0.500000f, 0.500000f );
			objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonRectTransform.offsetMax = new Vector2 ( 250.000000f, 40.000000f );
			objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonRectTransform.offsetMin = new Vector2 ( -250.000000f, -40.000000f );
			objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonRectTransform.sizeDelta = new Vector2 ( 500.000000f, 80.000000f );
			objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonRectTransform.anchoredPosition = new Vector2 ( 250.000000f, 0.000000f );
			objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonRectTransform.anchoredPosition3D = new Vector3(250.000000f, 0.000000f, 0.000000f);
			
			objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonRectTransform.localScale = new Vector3 ( 1f, 1f, 1f );
			objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonContentButtonTextCanvasRenderer.isMask = false;
			
			objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonContentButtonTextText.font = LoadAsset<Font> ( "fonts/ttf/officinasanswincttbold" );
			// This is the label shown before the view model changes it: m_buyForString followed by
			// 199.
			objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonContentButtonTextText.text = "Купить за 199";
			objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonContentButtonTextText.supportRichText = true;
			objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonContentButtonTextText.resizeTextForBestFit = false;
			objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonContentButtonTextText.resizeTextMinSize = 10;
			objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonContentButtonTextText.resizeTextMaxSize = 40;
			objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonContentButtonTextText.alignment = TextAnchor.MiddleCenter;
			objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonContentButtonTextText.fontSize = 48;
			// Horizontal Overflow stops the label from wrapping, so a longer price widens the text
			// instead of breaking it onto a second line.
			objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonContentButtonTextText.horizontalOverflow = HorizontalWrapMode.Overflow;
			objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonContentButtonTextText.verticalOverflow = VerticalWrapMode.Overflow;
			objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonContentButtonTextText.lineSpacing = 1.000000f;
			objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonContentButtonTextText.fontStyle = FontStyle.Normal;
			objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonContentButtonTextText.maskable = true;
			objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonContentButtonTextText.useGUILayout = true;
			objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonContentButtonTextShadow.effectColor = new Color ( 0.000000f, 0.000000f, 0.000000f, 0.500000f );
			// The shadow is offset 2 right and 4 down, a smaller horizontal offset than the
			// title's 4 by 4 shadow.
			objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonContentButtonTextShadow.effectDistance = new Vector2 ( 2.000000f, -4.000000f );
			objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonContentButtonTextShadow.useGraphicAlpha = true;
			objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonContentButtonTextShadow.useGUILayout = true;
			objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonContentButtonTextRectTransform.pivot = new Vector2 ( 0.500000f, 0.500000f );
			objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonContentButtonTextRectTransform.anchorMax = new Vector2 ( 0.000000f, 1.000000f );
			objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonContentButtonTextRectTransform.anchorMin = new Vector2 ( 0.000000f, 1.000000f );
			// x 64.6049 = 10 padding + 54.6049 centring gap, and 349.3951 = 64.6049 + 284.7903
			// label width. y -10 to -70 is the padded 60 unit band. The coin starts right where
			// the label ends.
			objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonContentButtonTextRectTransform.offsetMax = new Vector2 ( 349.395111f, -10.000000f );
			objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonContentButtonTextRectTransform.offsetMin = new Vector2 ( 64.60486f, -70.000000f );
			objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonContentButtonTextRectTransform.sizeDelta = new Vector2 ( 284.7903f, 60.000000f );
			objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonContentButtonTextRectTransform.anchoredPosition = new Vector2 ( 207.000000f, -40.000000f );
			objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonContentButtonTextRectTransform.anchoredPosition3D = new Vector3(207.000000f, -40.000000f, 0.000000f);
			
			objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonContentButtonTextRectTransform.localScale = new Vector3 ( 1f, 1f, 1f );
			objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonContentButtonImageCanvasRenderer.isMask = false;
			
			// The coin sprite is fixed here and also handed to the view model as m_buttonIcon.
			// preserveAspect keeps the coin undistorted inside its 86 by 60 cell.
			objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonContentButtonImageImage.sprite = GetSprite ( MainGuiHdAtlas.ShopCoinHd );
			objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonContentButtonImageImage.type = UnityEngine.UI.Image.Type.Simple;
			objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonContentButtonImageImage.preserveAspect = true;
			objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonContentButtonImageImage.fillCenter = true;
			objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonContentButtonImageImage.fillMethod = UnityEngine.UI.Image.FillMethod.Radial360;
			objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonContentButtonImageImage.fillAmount = 1f;
			objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonContentButtonImageImage.fillClockwise = true;
			objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonContentButtonImageImage.fillOrigin = 0;
			objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonContentButtonImageImage.eventAlphaThreshold = 1.000000f;
			objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonContentButtonImageImage.maskable = true;
			objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonContentButtonImageImage.useGUILayout = true;
			objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonContentButtonImageRectTransform.pivot = new Vector2 ( 0.500000f, 0.500000f );
			objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonContentButtonImageRectTransform.anchorMax = new Vector2 ( 0.000000f, 1.000000f );
			objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonContentButtonImageRectTransform.anchorMin = new Vector2 ( 0.000000f, 1.000000f );
			// It spans 349.3951 to 435.3951, 86 units wide. Together with the 10 unit right
			// padding, that leaves the same gap of about 54.6 on the right as on the left.
			objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonContentButtonImageRectTransform.offsetMax = new Vector2 ( 435.395111f, -10.000000f );
			objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonContentButtonImageRectTransform.offsetMin = new Vector2 ( 349.395081f, -70.000000f );
			objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonContentButtonImageRectTransform.sizeDelta = new Vector2 ( 86.000000f, 60.000000f );
			objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonContentButtonImageRectTransform.anchoredPosition = new Vector2 ( 392.395081f, -40.000000f );
			objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonContentButtonImageRectTransform.anchoredPosition3D = new Vector3(392.395081f, -40.000000f, 0.000000f);
			
			objPremiumContentItemPreviewInfoPanelContentControlBlockContentButtonContentButtonImageRectTransform.localScale = new Vector3 ( 1f, 1f, 1f );
			// The last step of BuildHierarchy. It runs only after every reference, string and
			// layout value above is in place, so it must stay at the end if new setup lines are
			// added.
			objPremiumContentItemPremiumItemViewModel.CallPostAwake ( );
		}
		#endregion
	}
}
