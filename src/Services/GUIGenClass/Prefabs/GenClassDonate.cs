/*
 * Builds a top-bar resource panel in code: a root pinned to its parent's top-right corner, a
 * stretched background, a money bar and a coin bar, each with a value text and an icon, and an
 * add-cash button. BuildInitial creates the root, and BuildHierarchy fills the gameobject field it
 * set. Each bar's ResourceViewModel gets references to its own child icon Image and value Text.
 * Each bar and each icon gets a StatisticInformationViewModel keyed by a statistic code string.
 * CallPostAwake runs on each attached view model and controller only after the whole tree and
 * these references are in place.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;
using Zallanex.Infrastructure;
using Zallanex.ViewModels;

namespace Services.GUIGenClass.Prefabs
{
    /// <summary>
    /// The money and coin bars have the same structure and differ only in sprites, sizes, offsets,
    /// initial text and statistic code, so a change to one bar usually needs the same change in the
    /// other.
    /// </summary>
    public class GenClassDonate : GenClassTextPrefab
    {
        public GenClassDonate()
            : base()
        {
        }

        public override void BuildInitial()
        {
            gameobject = new GameObject("donate");
        }

        /// <summary>
        /// Relies on BuildInitial having set gameobject. Children are built in drawing order:
        /// background first, then money, coin and the add-cash button. Each child is parented
        /// before its layout is set, so its anchors refer to the right rect.
        /// </summary>
        public override void BuildHierarchy()
        {
            // The root's TogglerTopbarViewModel is held in donate so that it can receive the last
            // CallPostAwake, after all of its children are set up.
            var donate = TalriTec.Utils.GameObjectUtils.GetOrSet<TogglerTopbarViewModel>(gameobject);
            var rectTransform = TalriTec.Utils.GameObjectUtils.GetOrSet<RectTransform>(gameobject);
            // With pivot and anchors at the top-right corner, offsetMin of (-486.06, -184) and
            // offsetMax of zero give a 486.06 by 184 panel that hangs down and to the left of the
            // parent's corner. That matches the sizeDelta and the zero anchoredPosition set below.
            rectTransform.pivot = new Vector2(1f, 1f);
            rectTransform.anchorMax = new Vector2(1f, 1f);
            rectTransform.anchorMin = new Vector2(1f, 1f);
            rectTransform.offsetMax = new Vector2(0f, 0f);
            rectTransform.offsetMin = new Vector2(-486.06f, -184f);
            rectTransform.sizeDelta = new Vector2(486.06f, 184f);
            rectTransform.anchoredPosition = new Vector2(0f, 0f);
            rectTransform.anchoredPosition3D = new Vector3(0f, 0f, 0f);
            rectTransform.localScale = new Vector3(1f, 1f, 1f);

            var background = new GameObject("background");
            // Layer 5 is Unity's built-in UI layer; every child created here is put on it.
            background.layer = 5;
            // Parenting comes before the RectTransform values so that the anchors and offsets
            // below are taken relative to the panel's rect.
            background.transform.parent = gameobject.transform;
            var backgroundCanvasRenderer = TalriTec.Utils.GameObjectUtils.GetOrSet<CanvasRenderer>(background);
            var backgroundImage = TalriTec.Utils.GameObjectUtils.GetOrSet<Image>(background);
            var backgroundRectTransform = TalriTec.Utils.GameObjectUtils.GetOrSet<RectTransform>(background);
            backgroundCanvasRenderer.isMask = false;
            backgroundImage.sprite = GetSprite(MainGuiHdAtlas.TopbarRight3SliceHd);
            // Sliced drawing uses the sprite's borders, so this 3-slice background stretches to
            // the panel's width without scaling its edge pieces.
            backgroundImage.type = Image.Type.Sliced;
            backgroundImage.preserveAspect = false;
            backgroundImage.fillCenter = true;
            // These fill fields only matter for Image.Type.Filled, so they do not affect this
            // Sliced image or any other Image in this method.
            backgroundImage.fillMethod = Image.FillMethod.Radial360;
            backgroundImage.fillAmount = 1f;
            backgroundImage.fillClockwise = true;
            backgroundImage.fillOrigin = 0;
            backgroundImage.eventAlphaThreshold = 1f;
            backgroundImage.maskable = true;
            backgroundImage.useGUILayout = true;
            backgroundRectTransform.pivot = new Vector2(1f, 1f);
            backgroundRectTransform.anchorMax = new Vector2(1f, 1f);
            // Anchors run from (0,0) to (1,1) with zero offsets, so the background always covers
            // the whole panel. Its sizeDelta is therefore zero, and the pivot does not move it.
            backgroundRectTransform.anchorMin = new Vector2(0f, 0f);
            backgroundRectTransform.offsetMax = new Vector2(0f, 0f);
            backgroundRectTransform.offsetMin = new Vector2(0f, 0f);
            backgroundRectTransform.sizeDelta = new Vector2(0f, 0f);
            backgroundRectTransform.anchoredPosition = new Vector2(0f, 0f);
            backgroundRectTransform.anchoredPosition3D = new Vector3(0f, 0f, 0f);
            backgroundRectTransform.localScale = new Vector3(1f, 1f, 1f);

            var money = new GameObject("money");
            money.layer = 5;
            money.transform.parent = gameobject.transform;
            var moneyCanvasRenderer = TalriTec.Utils.GameObjectUtils.GetOrSet<CanvasRenderer>(money);
            var moneyImage = TalriTec.Utils.GameObjectUtils.GetOrSet<Image>(money);
            // The ResourceViewModel only gets its icon and value references later, once both
            // children exist.
            var moneyResourceViewModel = TalriTec.Utils.GameObjectUtils.GetOrSet<ResourceViewModel>(money);
            var moneyAnimator = TalriTec.Utils.GameObjectUtils.GetOrSet<Animator>(money);
            var moneyButton = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.Button>(money);
            var moneyStatisticInformationViewModel = TalriTec.Utils.GameObjectUtils.GetOrSet<StatisticInformationViewModel>(money);
            var moneyRectTransform = TalriTec.Utils.GameObjectUtils.GetOrSet<RectTransform>(money);
            moneyCanvasRenderer.isMask = false;
            moneyImage.sprite = GetSprite(MainGuiHdAtlas.TopbarBarBanknotesHd);
            moneyImage.type = Image.Type.Sliced;
            moneyImage.preserveAspect = false;
            moneyImage.fillCenter = true;
            moneyImage.fillMethod = Image.FillMethod.Radial360;
            moneyImage.fillAmount = 1f;
            moneyImage.fillClockwise = true;
            moneyImage.fillOrigin = 0;
            moneyImage.eventAlphaThreshold = 1f;
            moneyImage.maskable = true;
            moneyImage.useGUILayout = true;
            // Pinned to the panel's top-right corner: the offsets span x from -421 to -105 and y
            // from -86 to -20, which gives 316 by 66. The 105 gap on the right is where the
            // add-cash button overlaps, and the pivot corner gives the anchoredPosition of (-105,
            // -20).
            moneyRectTransform.pivot = new Vector2(1f, 1f);
            moneyRectTransform.anchorMax = new Vector2(1f, 1f);
            moneyRectTransform.anchorMin = new Vector2(1f, 1f);
            moneyRectTransform.offsetMax = new Vector2(-105f, -20f);
            moneyRectTransform.offsetMin = new Vector2(-421f, -86f);
            moneyRectTransform.sizeDelta = new Vector2(316f, 66f);
            moneyRectTransform.anchoredPosition = new Vector2(-105f, -20f);
            moneyRectTransform.anchoredPosition3D = new Vector3(-105f, -20f, 0f);
            moneyRectTransform.localScale = new Vector3(1f, 1f, 1f);
            // The money and coin bars load the same ResourceController asset for their animators.
            moneyAnimator.runtimeAnimatorController = LoadAsset<RuntimeAnimatorController>("_prefabs/gui/animations/topBar/ResourceController");
            moneyAnimator.applyRootMotion = true;
            moneyAnimator.updateMode = AnimatorUpdateMode.Normal;
            moneyAnimator.cullingMode = AnimatorCullingMode.AlwaysAnimate;
            // The bar is a button whose colour tint acts on its own sliced image.
            moneyButton.transition = Selectable.Transition.ColorTint;
            moneyButton.interactable = true;
            moneyButton.useGUILayout = true;
            moneyButton.targetGraphic = moneyImage;
            moneyButton.image = moneyImage;
            // The bar and its icon both use the same "money" code, so a press on either one is
            // tied to the same statistic.
            moneyStatisticInformationViewModel.statisticCode = "money";

            var moneyValue = new GameObject("value");
            moneyValue.layer = 5;
            moneyValue.transform.parent = money.transform;
            var moneyValueCanvasRenderer = TalriTec.Utils.GameObjectUtils.GetOrSet<CanvasRenderer>(moneyValue);
            var moneyValueText = TalriTec.Utils.GameObjectUtils.GetOrSet<Text>(moneyValue);
            // The Outline draws an opaque black copy shifted 2 right and 2 down. Because
            // useGraphicAlpha is set, that copy follows the text's own alpha.
            var moneyValueOutline = TalriTec.Utils.GameObjectUtils.GetOrSet<Outline>(moneyValue);
            var moneyValueRectTransform = TalriTec.Utils.GameObjectUtils.GetOrSet<RectTransform>(moneyValue);
            moneyValueCanvasRenderer.isMask = false;
            moneyValueText.font = LoadAsset<Font>("fonts/ttf/officinasanswincttbold");
            // This is only the initial content; the bar's ResourceViewModel holds a reference to
            // this Text.
            moneyValueText.text = "34900";
            moneyValueText.supportRichText = true;
            moneyValueText.resizeTextForBestFit = false;
            moneyValueText.resizeTextMinSize = 10;
            moneyValueText.resizeTextMaxSize = 40;
            // Best fit is off, so fontSize 42 applies and the min and max sizes are not used; long
            // values wrap inside the 316 width and are cut off vertically.
            moneyValueText.alignment = TextAnchor.MiddleCenter;
            moneyValueText.fontSize = 42;
            moneyValueText.horizontalOverflow = HorizontalWrapMode.Wrap;
            moneyValueText.verticalOverflow = VerticalWrapMode.Truncate;
            moneyValueText.lineSpacing = 1f;
            moneyValueText.fontStyle = FontStyle.Normal;
            moneyValueText.maskable = true;
            moneyValueText.useGUILayout = true;
            moneyValueOutline.effectColor = new Color(0f, 0f, 0f, 1f);
            moneyValueOutline.effectDistance = new Vector2(2f, -2f);
            moneyValueOutline.useGraphicAlpha = true;
            moneyValueOutline.useGUILayout = true;
            // Centred in the bar with the bar's full 316 by 66 size. Offsets running from -36 to
            // 30 put the centre at y -3, which is the anchoredPosition.
            moneyValueRectTransform.pivot = new Vector2(0.5f, 0.5f);
            moneyValueRectTransform.anchorMax = new Vector2(0.5f, 0.5f);
            moneyValueRectTransform.anchorMin = new Vector2(0.5f, 0.5f);
            moneyValueRectTransform.offsetMax = new Vector2(158f, 30f);
            moneyValueRectTransform.offsetMin = new Vector2(-158f, -36f);
            moneyValueRectTransform.sizeDelta = new Vector2(316f, 66f);
            moneyValueRectTransform.anchoredPosition = new Vector2(0f, -3f);
            moneyValueRectTransform.anchoredPosition3D = new Vector3(0f, -3f, 0f);
            moneyValueRectTransform.localScale = new Vector3(1f, 1f, 1f);

            var moneyIcon = new GameObject("icon");
            moneyIcon.layer = 5;
            moneyIcon.transform.parent = money.transform;
            var moneyIconCanvasRenderer = TalriTec.Utils.GameObjectUtils.GetOrSet<CanvasRenderer>(moneyIcon);
            var moneyIconImage = TalriTec.Utils.GameObjectUtils.GetOrSet<Image>(moneyIcon);
            var moneyIconButton = TalriTec.Utils.GameObjectUtils.GetOrSet<Button>(moneyIcon);
            var moneyIconStatisticInformationViewModel = TalriTec.Utils.GameObjectUtils.GetOrSet<StatisticInformationViewModel>(moneyIcon);
            var moneyIconRectTransform = TalriTec.Utils.GameObjectUtils.GetOrSet<RectTransform>(moneyIcon);
            // The value Text was built before this icon, so both references can be handed to the
            // bar's view model now, ahead of its CallPostAwake.
            moneyResourceViewModel.icon = moneyIconImage;
            moneyResourceViewModel.value = moneyValueText;
            moneyIconCanvasRenderer.isMask = false;
            // The money and coin icons start with the same sprite.
            moneyIconImage.sprite = GetSprite(MainGuiHdAtlas.GuiTopbarNrjHd);
            moneyIconImage.type = Image.Type.Simple;
            moneyIconImage.preserveAspect = false;
            moneyIconImage.fillCenter = true;
            moneyIconImage.fillMethod = Image.FillMethod.Radial360;
            moneyIconImage.fillAmount = 1f;
            moneyIconImage.fillClockwise = true;
            moneyIconImage.fillOrigin = 0;
            moneyIconImage.eventAlphaThreshold = 1f;
            moneyIconImage.maskable = true;
            moneyIconImage.useGUILayout = true;
            moneyIconButton.transition = Selectable.Transition.ColorTint;
            moneyIconButton.interactable = true;
            moneyIconButton.useGUILayout = true;
            moneyIconButton.targetGraphic = moneyIconImage;
            moneyIconButton.image = moneyIconImage;
            moneyIconStatisticInformationViewModel.statisticCode = "money";
            moneyIconRectTransform.pivot = new Vector2(0.5f, 0.5f);
            // Anchored at the bar's left middle with a centre pivot: x runs from -16 to 48 and y
            // from -46 to 46, which gives 64 by 92 centred at (16, 0). The icon sticks out past
            // the bar's left edge and above and below its 66 height.
            moneyIconRectTransform.anchorMax = new Vector2(0f, 0.5f);
            moneyIconRectTransform.anchorMin = new Vector2(0f, 0.5f);
            moneyIconRectTransform.offsetMax = new Vector2(48f, 46f);
            moneyIconRectTransform.offsetMin = new Vector2(-16f, -46f);
            moneyIconRectTransform.sizeDelta = new Vector2(64f, 92f);
            moneyIconRectTransform.anchoredPosition = new Vector2(16f, 0f);
            moneyIconRectTransform.anchoredPosition3D = new Vector3(16f, 0f, 0f);
            moneyIconRectTransform.localScale = new Vector3(1f, 1f, 1f);

            // The coin bar is built in the same steps as money, with its own sprite, rect and
            // "coin" code.
            var coin = new GameObject("coin");
            coin.layer = 5;
            coin.transform.parent = gameobject.transform;
            var coinCanvasRenderer = TalriTec.Utils.GameObjectUtils.GetOrSet<CanvasRenderer>(coin);
            var coinImage = TalriTec.Utils.GameObjectUtils.GetOrSet<Image>(coin);
            var coinResourceViewModel = TalriTec.Utils.GameObjectUtils.GetOrSet<ResourceViewModel>(coin);
            var coinAnimator = TalriTec.Utils.GameObjectUtils.GetOrSet<Animator>(coin);
            var coinButton = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.Button>(coin);
            var coinStatisticInformationViewModel = TalriTec.Utils.GameObjectUtils.GetOrSet<StatisticInformationViewModel>(coin);
            var coinRectTransform = TalriTec.Utils.GameObjectUtils.GetOrSet<RectTransform>(coin);
            coinCanvasRenderer.isMask = false;
            coinImage.sprite = GetSprite(MainGuiHdAtlas.TopbarBarCoinsHd);
            coinImage.type = Image.Type.Sliced;
            coinImage.preserveAspect = false;
            coinImage.fillCenter = true;
            coinImage.fillMethod = Image.FillMethod.Radial360;
            coinImage.fillAmount = 1f;
            coinImage.fillClockwise = true;
            coinImage.fillOrigin = 0;
            coinImage.eventAlphaThreshold = 1f;
            coinImage.maskable = true;
            coinImage.useGUILayout = true;
            coinRectTransform.pivot = new Vector2(1f, 1f);
            coinRectTransform.anchorMax = new Vector2(1f, 1f);
            coinRectTransform.anchorMin = new Vector2(1f, 1f);
            // Right-aligned with money at -105 and 266 wide. It spans y from -147 to -81, so its
            // top lies 5 above the money bar's bottom at -86, and the two bars overlap slightly.
            coinRectTransform.offsetMax = new Vector2(-105f, -81f);
            coinRectTransform.offsetMin = new Vector2(-371f, -147f);
            coinRectTransform.sizeDelta = new Vector2(266f, 66f);
            coinRectTransform.anchoredPosition = new Vector2(-105f, -81f);
            coinRectTransform.anchoredPosition3D = new Vector3(-105f, -81f, 0f);
            coinRectTransform.localScale = new Vector3(1f, 1f, 1f);
            coinAnimator.runtimeAnimatorController = LoadAsset<RuntimeAnimatorController>("_prefabs/gui/animations/topBar/ResourceController");
            coinAnimator.applyRootMotion = true;
            coinAnimator.updateMode = AnimatorUpdateMode.Normal;
            coinAnimator.cullingMode = AnimatorCullingMode.AlwaysAnimate;
            coinButton.transition = Selectable.Transition.ColorTint;
            coinButton.interactable = true;
            coinButton.useGUILayout = true;
            coinButton.targetGraphic = coinImage;
            coinButton.image = coinImage;
            coinStatisticInformationViewModel.statisticCode = "coin";

            var coinValue = new GameObject("value");
            coinValue.layer = 5;
            coinValue.transform.parent = coin.transform;
            var coinValueCanvasRenderer = TalriTec.Utils.GameObjectUtils.GetOrSet<CanvasRenderer>(coinValue);
            var coinValueText = TalriTec.Utils.GameObjectUtils.GetOrSet<Text>(coinValue);
            var coinValueOutline = TalriTec.Utils.GameObjectUtils.GetOrSet<Outline>(coinValue);
            var coinValueRectTransform = TalriTec.Utils.GameObjectUtils.GetOrSet<RectTransform>(coinValue);
            coinValueCanvasRenderer.isMask = false;
            coinValueText.font = LoadAsset<Font>("fonts/ttf/officinasanswincttbold");
            coinValueText.text = "720\n";
            coinValueText.supportRichText = true;
            coinValueText.resizeTextForBestFit = false;
            coinValueText.resizeTextMinSize = 10;
            coinValueText.resizeTextMaxSize = 40;
            coinValueText.alignment = TextAnchor.MiddleCenter;
            coinValueText.fontSize = 42;
            coinValueText.horizontalOverflow = HorizontalWrapMode.Wrap;
            coinValueText.verticalOverflow = VerticalWrapMode.Truncate;
            coinValueText.lineSpacing = 1f;
            coinValueText.fontStyle = FontStyle.Normal;
            coinValueText.maskable = true;
            coinValueText.useGUILayout = true;
            coinValueOutline.effectColor = new Color(0f, 0f, 0f, 1f);
            coinValueOutline.effectDistance = new Vector2(2f, -2f);
            coinValueOutline.useGraphicAlpha = true;
            coinValueOutline.useGUILayout = true;
            coinValueRectTransform.pivot = new Vector2(0.5f, 0.5f);
            coinValueRectTransform.anchorMax = new Vector2(0.5f, 0.5f);
            coinValueRectTransform.anchorMin = new Vector2(0.5f, 0.5f);
            // This copies the money value layout, narrowed to the coin bar's 266 width, still 66
            // tall and centred at y -3.
            coinValueRectTransform.offsetMax = new Vector2(133f, 30f);
            coinValueRectTransform.offsetMin = new Vector2(-133f, -36f);
            coinValueRectTransform.sizeDelta = new Vector2(266f, 66f);
            coinValueRectTransform.anchoredPosition = new Vector2(0f, -3f);
            coinValueRectTransform.anchoredPosition3D = new Vector3(0f, -3f, 0f);
            coinValueRectTransform.localScale = new Vector3(1f, 1f, 1f);

            var coinIcon = new GameObject("icon");
            coinIcon.layer = 5;
            coinIcon.transform.parent = coin.transform;
            var coinIconCanvasRenderer = TalriTec.Utils.GameObjectUtils.GetOrSet<CanvasRenderer>(coinIcon);
            var coinIconImage = TalriTec.Utils.GameObjectUtils.GetOrSet<Image>(coinIcon);
            var coinIconButton = TalriTec.Utils.GameObjectUtils.GetOrSet<Button>(coinIcon);
            var coinIconStatisticInformationViewModel = TalriTec.Utils.GameObjectUtils.GetOrSet<StatisticInformationViewModel>(coinIcon);
            var coinIconRectTransform = TalriTec.Utils.GameObjectUtils.GetOrSet<RectTransform>(coinIcon);
            coinResourceViewModel.icon = coinIconImage;
            coinResourceViewModel.value = coinValueText;
            coinIconCanvasRenderer.isMask = false;
            coinIconImage.sprite = GetSprite(MainGuiHdAtlas.GuiTopbarNrjHd);
            coinIconImage.type = Image.Type.Simple;
            coinIconImage.preserveAspect = false;
            coinIconImage.fillCenter = true;
            coinIconImage.fillMethod = Image.FillMethod.Radial360;
            coinIconImage.fillAmount = 1f;
            coinIconImage.fillClockwise = true;
            coinIconImage.fillOrigin = 0;
            coinIconImage.eventAlphaThreshold = 1f;
            coinIconImage.maskable = true;
            coinIconImage.useGUILayout = true;
            coinIconButton.transition = Selectable.Transition.ColorTint;
            coinIconButton.interactable = true;
            coinIconButton.useGUILayout = true;
            coinIconButton.targetGraphic = coinIconImage;
            coinIconButton.image = coinIconImage;
            coinIconStatisticInformationViewModel.statisticCode = "coin";
            coinIconRectTransform.pivot = new Vector2(0.5f, 0.5f);
            coinIconRectTransform.anchorMax = new Vector2(0f, 0.5f);
            coinIconRectTransform.anchorMin = new Vector2(0f, 0.5f);
            // The offsets from (-27, -41) to (37, 51) give the same 64 by 92 size as the money
            // icon. The centre moves to (5, 5) instead of (16, 0).
            coinIconRectTransform.offsetMax = new Vector2(37f, 51f);
            coinIconRectTransform.offsetMin = new Vector2(-27f, -41f);
            coinIconRectTransform.sizeDelta = new Vector2(64f, 92f);
            coinIconRectTransform.anchoredPosition = new Vector2(5f, 5f);
            coinIconRectTransform.anchoredPosition3D = new Vector3(5f, 5f, 0f);
            coinIconRectTransform.localScale = new Vector3(1f, 1f, 1f);

            var addCashButton = new GameObject("addCashButton");
            addCashButton.layer = 5;
            addCashButton.transform.parent = gameobject.transform;
            var addCashButtonCanvasRenderer = TalriTec.Utils.GameObjectUtils.GetOrSet<CanvasRenderer>(addCashButton);
            var addCashButtonImage = TalriTec.Utils.GameObjectUtils.GetOrSet<Image>(addCashButton);
            var addCashButtonButton = TalriTec.Utils.GameObjectUtils.GetOrSet<Button>(addCashButton);
            // The add-cash button carries a DonateViewModel and a ButtonAnimationController next
            // to its Animator. All three receive CallPostAwake at the end.
            var addCashButtonDonateViewModel = TalriTec.Utils.GameObjectUtils.GetOrSet<DonateViewModel>(addCashButton);
            var addCashButtonButtonAnimationController = TalriTec.Utils.GameObjectUtils.GetOrSet<ButtonAnimationController>(addCashButton);
            var addCashButtonAnimator = TalriTec.Utils.GameObjectUtils.GetOrSet<Animator>(addCashButton);
            var addCashButtonRectTransform = TalriTec.Utils.GameObjectUtils.GetOrSet<RectTransform>(addCashButton);
            addCashButtonCanvasRenderer.isMask = false;
            addCashButtonImage.sprite = GetSprite(MainGuiHdAtlas.TopbarButtonAddcashHd);
            addCashButtonImage.type = Image.Type.Simple;
            addCashButtonImage.preserveAspect = false;
            addCashButtonImage.fillCenter = true;
            addCashButtonImage.fillMethod = Image.FillMethod.Radial360;
            addCashButtonImage.fillAmount = 1f;
            addCashButtonImage.fillClockwise = true;
            addCashButtonImage.fillOrigin = 0;
            addCashButtonImage.eventAlphaThreshold = 1f;
            addCashButtonImage.maskable = true;
            addCashButtonImage.useGUILayout = true;
            // With transition set to None, the Selectable does not apply the ColorBlock below as a
            // tint. The colours are stored but have no visible effect unless the transition is
            // changed.
            addCashButtonButton.transition = Selectable.Transition.None;
            addCashButtonButton.colors = new ColorBlock()
            {
                normalColor = new Color(0.5019608f, 0.5019608f, 0.5019608f, 0.5019608f),
                highlightedColor = new Color(0.5019608f, 0.5019608f, 0.5019608f, 0.6980392f),
                pressedColor = new Color(0.345098f, 0.345098f, 0.345098f, 0.6980392f),
                disabledColor = new Color(0.2509804f, 0.2509804f, 0.2509804f, 0.5019608f),
                colorMultiplier = 2f,
            };
            addCashButtonButton.interactable = true;
            addCashButtonButton.useGUILayout = true;
            addCashButtonButton.targetGraphic = addCashButtonImage;
            addCashButtonButton.image = addCashButtonImage;
            // This button uses its own AddCashButtonController, not the bars' ResourceController.
            addCashButtonAnimator.runtimeAnimatorController = LoadAsset<RuntimeAnimatorController>("_prefabs/gui/animations/topBar/AddCashButtonController");
            addCashButtonAnimator.applyRootMotion = true;
            addCashButtonAnimator.updateMode = AnimatorUpdateMode.Normal;
            addCashButtonAnimator.cullingMode = AnimatorCullingMode.AlwaysAnimate;
            // Anchored at the panel's top-right with a centre pivot: x runs from -137.537 to
            // -12.537 and y from -146 to -22, which gives 125 by 124 centred at (-75.037, -84).
            // Its left part covers the right 32.537 of both bars, and because it is added last it
            // draws on top of them.
            addCashButtonRectTransform.pivot = new Vector2(0.5f, 0.5f);
            addCashButtonRectTransform.anchorMax = new Vector2(1f, 1f);
            addCashButtonRectTransform.anchorMin = new Vector2(1f, 1f);
            addCashButtonRectTransform.offsetMax = new Vector2(-12.537f, -22f);
            addCashButtonRectTransform.offsetMin = new Vector2(-137.537f, -146f);
            addCashButtonRectTransform.sizeDelta = new Vector2(125f, 124f);
            addCashButtonRectTransform.anchoredPosition = new Vector2(-75.037f, -84f);
            addCashButtonRectTransform.anchoredPosition3D = new Vector3(-75.037f, -84f, 0f);
            addCashButtonRectTransform.localScale = new Vector3(1f, 1f, 1f);

            // These calls come only after every component, child, sprite and cross-reference above
            // is set. They go from the last-built child back to the panel's own view model, so
            // each bar and icon is set up before the root.
            addCashButtonButtonAnimationController.CallPostAwake();
            addCashButtonDonateViewModel.CallPostAwake();
            coinIconStatisticInformationViewModel.CallPostAwake();
            coinStatisticInformationViewModel.CallPostAwake();
            coinResourceViewModel.CallPostAwake();
            moneyIconStatisticInformationViewModel.CallPostAwake();
            moneyStatisticInformationViewModel.CallPostAwake();
            moneyResourceViewModel.CallPostAwake();
            donate.CallPostAwake();
        }
    }
}
