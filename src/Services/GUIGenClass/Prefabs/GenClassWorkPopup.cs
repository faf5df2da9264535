/*
 * Builds a 160 by 190 popup whose bottom centre sits on the parent's centre. It has a sliced
 * background that is also a button, an icon hanging from its top edge, and a display-only progress
 * bar along its bottom with a fill image and a ticks overlay. BuildInitial makes the bare root.
 * BuildHierarchy first creates every object and component, then hands the content, button, icon,
 * ticks image and slider to WorkPopupViewModel, sets layouts and sprites, and calls CallPostAwake
 * last so the view model starts with all its fields set.
 */
using Zallanex.Infrastructure;
using Zallanex.ViewModels;
using UnityEngine;
using TalriTec.Utils;
using UnityEngine.UI;


namespace Services.GUIGenClass.Prefabs {
public class GenClassWorkPopup : GenClassTextPrefab {
    #region Methods 
    public GenClassWorkPopup() {}
    public override void BuildInitial() {
        gameobject = new GameObject("workPopup");
    }

	public override void BuildHierarchy () {
		var viewModelComponent = GameObjectUtils.GetOrSet<WorkPopupViewModel>(gameobject);
		var gameobject_RectTransform = GameObjectUtils.GetOrSet<RectTransform>(gameobject);
		// Content hangs from the root, the icon and the bar from content, and the fill and ticks
		// from the bar; creation order is sibling order, and Unity UI draws later siblings on top,
		// so ticks cover the fill.
		var content = new GameObject("content");
		content.layer = 5;
		content.transform.parent = gameobject.transform;
		var content_CanvasRenderer = GameObjectUtils.GetOrSet<CanvasRenderer>(content);
		var content_Image = GameObjectUtils.GetOrSet<Image>(content);
		var content_Button = GameObjectUtils.GetOrSet<Button>(content);
		var content_RectTransform = GameObjectUtils.GetOrSet<RectTransform>(content);
		var icon = new GameObject("icon");
		icon.layer = 5;
		icon.transform.parent = content.transform;
		var icon_CanvasRenderer = GameObjectUtils.GetOrSet<CanvasRenderer>(icon);
		var icon_Image = GameObjectUtils.GetOrSet<Image>(icon);
		var icon_RectTransform = GameObjectUtils.GetOrSet<RectTransform>(icon);
		var ProgressBar = new GameObject("ProgressBar");
		ProgressBar.layer = 5;
		ProgressBar.transform.parent = content.transform;
		var ProgressBar_Slider = GameObjectUtils.GetOrSet<Slider>(ProgressBar);
		var ProgressBar_RectTransform = GameObjectUtils.GetOrSet<RectTransform>(ProgressBar);
		var progress = new GameObject("progress");
		progress.layer = 5;
		progress.transform.parent = ProgressBar.transform;
		var progress_CanvasRenderer = GameObjectUtils.GetOrSet<CanvasRenderer>(progress);
		var progress_Image = GameObjectUtils.GetOrSet<Image>(progress);
		var progress_RectTransform = GameObjectUtils.GetOrSet<RectTransform>(progress);
		var ticks = new GameObject("ticks");
		ticks.layer = 5;
		ticks.transform.parent = ProgressBar.transform;
		var ticks_CanvasRenderer = GameObjectUtils.GetOrSet<CanvasRenderer>(ticks);
		var ticks_Image = GameObjectUtils.GetOrSet<Image>(ticks);
		var ticks_RectTransform = GameObjectUtils.GetOrSet<RectTransform>(ticks);
		// These links are what the view model works with; the fill image is reached only through
		// the slider.
		viewModelComponent.content = content;
		viewModelComponent.button = content_Button;
		viewModelComponent.icon = icon_Image;
		viewModelComponent.ticks = ticks_Image;
		viewModelComponent.progressBar = ProgressBar_Slider;
		// The slider moves the fill rect's right anchor to match its value, so with value 0.25 the
		// fill covers the left quarter of the bar; without this link the bar shows no fill.
		ProgressBar_Slider.fillRect = progress_RectTransform;
		// Pivot at the bottom centre: a zero anchored position puts the popup's bottom edge on the
		// parent's centre.
		gameobject_RectTransform.pivot = new Vector2(0.5f, 0f);
		gameobject_RectTransform.anchorMax = new Vector2(0.5f, 0.5f);
		gameobject_RectTransform.anchorMin = new Vector2(0.5f, 0.5f);
		gameobject_RectTransform.sizeDelta = new Vector2(160.0f, 190.0f);
		gameobject_RectTransform.anchoredPosition = new Vector2(0f, 0f);
		gameobject_RectTransform.localScale = new Vector3(1, 1, 1);
		content_CanvasRenderer.isMask = false;
		content_Image.sprite = GetSprite(MainGuiHdAtlas.WorkBack3SliceHd);
		// Sliced keeps the sprite's border areas unscaled while the middle stretches to 160 by
		// 190.
		content_Image.type = Image.Type.Sliced;
		content_Image.fillCenter = true;
		content_Image.maskable = true;
		content_Image.useGUILayout = true;
		// The whole background is the click target; ColorTint tints the background image on hover
		// and press.
		content_Button.transition = Selectable.Transition.ColorTint;
		content_Button.interactable = true;
		content_Button.useGUILayout = true;
		content_RectTransform.pivot = new Vector2(0.5f, 0.5f);
		content_RectTransform.anchorMax = new Vector2(1, 1);
		content_RectTransform.anchorMin = new Vector2(0, 0);
		content_RectTransform.sizeDelta = new Vector2(0, 0);
		content_RectTransform.anchoredPosition = new Vector2(0, 0);
		content_RectTransform.localScale = new Vector3(1, 1, 1);
		icon_CanvasRenderer.isMask = false;
		icon_Image.type = Image.Type.Simple;
		icon_Image.preserveAspect = true;
		icon_Image.maskable = true;
		icon_Image.useGUILayout = true;
		icon_RectTransform.pivot = new Vector2(0.5f, 0.5f);
		icon_RectTransform.anchorMax = new Vector2(0.5f, 1.0f);
		icon_RectTransform.anchorMin = new Vector2(0.5f, 1.0f);
		// The icon's anchors are both at the top centre, so it keeps its 110 by 110 size whatever
		// the popup size.
		icon_RectTransform.sizeDelta = new Vector2(110.0f, 110.0f);
		// The centre sits 75 below the top edge; with half the height being 55, the icon spans
		// from 20 to 130 below the top.
		icon_RectTransform.anchoredPosition = new Vector2(0f, -75.0f);
		icon_RectTransform.localScale = new Vector3(1, 1, 1);
		ProgressBar_Slider.direction = Slider.Direction.LeftToRight;
		// The value runs from 0 to 1 as a fraction, starting at 0 so the bar begins empty.
		ProgressBar_Slider.minValue = 0;
		ProgressBar_Slider.maxValue = 1.0f;
		ProgressBar_Slider.wholeNumbers = false;
		ProgressBar_Slider.value = 0f;
		// No transition and no interaction: the slider only shows progress and cannot be dragged.
		ProgressBar_Slider.transition = Selectable.Transition.None;
		ProgressBar_Slider.interactable = false;
		ProgressBar_Slider.useGUILayout = true;
		ProgressBar_RectTransform.pivot = new Vector2(0.5f, 0.5f);
		// Both anchors lie on the bottom edge across the full width, so the width follows the
		// popup's width.
		ProgressBar_RectTransform.anchorMax = new Vector2(1.0f, 0f);
		ProgressBar_RectTransform.anchorMin = new Vector2(0f, 0f);
		// Minus 30 makes the bar 30 narrower than the popup, 130 of 160, leaving 15 on each side;
		// the height is 30.
		ProgressBar_RectTransform.sizeDelta = new Vector2(-30.0f, 30.0f);
		// The centre is 30 above the bottom edge, so the bar spans 15 to 45 above it.
		ProgressBar_RectTransform.anchoredPosition = new Vector2(0.0f, 30.0f);
		ProgressBar_RectTransform.localScale = new Vector3(1, 1, 1);
		progress_CanvasRenderer.isMask = false;
		progress_Image.sprite = GetSprite(MainGuiHdAtlas.WorkBarFullHd);
		progress_Image.type = Image.Type.Sliced;
		progress_Image.fillCenter = true;
		progress_Image.maskable = true;
		progress_Image.useGUILayout = true;
		progress_RectTransform.pivot = new Vector2(0.5f, 0.5f);
		// The right anchor starts at 0, an empty fill; the slider rewrites the horizontal anchors
		// from its value.
		progress_RectTransform.anchorMax = new Vector2(0f, 1.0f);
		progress_RectTransform.anchorMin = new Vector2(0f, 0f);
		progress_RectTransform.sizeDelta = new Vector2(0f, 0f);
		progress_RectTransform.anchoredPosition = new Vector2(0.0f, 0.0f);
		progress_RectTransform.localScale = new Vector3(1, 1, 1);
		ticks_CanvasRenderer.isMask = false;
		ticks_Image.type = Image.Type.Simple;
		ticks_Image.maskable = true;
		ticks_Image.useGUILayout = true;
		ticks_RectTransform.pivot = new Vector2(0.5f, 0.5f);
		// Ticks stretch over the whole bar, so they line up with the full range of the fill.
		ticks_RectTransform.anchorMax = new Vector2(1, 1);
		ticks_RectTransform.anchorMin = new Vector2(0, 0);
		ticks_RectTransform.sizeDelta = new Vector2(0, 0);
		ticks_RectTransform.anchoredPosition = new Vector2(0, 0);
		ticks_RectTransform.localScale = new Vector3(1, 1, 1);
		viewModelComponent.CallPostAwake();
	}
    #endregion
}
}
