/*
 * Builds the UI card for one furniture shop item as a Unity GameObject tree, in code, and hands
 * its key parts to a BasicShopItemViewModel on the root. BuildInitial only creates the root
 * object, and BuildHierarchy then works on that root through this.gameobject, so BuildInitial has
 * to run first. BuildHierarchy works in two passes. The first pass creates every child object with
 * its components, assigns the view model's references and sets the buttons' target graphics. The
 * second pass calls GetOrSet again on each object to set sprites, captions, tint colors and
 * RectTransform geometry. The ribbon, sale and id overlays start inactive, and the view model's
 * CallPostAwake is the very last step.
 */
using UnityEngine;
using UnityEngine.UI;
using Zallanex.Infrastructure;
using TalriTec.Utils;

namespace Services.GUIGenClass.Prefabs
{
	/// <summary>
	/// Every child below is placed against the root's 370 by 422 rectangle. Only the background
	/// stretches with it; the other parts hang off fixed anchor points. Changing the root size
	/// therefore moves those parts relative to each other rather than scaling them.
	/// </summary>
	public class GenClassShopFurnitureItem : GenClassTextPrefab
	{
		public GenClassShopFurnitureItem ()
		{
		}

		/// <summary>
		/// Creates only the bare named root. Its components, children and layout are all added
		/// later by BuildHierarchy, which reads this field.
		/// </summary>
		public override void BuildInitial ()
		{
			this.gameobject = new GameObject ("ShopFurnitureItem");
		}

		/// <summary>
		/// Component lookups all go through GameObjectUtils.GetOrSet. The locals from the first
		/// pass are used only to wire the view model and the button graphics. The second pass asks
		/// for the same component types again under new local names and configures those.
		/// </summary>
		public override void BuildHierarchy ()
		{
			// The view model is added to the root object itself, so it lives and is destroyed
			// together with the whole card.
			var root_CanvasRenderer = GameObjectUtils.GetOrSet<CanvasRenderer> (this.gameobject);
			var viewModel = GameObjectUtils.GetOrSet<BasicShopItemViewModel> (this.gameobject);
			var root_RectTransform = GameObjectUtils.GetOrSet<RectTransform> (this.gameobject);

			//	Фоновая картинка элемента
			var backgroundObject = new GameObject ("background");
			// Layer 5 is Unity's built-in UI layer, and every child created in this method is put
			// on it. Children are created in drawing order: inside a Canvas, earlier siblings
			// render under later ones. So the background, created first, stays behind everything,
			// and itemId, created last, is drawn on top.
			backgroundObject.layer = 5;
			// Setting transform.parent keeps the world pose. The second pass overwrites the
			// resulting local placement with explicit RectTransform values and resets localScale
			// to 1 for each object.
			backgroundObject.transform.parent = this.gameobject.transform;
			var background_CanvasRenderer = GameObjectUtils.GetOrSet<CanvasRenderer> (backgroundObject);
			var background_Image = GameObjectUtils.GetOrSet<Image> (backgroundObject);
			var background_RectTransform = GameObjectUtils.GetOrSet<RectTransform> (backgroundObject);

			//	Индикатор того, что элемент куплен
			var BuySuccessObject = new GameObject ("BuySuccess");
			BuySuccessObject.layer = 5;
			// This caption is a direct child of the root, so it is positioned against the card
			// rather than against the buy button it overlaps.
			BuySuccessObject.transform.parent = this.gameobject.transform;
			var BuySuccess_CanvasRenderer = GameObjectUtils.GetOrSet<CanvasRenderer> (BuySuccessObject);
			var BuySuccess_Text = GameObjectUtils.GetOrSet<Text> (BuySuccessObject);
			// Although the local is called Shadow, the component added is an Outline, which draws
			// the text again at offsets around it.
			var BuySuccess_Shadow = GameObjectUtils.GetOrSet<Outline> (BuySuccessObject);
			var BuySuccess_RectTransform = GameObjectUtils.GetOrSet<RectTransform> (BuySuccessObject);

			var successIconObject = new GameObject ("successIcon");
			successIconObject.layer = 5;
			// The checkmark is parented to the caption object rather than the root, so it moves
			// and hides together with the caption.
			successIconObject.transform.parent = BuySuccessObject.transform;
			var successIcon_CanvasRenderer = GameObjectUtils.GetOrSet<CanvasRenderer> (successIconObject);
			var successIcon_Image = GameObjectUtils.GetOrSet<Image> (successIconObject);
			var successIcon_RectTransform = GameObjectUtils.GetOrSet<RectTransform> (successIconObject);

			//	Кнопка покупки
			var buyButonObject = new GameObject ("BuyBtn");
			buyButonObject.layer = 5;
			// The button carries a HorizontalLayoutGroup, and price and moneyIcon are its only
			// children, so that group arranges the two of them in a row.
			buyButonObject.transform.parent = this.gameobject.transform;
			var buyButton_CanvasRenderer = GameObjectUtils.GetOrSet<CanvasRenderer> (buyButonObject);
			var buyButton_Button = GameObjectUtils.GetOrSet<Button> (buyButonObject);
			var buyButton_Image = GameObjectUtils.GetOrSet<Image> (buyButonObject);
			var buyButton_HorizontalLayoutGroup = GameObjectUtils.GetOrSet<HorizontalLayoutGroup> (buyButonObject);
			var buyButton_RectTransform = GameObjectUtils.GetOrSet<RectTransform> (buyButonObject);

			var priceObject = new GameObject ("price");
			priceObject.layer = 5;
			priceObject.transform.parent = buyButonObject.transform;
			var price_CanvasRenderer = GameObjectUtils.GetOrSet<CanvasRenderer> (priceObject);
			var price_Text = GameObjectUtils.GetOrSet<Text> (priceObject);
			var price_Shadow = GameObjectUtils.GetOrSet<Outline> (priceObject);
			var price_RectTransform = GameObjectUtils.GetOrSet<RectTransform> (priceObject);

			var moneyIconObject = new GameObject ("moneyIcon");
			moneyIconObject.layer = 5;
			moneyIconObject.transform.parent = buyButonObject.transform;
			var moneyIcon_CanvasRenderer = GameObjectUtils.GetOrSet<CanvasRenderer> (moneyIconObject);
			var moneyIcon_Image = GameObjectUtils.GetOrSet<Image> (moneyIconObject);
			var moneyIcon_LayoutElement = GameObjectUtils.GetOrSet<LayoutElement> (moneyIconObject);
			var moneyIcon_RectTransform = GameObjectUtils.GetOrSet<RectTransform> (moneyIconObject);

			//	Картинка
			var iconObject = new GameObject ("icon");
			iconObject.layer = 5;
			iconObject.transform.parent = this.gameobject.transform;
			var icon_CanvasRenderer = GameObjectUtils.GetOrSet<CanvasRenderer> (iconObject);
			// The picture gets its own Button so it can be clicked. No click handler is attached
			// anywhere in this method.
			var icon_Button = GameObjectUtils.GetOrSet<Button> (iconObject);
			var icon_Image = GameObjectUtils.GetOrSet<Image> (iconObject);
			var icon_RectTransform = GameObjectUtils.GetOrSet<RectTransform> (iconObject);

			var infoObject = new GameObject ("Info");
			infoObject.layer = 5;
			infoObject.transform.parent = this.gameobject.transform;
			var info_CanvasRenderer = GameObjectUtils.GetOrSet<CanvasRenderer> (infoObject);
			var info_Image = GameObjectUtils.GetOrSet<Image> (infoObject);
			var info_Button = GameObjectUtils.GetOrSet<Button> (infoObject);
			var info_RectTransform = GameObjectUtils.GetOrSet<RectTransform> (infoObject);

			var bestStuffIndicatorObject = new GameObject ("bestStuff");
			bestStuffIndicatorObject.layer = 5;
			bestStuffIndicatorObject.transform.parent = this.gameobject.transform;
			var bestStuffIndicator_CanvasRenderer = GameObjectUtils.GetOrSet<CanvasRenderer> (bestStuffIndicatorObject);
			var bestStuffIndicator_Image = GameObjectUtils.GetOrSet<Image> (bestStuffIndicatorObject);
			// Each of the three badge roots gets a CanvasGroup, configured in the second pass so
			// the badge does not catch input.
			var bestStuffIndicator_CanvasGroup = GameObjectUtils.GetOrSet<CanvasGroup> (bestStuffIndicatorObject);
			var bestStuffIndicator_RectTransform = GameObjectUtils.GetOrSet<RectTransform> (bestStuffIndicatorObject);

			// The three badge captions are all named "Text" and differ only by their parent
			// object.
			var bestStuffIndicatorLableObject = new GameObject ("Text");
			bestStuffIndicatorLableObject.layer = 5;
			bestStuffIndicatorLableObject.transform.parent = bestStuffIndicatorObject.transform;
			var bestStuffIndicatorLable_CanvasRenderer = GameObjectUtils.GetOrSet<CanvasRenderer> (bestStuffIndicatorLableObject);
			var bestStuffIndicatorLable_Text = GameObjectUtils.GetOrSet<Text> (bestStuffIndicatorLableObject);
			var bestStuffIndicatorLable_RectTransform = GameObjectUtils.GetOrSet<RectTransform> (bestStuffIndicatorLableObject);

			var saleIndicatorObject = new GameObject ("sale");
			saleIndicatorObject.layer = 5;
			saleIndicatorObject.transform.parent = this.gameobject.transform;
			var saleIndicator_CanvasRenderer = GameObjectUtils.GetOrSet<CanvasRenderer> (saleIndicatorObject);
			var saleIndicator_Image = GameObjectUtils.GetOrSet<Image> (saleIndicatorObject);
			var saleIndicator_CanvasGroup = GameObjectUtils.GetOrSet<CanvasGroup> (saleIndicatorObject);
			var saleIndicator_RectTransform = GameObjectUtils.GetOrSet<RectTransform> (saleIndicatorObject);

			var saleIndicatorLableObject = new GameObject ("Text");
			saleIndicatorLableObject.layer = 5;
			saleIndicatorLableObject.transform.parent = saleIndicatorObject.transform;
			var saleIndicatorLable_CanvasRenderer = GameObjectUtils.GetOrSet<CanvasRenderer> (saleIndicatorLableObject);
			var saleIndicatorLable_Text = GameObjectUtils.GetOrSet<Text> (saleIndicatorLableObject);
			var saleIndicatorLable_RectTransform = GameObjectUtils.GetOrSet<RectTransform> (saleIndicatorLableObject);

			var actionIndicatorObject = new GameObject ("action");
			actionIndicatorObject.layer = 5;
			actionIndicatorObject.transform.parent = this.gameobject.transform;
			var actionIndicator_CanvasRenderer = GameObjectUtils.GetOrSet<CanvasRenderer> (actionIndicatorObject);
			var actionIndicator_Image = GameObjectUtils.GetOrSet<Image> (actionIndicatorObject);
			var actionIndicator_CanvasGroup = GameObjectUtils.GetOrSet<CanvasGroup> (actionIndicatorObject);
			var actionIndicator_RectTransform = GameObjectUtils.GetOrSet<RectTransform> (actionIndicatorObject);

			var actionIndicatorLableObject = new GameObject ("Text");
			actionIndicatorLableObject.layer = 5;
			actionIndicatorLableObject.transform.parent = actionIndicatorObject.transform;
			var actionIndicatorLable_CanvasRenderer = GameObjectUtils.GetOrSet<CanvasRenderer> (actionIndicatorLableObject);
			var actionIndicatorLable_Text = GameObjectUtils.GetOrSet<Text> (actionIndicatorLableObject);
			var actionIndicatorLable_RectTransform = GameObjectUtils.GetOrSet<RectTransform> (actionIndicatorLableObject);

			var itemIdObject = new GameObject ("itemId");
			itemIdObject.layer = 5;
			itemIdObject.transform.parent = gameobject.transform;
			var itemId_CanvasRenderer = GameObjectUtils.GetOrSet<CanvasRenderer> (itemIdObject);
			var itemId_Text = GameObjectUtils.GetOrSet<Text> (itemIdObject);
			var itemId_RectTransform = GameObjectUtils.GetOrSet<RectTransform> (itemIdObject);

			// The three badge fields get the badges' RectTransforms, not their GameObjects or Text
			// components. Of the badge captions, only the sale Text goes to the view model
			// (m_saleText); the best-stuff and action captions are not handed over.
			viewModel.m_buyButton = buyButton_Button;
			// m_icon receives the picture's Image. The picture's Button itself is not stored in
			// the view model.
			viewModel.m_icon = icon_Image;
			viewModel.m_priceIcom = moneyIcon_Image;
			viewModel.m_infoButton = info_Button;
			viewModel.m_actionLable = actionIndicator_RectTransform;
			viewModel.m_bestStuffLable = bestStuffIndicator_RectTransform;
			viewModel.m_saleLable = saleIndicator_RectTransform;
			viewModel.m_saleText = saleIndicatorLable_Text;
			viewModel.m_itemId = itemId_Text;
			// targetGraphic is the Graphic that the ColorTint transition recolors, so each button
			// tints its own Image using the ColorBlock set in the second pass.
			buyButton_Button.targetGraphic = buyButton_Image;
			buyButton_Button.image = buyButton_Image;
			icon_Button.targetGraphic = icon_Image;
			icon_Button.image = icon_Image;
			info_Button.targetGraphic = info_Image;
			info_Button.image = info_Image;

			root_CanvasRenderer.isMask = false;

			// m_bought holds only the checkmark object, not its BuySuccess parent that carries the
			// caption text.
			viewModel.m_bought = successIconObject;
			// Shader.Find returns null when no shader with that name is loaded or included in the
			// build, so m_colorizeShader can end up null.
			viewModel.m_colorizeShader = Shader.Find ("Fancy/ColorizeBlendVertexColor");
			viewModel.m_bShiwPriceToOnButton = true;

			// Pivot and anchors both sit at the top center of the parent. The later assignments
			// win: sizeDelta (370, 422) and anchoredPosition (100.48, -548.97) fix the rectangle.
			// The offsets written before them agree with it: offsetMin = (100.48 - 0.5*370,
			// -548.97 - 422) = (-84.52, -970.97) and offsetMax = (100.48 + 185, -548.97) =
			// (285.48, -548.97). When editing, change all of these together, or the last write
			// decides.
			root_RectTransform.pivot = new Vector2 (0.5f, 1);
			root_RectTransform.anchorMax = new Vector2 (0.5f, 1);
			root_RectTransform.anchorMin = new Vector2 (0.5f, 1);
			root_RectTransform.offsetMax = new Vector2 (285.48f, -548.97f);
			root_RectTransform.offsetMin = new Vector2 (-84.52f, -970.97f);
			root_RectTransform.sizeDelta = new Vector2 (370, 422);
			root_RectTransform.anchoredPosition = new Vector2 (100.48f, -548.97f);
			root_RectTransform.anchoredPosition3D = new Vector3 (100.48f, -548.97f, 0);
			root_RectTransform.localScale = new Vector3 (1, 1, 1);

			//	Фоновая картинка элемента
			var background_itemCanvasRenderer = GameObjectUtils.GetOrSet<CanvasRenderer> (backgroundObject);
			// Anchors from 0 to 1 with zero offsets stretch the background over the whole 370 by
			// 422 card, and it follows any later size change of the root.
			background_itemCanvasRenderer.isMask = false;
			var background_itemImage = GameObjectUtils.GetOrSet<Image> (backgroundObject);
			background_itemImage.sprite = GetSprite (MainGuiHdAtlas.BankItemPlaqueShortHd);
			// A Simple image with preserveAspect false stretches the plaque sprite to fill the
			// rectangle. The fill* settings only act when the type is Image.Type.Filled, so on
			// this and every other Simple or Sliced image here they change nothing.
			background_itemImage.type = Image.Type.Simple;
			background_itemImage.preserveAspect = false;
			background_itemImage.fillCenter = true;
			background_itemImage.fillMethod = Image.FillMethod.Radial360;
			background_itemImage.fillAmount = 1;
			background_itemImage.fillClockwise = true;
			background_itemImage.fillOrigin = 0;
			background_itemImage.eventAlphaThreshold = 1;
			background_itemImage.maskable = true;
			background_itemImage.useGUILayout = true;
			var background_itemRectTransform = GameObjectUtils.GetOrSet<RectTransform> (backgroundObject);
			background_itemRectTransform.pivot = new Vector2 (0.5f, 0.5f);
			background_itemRectTransform.anchorMax = new Vector2 (1, 1);
			background_itemRectTransform.anchorMin = new Vector2 (0, 0);
			background_itemRectTransform.offsetMax = new Vector2 (0, 0);
			background_itemRectTransform.offsetMin = new Vector2 (0, 0);
			background_itemRectTransform.sizeDelta = new Vector2 (0, 0);
			background_itemRectTransform.anchoredPosition = new Vector2 (0, 0);
			background_itemRectTransform.anchoredPosition3D = new Vector3 (0, 0, 0);
			background_itemRectTransform.localScale = new Vector3 (1, 1, 1);


			//	Индикатор того, что элемент куплен
			var BuySuccess_BtnCanvasRenderer = GameObjectUtils.GetOrSet<CanvasRenderer> (BuySuccessObject);
			BuySuccess_BtnCanvasRenderer.isMask = false;
			var BuySuccess_BtnText = GameObjectUtils.GetOrSet<Text> (BuySuccessObject);
			// Every caption except itemId loads this same bold font asset through LoadAsset.
			BuySuccess_BtnText.font = this.LoadAsset<Font> ("fonts/Ubuntu-B");
			BuySuccess_BtnText.text = "Куплено!";
			BuySuccess_BtnText.supportRichText = true;
			// Best fit is off, so resizeTextMinSize and resizeTextMaxSize (10 to 40) are not used.
			// fontSize 50 applies as set even though it is above that maximum.
			BuySuccess_BtnText.resizeTextForBestFit = false;
			BuySuccess_BtnText.resizeTextMinSize = 10;
			BuySuccess_BtnText.resizeTextMaxSize = 40;
			BuySuccess_BtnText.alignment = TextAnchor.MiddleLeft;
			BuySuccess_BtnText.fontSize = 50;
			BuySuccess_BtnText.horizontalOverflow = HorizontalWrapMode.Wrap;
			// Text wraps at the 328.1 width, and any lines that fall below the 70-unit height are
			// dropped rather than drawn outside the box.
			BuySuccess_BtnText.verticalOverflow = VerticalWrapMode.Truncate;
			BuySuccess_BtnText.lineSpacing = 1;
			BuySuccess_BtnText.fontStyle = FontStyle.Normal;
			BuySuccess_BtnText.maskable = true;
			BuySuccess_BtnText.useGUILayout = true;
			var BuySuccess_BtnShadow = GameObjectUtils.GetOrSet<Outline> (BuySuccessObject);
			// A black outline at half alpha, offset (2, -2). With useGraphicAlpha set, the
			// outline's alpha is multiplied by the text's alpha, so fading the text fades the
			// outline too.
			BuySuccess_BtnShadow.effectColor = new Color (0, 0, 0, 0.5f);
			BuySuccess_BtnShadow.effectDistance = new Vector2 (2, -2);
			BuySuccess_BtnShadow.useGraphicAlpha = true;
			BuySuccess_BtnShadow.useGUILayout = true;
			var BuySuccess_BtnRectTransform = GameObjectUtils.GetOrSet<RectTransform> (BuySuccessObject);
			// Pivot at bottom-left and anchor at the card center, so anchoredPosition (-156.53,
			// -198.09) is the bottom-left corner, and adding the size (328.1, 70) gives the
			// top-right corner (171.57, -128.09). The card's half-height is 211, so the caption
			// spans 12.91 to 82.91 above the card bottom. That lies inside the buy button's band
			// of 12.89 to 97.05.
			BuySuccess_BtnRectTransform.pivot = new Vector2 (0, 0);
			BuySuccess_BtnRectTransform.anchorMax = new Vector2 (0.5f, 0.5f);
			BuySuccess_BtnRectTransform.anchorMin = new Vector2 (0.5f, 0.5f);
			BuySuccess_BtnRectTransform.offsetMax = new Vector2 (171.5741f, -128.0899f);
			BuySuccess_BtnRectTransform.offsetMin = new Vector2 (-156.5259f, -198.0899f);
			BuySuccess_BtnRectTransform.sizeDelta = new Vector2 (328.1f, 70f);
			BuySuccess_BtnRectTransform.anchoredPosition = new Vector2 (-156.5259f, -198.0899f);
			BuySuccess_BtnRectTransform.anchoredPosition3D = new Vector3 (-156.5259f, -198.0899f, 0);
			BuySuccess_BtnRectTransform.localScale = new Vector3 (1, 1, 1);

			var successIcon_itemCanvasRenderer = GameObjectUtils.GetOrSet<CanvasRenderer> (successIconObject);
			successIcon_itemCanvasRenderer.isMask = false;
			var successIcon_itemImage = GameObjectUtils.GetOrSet<Image> (successIconObject);
			successIcon_itemImage.sprite = GetSprite (MainGuiHdAtlas.ShopCheckmarkHd);
			successIcon_itemImage.type = Image.Type.Simple;
			// preserveAspect keeps the checkmark's proportions inside its 80 by 80 square.
			successIcon_itemImage.preserveAspect = true;
			successIcon_itemImage.fillCenter = true;
			successIcon_itemImage.fillMethod = Image.FillMethod.Radial360;
			successIcon_itemImage.fillAmount = 1;
			successIcon_itemImage.fillClockwise = true;
			successIcon_itemImage.fillOrigin = 0;
			successIcon_itemImage.eventAlphaThreshold = 1;
			successIcon_itemImage.maskable = true;
			successIcon_itemImage.useGUILayout = true;
			var successIcon_itemRectTransform = GameObjectUtils.GetOrSet<RectTransform> (successIconObject);
			// Anchored to the caption's right middle. The icon's center is 42.31 left of that
			// edge, giving x from -82.31 to -2.31. The y value of -4.5776E-05 is effectively zero,
			// so the icon is vertically centered on the caption.
			successIcon_itemRectTransform.pivot = new Vector2 (0.5f, 0.5f);
			successIcon_itemRectTransform.anchorMax = new Vector2 (1, 0.5f);
			successIcon_itemRectTransform.anchorMin = new Vector2 (1, 0.5f);
			successIcon_itemRectTransform.offsetMax = new Vector2 (-2.310001f, 39.99995f);
			successIcon_itemRectTransform.offsetMin = new Vector2 (-82.31f, -40.00005f);
			successIcon_itemRectTransform.sizeDelta = new Vector2 (80, 80);
			successIcon_itemRectTransform.anchoredPosition = new Vector2 (-42.31f, -4.5776E-05f);
			successIcon_itemRectTransform.anchoredPosition3D = new Vector3 (-42.31f, -4.5776E-05f, 0);
			successIcon_itemRectTransform.localScale = new Vector3 (1, 1, 1);

			//	Кнопка покупки
			var buyBtnButton_itemCanvasRenderer = GameObjectUtils.GetOrSet<CanvasRenderer> (buyButonObject);
			buyBtnButton_itemCanvasRenderer.isMask = false;
			var buyBtnButton_itemButton = GameObjectUtils.GetOrSet<Button> (buyButonObject);
			buyBtnButton_itemButton.transition = Selectable.Transition.ColorTint;
			// The tint applied is the chosen color multiplied by colorMultiplier. Normal becomes
			// 0.502*2 ≈ 1.0 in every channel, which shows the sprite untinted and fully opaque.
			// Highlighted gives the same color as normal. Pressed becomes 0.345*2 ≈ 0.69 gray, and
			// disabled becomes 0.251*2 ≈ 0.50 gray at alpha ≈ 1.0.
			buyBtnButton_itemButton.colors = new ColorBlock () {
				disabledColor = new Color (0.2509804f, 0.2509804f, 0.2509804f, 0.5019608f),
				highlightedColor = new Color (0.5019608f, 0.5019608f, 0.5019608f, 0.6980392f),
				normalColor = new Color (0.5019608f, 0.5019608f, 0.5019608f, 0.5019608f),
				pressedColor = new Color (0.345098f, 0.345098f, 0.345098f, 0.6980392f),
				colorMultiplier = 2
			};
			buyBtnButton_itemButton.interactable = true;
			buyBtnButton_itemButton.useGUILayout = true;
			var buyBtnButton_itemImage = GameObjectUtils.GetOrSet<Image> (buyButonObject);
			buyBtnButton_itemImage.sprite = GetSprite (MainGuiHdAtlas.ShopButtonGreen3SliceHd);
			// Sliced keeps the sprite's border areas unscaled and stretches only the middle to the
			// 330.8 by 84.16 button.
			buyBtnButton_itemImage.type = Image.Type.Sliced;
			buyBtnButton_itemImage.preserveAspect = false;
			buyBtnButton_itemImage.fillCenter = true;
			buyBtnButton_itemImage.fillMethod = Image.FillMethod.Radial360;
			buyBtnButton_itemImage.fillAmount = 1;
			buyBtnButton_itemImage.fillClockwise = true;
			buyBtnButton_itemImage.fillOrigin = 0;
			buyBtnButton_itemImage.eventAlphaThreshold = 1;
			buyBtnButton_itemImage.maskable = true;
			buyBtnButton_itemImage.useGUILayout = true;
			var buyBtnButton_itemHorizontalLayoutGroup = GameObjectUtils.GetOrSet<HorizontalLayoutGroup> (buyButonObject);
			// Children are placed left to right after 20 units of left padding, with no spacing
			// and no forced expansion, and the row is centered. The group drives the children's
			// positions during layout, so the RectTransform values set on price and moneyIcon
			// below are only starting values.
			buyBtnButton_itemHorizontalLayoutGroup.spacing = 0;
			buyBtnButton_itemHorizontalLayoutGroup.childForceExpandWidth = false;
			buyBtnButton_itemHorizontalLayoutGroup.childForceExpandHeight = false;
			buyBtnButton_itemHorizontalLayoutGroup.padding = new RectOffset { left = 20 };
			buyBtnButton_itemHorizontalLayoutGroup.childAlignment = TextAnchor.MiddleCenter;
			buyBtnButton_itemHorizontalLayoutGroup.useGUILayout = true;
			var buyBtnButton_itemRectTransform = GameObjectUtils.GetOrSet<RectTransform> (buyButonObject);
			// Anchored to the card's bottom center with a centered pivot. A center 54.97 above the
			// bottom and a height of 84.16 give a vertical span of 12.89 to 97.05; the width spans
			// ±165.4 around the center.
			buyBtnButton_itemRectTransform.pivot = new Vector2 (0.5f, 0.5f);
			buyBtnButton_itemRectTransform.anchorMax = new Vector2 (0.5f, 0);
			buyBtnButton_itemRectTransform.anchorMin = new Vector2 (0.5f, 0);
			buyBtnButton_itemRectTransform.offsetMax = new Vector2 (165.4f, 97.05f);
			buyBtnButton_itemRectTransform.offsetMin = new Vector2 (-165.4f, 12.89f);
			buyBtnButton_itemRectTransform.sizeDelta = new Vector2 (330.8f, 84.16f);
			buyBtnButton_itemRectTransform.anchoredPosition = new Vector2 (0, 54.97f);
			buyBtnButton_itemRectTransform.anchoredPosition3D = new Vector3 (0, 54.97f, 0);
			buyBtnButton_itemRectTransform.localScale = new Vector3 (1, 1, 1);

			var price_itemCanvasRenderer = GameObjectUtils.GetOrSet<CanvasRenderer> (priceObject);
			price_itemCanvasRenderer.isMask = false;
			var price_itemText = GameObjectUtils.GetOrSet<Text> (priceObject);
			price_itemText.font = this.LoadAsset<Font> ("fonts/Ubuntu-B");
			// "300" is placeholder text. MiddleRight alignment pushes the number against the money
			// icon that follows it in the row.
			price_itemText.text = "300";
			price_itemText.supportRichText = true;
			price_itemText.resizeTextForBestFit = false;
			price_itemText.resizeTextMinSize = 10;
			price_itemText.resizeTextMaxSize = 40;
			price_itemText.alignment = TextAnchor.MiddleRight;
			price_itemText.fontSize = 40;
			price_itemText.horizontalOverflow = HorizontalWrapMode.Wrap;
			price_itemText.verticalOverflow = VerticalWrapMode.Truncate;
			price_itemText.lineSpacing = 1;
			price_itemText.fontStyle = FontStyle.Normal;
			price_itemText.maskable = true;
			price_itemText.useGUILayout = true;
			var price_itemShadow = GameObjectUtils.GetOrSet<Outline> (priceObject);
			price_itemShadow.effectColor = new Color (0, 0, 0, 0.5f);
			price_itemShadow.effectDistance = new Vector2 (2, -2);
			price_itemShadow.useGraphicAlpha = true;
			price_itemShadow.useGUILayout = true;
			var price_itemRectTransform = GameObjectUtils.GetOrSet<RectTransform> (priceObject);
			// The box is 62.03 by 44.31 with its center 42.08 below the button's top. That is
			// exactly half of the 84.16 button height, so the price sits on the button's vertical
			// middle, as the money icon does.
			price_itemRectTransform.pivot = new Vector2 (0.5f, 0.5f);
			price_itemRectTransform.anchorMax = new Vector2 (0, 1);
			price_itemRectTransform.anchorMin = new Vector2 (0, 1);
			price_itemRectTransform.offsetMax = new Vector2 (239.8f, -19.92616f);
			price_itemRectTransform.offsetMin = new Vector2 (177.7692f, -64.23385f);
			price_itemRectTransform.sizeDelta = new Vector2 (62.03077f, 44.30769f);
			price_itemRectTransform.anchoredPosition = new Vector2 (208.7846f, -42.08f);
			price_itemRectTransform.anchoredPosition3D = new Vector3 (208.7846f, -42.08f, 0);
			price_itemRectTransform.localScale = new Vector3 (1, 1, 1);

			//	Картинка
			var moneyIcon_itemCanvasRenderer = GameObjectUtils.GetOrSet<CanvasRenderer> (moneyIconObject);
			moneyIcon_itemCanvasRenderer.isMask = false;
			var moneyIcon_itemImage = GameObjectUtils.GetOrSet<Image> (moneyIconObject);
			moneyIcon_itemImage.type = Image.Type.Simple;
			moneyIcon_itemImage.preserveAspect = false;
			moneyIcon_itemImage.fillCenter = true;
			moneyIcon_itemImage.fillMethod = Image.FillMethod.Radial360;
			moneyIcon_itemImage.fillAmount = 1;
			moneyIcon_itemImage.fillClockwise = true;
			moneyIcon_itemImage.fillOrigin = 0;
			moneyIcon_itemImage.eventAlphaThreshold = 1;
			moneyIcon_itemImage.maskable = true;
			moneyIcon_itemImage.useGUILayout = true;
			var moneyIcon_itemLayoutElement = GameObjectUtils.GetOrSet<LayoutElement> (moneyIconObject);
			// A value of -1 leaves a LayoutElement size unset, so only the preferred 86 by 80
			// reaches the layout group. This is why the icon's rectangle below is 86 by 80.
			moneyIcon_itemLayoutElement.ignoreLayout = false;
			moneyIcon_itemLayoutElement.minWidth = -1;
			moneyIcon_itemLayoutElement.minHeight = -1;
			moneyIcon_itemLayoutElement.preferredWidth = 86;
			moneyIcon_itemLayoutElement.preferredHeight = 80;
			moneyIcon_itemLayoutElement.flexibleWidth = -1;
			moneyIcon_itemLayoutElement.flexibleHeight = -1;
			moneyIcon_itemLayoutElement.useGUILayout = true;
			var moneyIcon_itemRectTransform = GameObjectUtils.GetOrSet<RectTransform> (moneyIconObject);
			// The icon spans x from 244.8 to 330.8, so its right edge meets the button's right
			// edge at its 330.8 width. Its center is at y -42.08, the button's vertical middle.
			moneyIcon_itemRectTransform.pivot = new Vector2 (0.5f, 0.5f);
			moneyIcon_itemRectTransform.anchorMax = new Vector2 (0, 1);
			moneyIcon_itemRectTransform.anchorMin = new Vector2 (0, 1);
			moneyIcon_itemRectTransform.offsetMax = new Vector2 (330.8f, -2.080002f);
			moneyIcon_itemRectTransform.offsetMin = new Vector2 (244.8f, -82.08f);
			moneyIcon_itemRectTransform.sizeDelta = new Vector2 (86, 80);
			moneyIcon_itemRectTransform.anchoredPosition = new Vector2 (287.8f, -42.08f);
			moneyIcon_itemRectTransform.anchoredPosition3D = new Vector3 (287.8f, -42.08f, 0);
			moneyIcon_itemRectTransform.localScale = new Vector3 (1, 1, 1);

			//	Кнопка с информацией о смебели
			var icon_itemCanvasRenderer = GameObjectUtils.GetOrSet<CanvasRenderer> (iconObject);
			icon_itemCanvasRenderer.isMask = false;
			var icon_itemButton = GameObjectUtils.GetOrSet<Button> (iconObject);
			icon_itemButton.transition = Selectable.Transition.ColorTint;
			// This ColorBlock matches the buy button's, so the picture gets the same ≈1.0, 0.69
			// and 0.50 tints for normal, pressed and disabled.
			icon_itemButton.colors = new ColorBlock () {
				disabledColor = new Color (0.2509804f, 0.2509804f, 0.2509804f, 0.5019608f),
				highlightedColor = new Color (0.5019608f, 0.5019608f, 0.5019608f, 0.6980392f),
				normalColor = new Color (0.5019608f, 0.5019608f, 0.5019608f, 0.5019608f),
				pressedColor = new Color (0.345098f, 0.345098f, 0.345098f, 0.6980392f),
				colorMultiplier = 2
			};
			icon_itemButton.interactable = true;
			icon_itemButton.useGUILayout = true;
			var icon_itemImage = GameObjectUtils.GetOrSet<Image> (iconObject);
			// Simple with preserveAspect false stretches whatever sprite is assigned to the full
			// 308.9 by 284.7 box.
			icon_itemImage.type = Image.Type.Simple;
			icon_itemImage.preserveAspect = false;
			icon_itemImage.fillCenter = true;
			icon_itemImage.fillMethod = Image.FillMethod.Radial360;
			icon_itemImage.fillAmount = 1;
			icon_itemImage.fillClockwise = true;
			icon_itemImage.fillOrigin = 0;
			icon_itemImage.eventAlphaThreshold = 1;
			icon_itemImage.maskable = true;
			icon_itemImage.useGUILayout = true;
			var icon_itemRectTransform = GameObjectUtils.GetOrSet<RectTransform> (iconObject);
			// Centered on the card and raised 42.804 units, so y runs from -99.546 to 185.154.
			// That leaves 211 - 185.154 = 25.85 below the card top, and puts the bottom 111.45
			// above the card bottom, which clears the buy button's top at 97.05 by about 14.4.
			icon_itemRectTransform.pivot = new Vector2 (0.5f, 0.5f);
			icon_itemRectTransform.anchorMax = new Vector2 (0.5f, 0.5f);
			icon_itemRectTransform.anchorMin = new Vector2 (0.5f, 0.5f);
			icon_itemRectTransform.offsetMax = new Vector2 (154.45f, 185.154f);
			icon_itemRectTransform.offsetMin = new Vector2 (-154.45f, -99.54601f);
			icon_itemRectTransform.sizeDelta = new Vector2 (308.9f, 284.7f);
			icon_itemRectTransform.anchoredPosition = new Vector2 (0, 42.80399f);
			icon_itemRectTransform.anchoredPosition3D = new Vector3 (0, 42.80399f, 0);
			icon_itemRectTransform.localScale = new Vector3 (1, 1, 1);

			var info_itemCanvasRenderer = GameObjectUtils.GetOrSet<CanvasRenderer> (infoObject);
			info_itemCanvasRenderer.isMask = false;
			var info_itemImage = GameObjectUtils.GetOrSet<Image> (infoObject);
			info_itemImage.sprite = GetSprite (MainGuiHdAtlas.ProfileInfoHd);
			info_itemImage.type = Image.Type.Simple;
			info_itemImage.preserveAspect = false;
			info_itemImage.fillCenter = true;
			info_itemImage.fillMethod = Image.FillMethod.Radial360;
			info_itemImage.fillAmount = 1;
			info_itemImage.fillClockwise = true;
			info_itemImage.fillOrigin = 0;
			info_itemImage.eventAlphaThreshold = 1;
			info_itemImage.maskable = true;
			info_itemImage.useGUILayout = true;
			var info_itemButton = GameObjectUtils.GetOrSet<Button> (infoObject);
			info_itemButton.transition = Selectable.Transition.ColorTint;
			// The only difference from the other two ColorBlocks is normalColor alpha 1 instead of
			// 0.5019608.
			info_itemButton.colors = new ColorBlock () {
				disabledColor = new Color (0.2509804f, 0.2509804f, 0.2509804f, 0.5019608f),
				highlightedColor = new Color (0.5019608f, 0.5019608f, 0.5019608f, 0.6980392f),
				normalColor = new Color (0.5019608f, 0.5019608f, 0.5019608f, 1),
				pressedColor = new Color (0.345098f, 0.345098f, 0.345098f, 0.6980392f),
				colorMultiplier = 2
			};
			info_itemButton.interactable = true;
			info_itemButton.useGUILayout = true;
			var info_itemRectTransform = GameObjectUtils.GetOrSet<RectTransform> (infoObject);
			// Anchored to the card's top-right corner: an 80 by 80 box centered at (-55, -57) sits
			// 15 units from the right edge and 17 from the top.
			info_itemRectTransform.pivot = new Vector2 (0.5f, 0.5f);
			info_itemRectTransform.anchorMax = new Vector2 (1, 1);
			info_itemRectTransform.anchorMin = new Vector2 (1, 1);
			info_itemRectTransform.offsetMax = new Vector2 (-15, -17);
			info_itemRectTransform.offsetMin = new Vector2 (-95, -97);
			info_itemRectTransform.sizeDelta = new Vector2 (80, 80);
			info_itemRectTransform.anchoredPosition = new Vector2 (-55, -57);
			info_itemRectTransform.anchoredPosition3D = new Vector3 (-55, -57, 0);
			info_itemRectTransform.localScale = new Vector3 (1, 1, 1);

			//	Индикатор
			bestStuffIndicatorObject.SetActive (false);
			var bestStuffIndicator_itemCanvasRenderer = GameObjectUtils.GetOrSet<CanvasRenderer> (bestStuffIndicatorObject);
			bestStuffIndicator_itemCanvasRenderer.isMask = false;
			var bestStuffIndicator_itemImage = GameObjectUtils.GetOrSet<Image> (bestStuffIndicatorObject);
			bestStuffIndicator_itemImage.sprite = GetSprite (MainGuiHdAtlas.BadgeRibbonGreenHd);
			bestStuffIndicator_itemImage.type = Image.Type.Simple;
			bestStuffIndicator_itemImage.preserveAspect = true;
			bestStuffIndicator_itemImage.fillCenter = true;
			bestStuffIndicator_itemImage.fillMethod = Image.FillMethod.Radial360;
			bestStuffIndicator_itemImage.fillAmount = 1;
			bestStuffIndicator_itemImage.fillClockwise = true;
			bestStuffIndicator_itemImage.fillOrigin = 0;
			bestStuffIndicator_itemImage.eventAlphaThreshold = 1;
			bestStuffIndicator_itemImage.maskable = true;
			bestStuffIndicator_itemImage.useGUILayout = true;
			// With blocksRaycasts and interactable off, the badge catches no input. Taps on it
			// pass through to what lies beneath, such as the picture, which overlaps this top-left
			// corner.
			var bestStuffIndicator_itemCanvasGroup = GameObjectUtils.GetOrSet<CanvasGroup> (bestStuffIndicatorObject);
			bestStuffIndicator_itemCanvasGroup.alpha = 1;
			bestStuffIndicator_itemCanvasGroup.interactable = false;
			bestStuffIndicator_itemCanvasGroup.blocksRaycasts = false;
			bestStuffIndicator_itemCanvasGroup.ignoreParentGroups = false;
			var bestStuffIndicator_itemRectTransform = GameObjectUtils.GetOrSet<RectTransform> (bestStuffIndicatorObject);
			// Anchored to the card's top-left corner: a 260 by 200 box centered at (130, -74)
			// covers x from 0 to 260 and y from -174 to 26, so it sticks out 26 units above the
			// card's top edge.
			bestStuffIndicator_itemRectTransform.pivot = new Vector2 (0.5f, 0.5f);
			bestStuffIndicator_itemRectTransform.anchorMax = new Vector2 (0, 1);
			bestStuffIndicator_itemRectTransform.anchorMin = new Vector2 (0, 1);
			bestStuffIndicator_itemRectTransform.offsetMax = new Vector2 (260, 26);
			bestStuffIndicator_itemRectTransform.offsetMin = new Vector2 (0, -174);
			bestStuffIndicator_itemRectTransform.sizeDelta = new Vector2 (260, 200);
			bestStuffIndicator_itemRectTransform.anchoredPosition = new Vector2 (130, -74);
			bestStuffIndicator_itemRectTransform.anchoredPosition3D = new Vector3 (130, -74, 0);
			bestStuffIndicator_itemRectTransform.localScale = new Vector3 (1, 1, 1);

			//	Подпись
			var bestStuffIndicatorLable_itemCanvasRenderer = GameObjectUtils.GetOrSet<CanvasRenderer> (bestStuffIndicatorLableObject);
			bestStuffIndicatorLable_itemCanvasRenderer.isMask = false;
			var bestStuffIndicatorLable_itemText = GameObjectUtils.GetOrSet<Text> (bestStuffIndicatorLableObject);
			bestStuffIndicatorLable_itemText.font = this.LoadAsset<Font> ("fonts/Ubuntu-B");
			bestStuffIndicatorLable_itemText.text = "Лучшая покупка!";
			bestStuffIndicatorLable_itemText.supportRichText = true;
			bestStuffIndicatorLable_itemText.resizeTextForBestFit = false;
			bestStuffIndicatorLable_itemText.resizeTextMinSize = 10;
			bestStuffIndicatorLable_itemText.resizeTextMaxSize = 40;
			bestStuffIndicatorLable_itemText.alignment = TextAnchor.MiddleCenter;
			bestStuffIndicatorLable_itemText.fontSize = 23;
			bestStuffIndicatorLable_itemText.horizontalOverflow = HorizontalWrapMode.Wrap;
			bestStuffIndicatorLable_itemText.verticalOverflow = VerticalWrapMode.Truncate;
			bestStuffIndicatorLable_itemText.lineSpacing = 1;
			bestStuffIndicatorLable_itemText.fontStyle = FontStyle.Normal;
			bestStuffIndicatorLable_itemText.maskable = true;
			bestStuffIndicatorLable_itemText.useGUILayout = true;
			var bestStuffIndicatorLable_itemRectTransform = GameObjectUtils.GetOrSet<RectTransform> (bestStuffIndicatorLableObject);
			// The caption box is 400 wide, wider than the 260 badge, and is centered at (-36.179,
			// 15.101) from the badge center.
			bestStuffIndicatorLable_itemRectTransform.pivot = new Vector2 (0.5f, 0.5f);
			bestStuffIndicatorLable_itemRectTransform.anchorMax = new Vector2 (0.5f, 0.5f);
			bestStuffIndicatorLable_itemRectTransform.anchorMin = new Vector2 (0.5f, 0.5f);
			bestStuffIndicatorLable_itemRectTransform.offsetMax = new Vector2 (163.821f, 40.101f);
			bestStuffIndicatorLable_itemRectTransform.offsetMin = new Vector2 (-236.179f, -9.899f);
			bestStuffIndicatorLable_itemRectTransform.sizeDelta = new Vector2 (400, 50);
			bestStuffIndicatorLable_itemRectTransform.anchoredPosition = new Vector2 (-36.179f, 15.101f);
			bestStuffIndicatorLable_itemRectTransform.anchoredPosition3D = new Vector3 (-36.179f, 15.101f, 0);
			// The quaternion (0, 0, 0.2588191, 0.9659259) is (0, 0, sin 15°, cos 15°), which is a
			// 30° rotation about Z, so the caption is tilted.
			bestStuffIndicatorLable_itemRectTransform.localRotation = new Quaternion (0, 0, 0.2588191f, 0.9659259f);
			bestStuffIndicatorLable_itemRectTransform.localScale = new Vector3 (1, 1, 1);

			//	Индикатор
			saleIndicatorObject.SetActive (false);
			var saleIndicator_itemCanvasRenderer = GameObjectUtils.GetOrSet<CanvasRenderer> (saleIndicatorObject);
			saleIndicator_itemCanvasRenderer.isMask = false;
			var saleIndicator_itemImage = GameObjectUtils.GetOrSet<Image> (saleIndicatorObject);
			saleIndicator_itemImage.sprite = GetSprite (MainGuiHdAtlas.BadgeStarOrangeHd);
			saleIndicator_itemImage.type = Image.Type.Simple;
			saleIndicator_itemImage.preserveAspect = false;
			saleIndicator_itemImage.fillCenter = true;
			saleIndicator_itemImage.fillMethod = Image.FillMethod.Radial360;
			saleIndicator_itemImage.fillAmount = 1;
			saleIndicator_itemImage.fillClockwise = true;
			saleIndicator_itemImage.fillOrigin = 0;
			saleIndicator_itemImage.eventAlphaThreshold = 1;
			saleIndicator_itemImage.maskable = true;
			saleIndicator_itemImage.useGUILayout = true;
			var saleIndicator_itemCanvasGroup = GameObjectUtils.GetOrSet<CanvasGroup> (saleIndicatorObject);
			saleIndicator_itemCanvasGroup.alpha = 1;
			saleIndicator_itemCanvasGroup.interactable = false;
			saleIndicator_itemCanvasGroup.blocksRaycasts = false;
			saleIndicator_itemCanvasGroup.ignoreParentGroups = false;
			var saleIndicator_itemRectTransform = GameObjectUtils.GetOrSet<RectTransform> (saleIndicatorObject);
			// Centered on the card and moved right and down: x runs from 44.64 to 174.64. With the
			// card's half-width at 185, the badge's right edge is 10.36 inside the card edge.
			saleIndicator_itemRectTransform.pivot = new Vector2 (0.5f, 0.5f);
			saleIndicator_itemRectTransform.anchorMax = new Vector2 (0.5f, 0.5f);
			saleIndicator_itemRectTransform.anchorMin = new Vector2 (0.5f, 0.5f);
			saleIndicator_itemRectTransform.offsetMax = new Vector2 (174.64f, 40.82f);
			saleIndicator_itemRectTransform.offsetMin = new Vector2 (44.64f, -89.18f);
			saleIndicator_itemRectTransform.sizeDelta = new Vector2 (130, 130);
			saleIndicator_itemRectTransform.anchoredPosition = new Vector2 (109.64f, -24.18f);
			saleIndicator_itemRectTransform.anchoredPosition3D = new Vector3 (109.64f, -24.18f, 0);
			saleIndicator_itemRectTransform.localScale = new Vector3 (1, 1, 1);

			//	Подпись
			var saleIndicatorLable_itemCanvasRenderer = GameObjectUtils.GetOrSet<CanvasRenderer> (saleIndicatorLableObject);
			saleIndicatorLable_itemCanvasRenderer.isMask = false;
			var saleIndicatorLable_itemText = GameObjectUtils.GetOrSet<Text> (saleIndicatorLableObject);
			saleIndicatorLable_itemText.font = this.LoadAsset<Font> ("fonts/Ubuntu-B");
			saleIndicatorLable_itemText.text = "-20%";
			saleIndicatorLable_itemText.supportRichText = true;
			saleIndicatorLable_itemText.resizeTextForBestFit = false;
			saleIndicatorLable_itemText.resizeTextMinSize = 10;
			saleIndicatorLable_itemText.resizeTextMaxSize = 40;
			saleIndicatorLable_itemText.alignment = TextAnchor.MiddleCenter;
			saleIndicatorLable_itemText.fontSize = 45;
			saleIndicatorLable_itemText.horizontalOverflow = HorizontalWrapMode.Wrap;
			saleIndicatorLable_itemText.verticalOverflow = VerticalWrapMode.Truncate;
			saleIndicatorLable_itemText.lineSpacing = 1;
			saleIndicatorLable_itemText.fontStyle = FontStyle.Normal;
			saleIndicatorLable_itemText.maskable = true;
			saleIndicatorLable_itemText.useGUILayout = true;
			var saleIndicatorLable_itemRectTransform = GameObjectUtils.GetOrSet<RectTransform> (saleIndicatorLableObject);
			// The 120 by 120 caption is centered in the 130 by 130 star, leaving 5 units on each
			// side. "-20%" is only the initial text; the view model receives this Text as
			// m_saleText.
			saleIndicatorLable_itemRectTransform.pivot = new Vector2 (0.5f, 0.5f);
			saleIndicatorLable_itemRectTransform.anchorMax = new Vector2 (0.5f, 0.5f);
			saleIndicatorLable_itemRectTransform.anchorMin = new Vector2 (0.5f, 0.5f);
			saleIndicatorLable_itemRectTransform.offsetMax = new Vector2 (60, 60);
			saleIndicatorLable_itemRectTransform.offsetMin = new Vector2 (-60, -60);
			saleIndicatorLable_itemRectTransform.sizeDelta = new Vector2 (120, 120);
			saleIndicatorLable_itemRectTransform.anchoredPosition = new Vector2 (0, 0);
			saleIndicatorLable_itemRectTransform.anchoredPosition3D = new Vector3 (0, 0, 0);
			saleIndicatorLable_itemRectTransform.localScale = new Vector3 (1, 1, 1);

			//	Индикатор
			actionIndicatorObject.SetActive (false);
			var actionIndicator_itemCanvasRenderer = GameObjectUtils.GetOrSet<CanvasRenderer> (actionIndicatorObject);
			actionIndicator_itemCanvasRenderer.isMask = false;
			var actionIndicator_itemImage = GameObjectUtils.GetOrSet<Image> (actionIndicatorObject);
			actionIndicator_itemImage.sprite = GetSprite (MainGuiHdAtlas.BadgeRibbonPurpleHd);
			actionIndicator_itemImage.type = Image.Type.Simple;
			actionIndicator_itemImage.preserveAspect = true;
			actionIndicator_itemImage.fillCenter = true;
			actionIndicator_itemImage.fillMethod = Image.FillMethod.Radial360;
			actionIndicator_itemImage.fillAmount = 1;
			actionIndicator_itemImage.fillClockwise = true;
			actionIndicator_itemImage.fillOrigin = 0;
			actionIndicator_itemImage.eventAlphaThreshold = 1;
			actionIndicator_itemImage.maskable = true;
			actionIndicator_itemImage.useGUILayout = true;
			var actionIndicator_itemCanvasGroup = GameObjectUtils.GetOrSet<CanvasGroup> (actionIndicatorObject);
			actionIndicator_itemCanvasGroup.alpha = 1;
			actionIndicator_itemCanvasGroup.interactable = false;
			actionIndicator_itemCanvasGroup.blocksRaycasts = false;
			actionIndicator_itemCanvasGroup.ignoreParentGroups = false;
			var actionIndicator_itemRectTransform = GameObjectUtils.GetOrSet<RectTransform> (actionIndicatorObject);
			// Same corner and 260 by 200 size as the best-stuff ribbon, but 0.7 higher (y from
			// -173.3 to 26.7), so if both are shown they cover almost the same area.
			actionIndicator_itemRectTransform.pivot = new Vector2 (0.5f, 0.5f);
			actionIndicator_itemRectTransform.anchorMax = new Vector2 (0, 1);
			actionIndicator_itemRectTransform.anchorMin = new Vector2 (0, 1);
			actionIndicator_itemRectTransform.offsetMax = new Vector2 (260, 26.7f);
			actionIndicator_itemRectTransform.offsetMin = new Vector2 (0, -173.3f);
			actionIndicator_itemRectTransform.sizeDelta = new Vector2 (260, 200);
			actionIndicator_itemRectTransform.anchoredPosition = new Vector2 (130, -73.3f);
			actionIndicator_itemRectTransform.anchoredPosition3D = new Vector3 (130, -73.3f, 0);
			actionIndicator_itemRectTransform.localScale = new Vector3 (1, 1, 1);

			//	Подпись
			var actionIndicatorLable_itemCanvasRenderer = GameObjectUtils.GetOrSet<CanvasRenderer> (actionIndicatorLableObject);
			actionIndicatorLable_itemCanvasRenderer.isMask = false;
			var actionIndicatorLable_itemText = GameObjectUtils.GetOrSet<Text> (actionIndicatorLableObject);
			actionIndicatorLable_itemText.font = this.LoadAsset<Font> ("fonts/Ubuntu-B");
			actionIndicatorLable_itemText.text = "Акция!";
			actionIndicatorLable_itemText.supportRichText = true;
			actionIndicatorLable_itemText.resizeTextForBestFit = false;
			actionIndicatorLable_itemText.resizeTextMinSize = 10;
			actionIndicatorLable_itemText.resizeTextMaxSize = 40;
			actionIndicatorLable_itemText.alignment = TextAnchor.MiddleCenter;
			actionIndicatorLable_itemText.fontSize = 37;
			actionIndicatorLable_itemText.horizontalOverflow = HorizontalWrapMode.Wrap;
			actionIndicatorLable_itemText.verticalOverflow = VerticalWrapMode.Truncate;
			actionIndicatorLable_itemText.lineSpacing = 1;
			actionIndicatorLable_itemText.fontStyle = FontStyle.Normal;
			actionIndicatorLable_itemText.maskable = true;
			actionIndicatorLable_itemText.useGUILayout = true;
			var actionIndicatorLable_itemRectTransform = GameObjectUtils.GetOrSet<RectTransform> (actionIndicatorLableObject);
			actionIndicatorLable_itemRectTransform.pivot = new Vector2 (0.5f, 0.5f);
			actionIndicatorLable_itemRectTransform.anchorMax = new Vector2 (0.5f, 0.5f);
			actionIndicatorLable_itemRectTransform.anchorMin = new Vector2 (0.5f, 0.5f);
			actionIndicatorLable_itemRectTransform.offsetMax = new Vector2 (159.234f, 47.31f);
			actionIndicatorLable_itemRectTransform.offsetMin = new Vector2 (-240.766f, -2.690001f);
			actionIndicatorLable_itemRectTransform.sizeDelta = new Vector2 (400, 50);
			actionIndicatorLable_itemRectTransform.anchoredPosition = new Vector2 (-40.766f, 22.31f);
			actionIndicatorLable_itemRectTransform.anchoredPosition3D = new Vector3 (-40.766f, 22.31f, 0);
			// The same 30° tilt as the best-stuff caption, with a larger font size of 37 instead
			// of 23.
			actionIndicatorLable_itemRectTransform.localRotation = new Quaternion (0, 0, 0.2588191f, 0.9659259f);
			actionIndicatorLable_itemRectTransform.localScale = new Vector3 (1, 1, 1);

			//	Id смебели
			itemIdObject.SetActive (false);
			var itemId_itemCanvasRenderer = GameObjectUtils.GetOrSet<CanvasRenderer> (itemIdObject);
			itemId_itemCanvasRenderer.isMask = false;
			var itemId_itemText = GameObjectUtils.GetOrSet<Text> (itemIdObject);
			// This label loads a different font asset from the other captions.
			itemId_itemText.font = this.LoadAsset<Font> ("fonts/ttf/officinasanswincttbold");
			itemId_itemText.text = "[123456]";
			itemId_itemText.supportRichText = true;
			itemId_itemText.resizeTextForBestFit = false;
			itemId_itemText.resizeTextMinSize = 10;
			itemId_itemText.resizeTextMaxSize = 40;
			itemId_itemText.alignment = TextAnchor.MiddleLeft;
			itemId_itemText.fontSize = 32;
			// Overflow on both axes draws the text beyond its 130 by 30 box instead of wrapping or
			// cutting it, so longer ids stay whole.
			itemId_itemText.horizontalOverflow = HorizontalWrapMode.Overflow;
			itemId_itemText.verticalOverflow = VerticalWrapMode.Overflow;
			itemId_itemText.lineSpacing = 1;
			itemId_itemText.fontStyle = FontStyle.Normal;
			itemId_itemText.maskable = true;
			// Opaque pure red.
			itemId_itemText.color = new Color (1, 0, 0, 1);
			itemId_itemText.useGUILayout = true;
			var itemId_itemRectTransform = GameObjectUtils.GetOrSet<RectTransform> (itemIdObject);
			// Pivot and anchor are both at the top-left, so anchoredPosition (10, -10) puts the
			// label 10 units in from the card's left and top edges. It extends to (140, -40).
			itemId_itemRectTransform.pivot = new Vector2 (0, 1);
			itemId_itemRectTransform.anchorMax = new Vector2 (0, 1);
			itemId_itemRectTransform.anchorMin = new Vector2 (0, 1);
			itemId_itemRectTransform.offsetMax = new Vector2 (140, -10);
			itemId_itemRectTransform.offsetMin = new Vector2 (10, -40);
			itemId_itemRectTransform.sizeDelta = new Vector2 (130, 30);
			itemId_itemRectTransform.anchoredPosition = new Vector2 (10, -10);
			itemId_itemRectTransform.anchoredPosition3D = new Vector3 (10, -10, 0);
			itemId_itemRectTransform.localScale = new Vector3 (1, 1, 1);
			// Called only after every view model field, button graphic, sprite, caption and
			// geometry value above has been set. Moving any of those assignments below this call
			// would leave them unset while it runs.
			viewModel.CallPostAwake();
		}
	}
}
