/*
 * Assembles the work progress bar widget: a "workProgressBar" root carrying a
 * WorkProgressBarViewModel, with a "content" child that holds a Slider named "ProgressBar" (whose
 * "background" and "progress" children are plain coloured images) and two gear images.
 * BuildHierarchy first creates and parents the whole tree, then hands the slider, gears, content
 * object and two loaded particle prefabs to the view model, and only then sets the layout and
 * visual values. Content and ProgressBar are left inactive, and CallPostAwake runs after
 * everything is wired and laid out. BuildInitial must run first to create the root.
 */
using Zallanex.Infrastructure;
using Zallanex.ViewModels;
using UnityEngine;
using TalriTec.Utils;
using UnityEngine.UI;


namespace Services.GUIGenClass.Prefabs {
public class GenClassWorkProgressBar : GenClassTextPrefab {
    #region Methods 
    public GenClassWorkProgressBar() {}
    public override void BuildInitial() {
        gameobject = new GameObject("workProgressBar");
    }

	public override void BuildHierarchy () {
		var viewModelComponent = GameObjectUtils.GetOrSet<WorkProgressBarViewModel>(gameobject);
		var gameobject_RectTransform = GameObjectUtils.GetOrSet<RectTransform>(gameobject);
		var content = new GameObject("content");
		// Layer 5 is Unity's built-in UI layer; every child made here is put on it.
		content.layer = 5;
		content.transform.parent = gameobject.transform;
		var content_RectTransform = GameObjectUtils.GetOrSet<RectTransform>(content);
		var ProgressBar = new GameObject("ProgressBar");
		ProgressBar.layer = 5;
		ProgressBar.transform.parent = content.transform;
		var ProgressBar_Slider = GameObjectUtils.GetOrSet<Slider>(ProgressBar);
		var ProgressBar_RectTransform = GameObjectUtils.GetOrSet<RectTransform>(ProgressBar);
		var background = new GameObject("background");
		background.layer = 5;
		background.transform.parent = ProgressBar.transform;
		var background_CanvasRenderer = GameObjectUtils.GetOrSet<CanvasRenderer>(background);
		var background_Image = GameObjectUtils.GetOrSet<Image>(background);
		var background_RectTransform = GameObjectUtils.GetOrSet<RectTransform>(background);
		var progress = new GameObject("progress");
		progress.layer = 5;
		progress.transform.parent = ProgressBar.transform;
		var progress_CanvasRenderer = GameObjectUtils.GetOrSet<CanvasRenderer>(progress);
		var progress_Image = GameObjectUtils.GetOrSet<Image>(progress);
		var progress_RectTransform = GameObjectUtils.GetOrSet<RectTransform>(progress);
		var smallGear = new GameObject("smallGear");
		smallGear.layer = 5;
		smallGear.transform.parent = content.transform;
		var smallGear_CanvasRenderer = GameObjectUtils.GetOrSet<CanvasRenderer>(smallGear);
		var smallGear_Image = GameObjectUtils.GetOrSet<Image>(smallGear);
		var smallGear_RectTransform = GameObjectUtils.GetOrSet<RectTransform>(smallGear);
		var bigGear = new GameObject("bigGear");
		bigGear.layer = 5;
		bigGear.transform.parent = content.transform;
		var bigGear_CanvasRenderer = GameObjectUtils.GetOrSet<CanvasRenderer>(bigGear);
		var bigGear_Image = GameObjectUtils.GetOrSet<Image>(bigGear);
		var bigGear_RectTransform = GameObjectUtils.GetOrSet<RectTransform>(bigGear);
		viewModelComponent.progressBar = ProgressBar_Slider;
		viewModelComponent.smallGear = smallGear_Image;
		viewModelComponent.bigGear = bigGear_Image;
		// The slider resizes fillRect itself by setting the progress rect's anchorMax.x to the
		// normalized value, so a value of 0.5 makes the orange fill cover half the bar's width.
		ProgressBar_Slider.fillRect = progress_RectTransform;
		viewModelComponent.content = content;
		// Both particle prefabs are loaded through the inherited LoadAsset helper and only stored
		// on the view model here; nothing in this method instantiates them.
		viewModelComponent.progressPatricles = LoadAsset<GameObject>(Zallanex.Infrastructure.Prefabs.FxFxWorkBarBurning);
		viewModelComponent.workingParticles = LoadAsset<GameObject>(Zallanex.Infrastructure.Prefabs.FxFxWork);
		viewModelComponent.particleBeginPosition = 20.0f;
		viewModelComponent.particleEndPosition = 222.0f;
		// The root is anchored at its parent's centre, so sizeDelta is its real size, 240 by 55.
		// The pivot sits 7 heights below the bottom edge, and the offsets follow from it:
		// offsetMin.x = 228 - 240 * 0.5 = 108 and offsetMin.y = -284 - 55 * (-7) = 101, with
		// offsetMax adding the size to give (348, 156). Because these values agree, the order of
		// the overlapping setters below does not change the result, and the last one adds a local
		// z of -90.
		gameobject_RectTransform.pivot = new Vector2(0.5f, -7.0f);
		gameobject_RectTransform.anchorMax = new Vector2(0.5f, 0.5f);
		gameobject_RectTransform.anchorMin = new Vector2(0.5f, 0.5f);
		gameobject_RectTransform.offsetMax = new Vector2(348.0f, 156.0f);
		gameobject_RectTransform.offsetMin = new Vector2(108.0f, 101.0f);
		gameobject_RectTransform.sizeDelta = new Vector2(240.0f, 55.0f);
		gameobject_RectTransform.anchoredPosition = new Vector2(228.0f, -284.0f);
		gameobject_RectTransform.anchoredPosition3D = new Vector3(228.0f, -284.0f, -90.0f);
		gameobject_RectTransform.localScale = new Vector3(1, 1, 1);
		// Content, and with it the bar and both gears, starts hidden; the view model holds the
		// content reference.
		content.SetActive(false);
		content_RectTransform.pivot = new Vector2(0.5f, 0.5f);
		content_RectTransform.anchorMax = new Vector2(1, 1);
		content_RectTransform.anchorMin = new Vector2(0, 0);
		content_RectTransform.offsetMax = new Vector2(0, 0);
		content_RectTransform.offsetMin = new Vector2(0, 0);
		content_RectTransform.sizeDelta = new Vector2(0, 0);
		content_RectTransform.anchoredPosition = new Vector2(0, 0);
		content_RectTransform.anchoredPosition3D = new Vector3(0, 0, 0);
		content_RectTransform.localScale = new Vector3(1, 1, 1);
		// The bar is switched off on its own, so it stays hidden even when content is activated.
		ProgressBar.SetActive(false);
		ProgressBar_Slider.direction = Slider.Direction.LeftToRight;
		// Min and max are set before value because the slider clamps value to that range; with 0
		// and 1 the normalized value equals the value, so the next assignment repeats this one.
		ProgressBar_Slider.minValue = 0;
		ProgressBar_Slider.maxValue = 1.0f;
		ProgressBar_Slider.wholeNumbers = false;
		ProgressBar_Slider.value = 0.723f;
		ProgressBar_Slider.normalizedValue = 0.723f;
		// With transition None the slider applies no tint, so the ColorBlock below has no visible
		// effect; its fadeDuration, not listed, stays 0.
		ProgressBar_Slider.transition = Selectable.Transition.None;
		ProgressBar_Slider.colors = new ColorBlock
                                    	{
                                    		disabledColor = new Color(0.2509804f, 0.2509804f, 0.2509804f, 0.5019608f),
                                    		highlightedColor = new Color(0.5019608f, 0.5019608f, 0.5019608f, 0.6980392f),
                                    		normalColor = new Color(0.5019608f, 0.5019608f, 0.5019608f, 0.5019608f),
                                    		pressedColor = new Color(0.345098f, 0.345098f, 0.345098f, 0.6980392f),
                                    		colorMultiplier = 2
                                    	};
		ProgressBar_Slider.interactable = true;
		ProgressBar_Slider.useGUILayout = true;
		ProgressBar_RectTransform.pivot = new Vector2(0.5f, 0.5f);
		// Anchored across the full width at mid-height, the bar stretches horizontally while
		// offsets of plus and minus 23 give it a fixed height of 46.
		ProgressBar_RectTransform.anchorMax = new Vector2(1.0f, 0.5f);
		ProgressBar_RectTransform.anchorMin = new Vector2(0f, 0.5f);
		ProgressBar_RectTransform.offsetMax = new Vector2(0f, 23.0f);
		ProgressBar_RectTransform.offsetMin = new Vector2(0f, -23.0f);
		ProgressBar_RectTransform.sizeDelta = new Vector2(0f, 46.0f);
		ProgressBar_RectTransform.anchoredPosition = new Vector2(0.0f, 0.0f);
		ProgressBar_RectTransform.anchoredPosition3D = new Vector3(0.0f, 0.0f, 0.0f);
		ProgressBar_RectTransform.localScale = new Vector3(1, 1, 1);
		background_CanvasRenderer.isMask = false;
		// No sprite is assigned to the background or the progress image, so each draws as a solid
		// rectangle in its colour; the fill settings are ignored because the type is not Filled.
		background_Image.type = Image.Type.Sliced;
		background_Image.preserveAspect = false;
		background_Image.fillCenter = true;
		background_Image.fillMethod = Image.FillMethod.Radial360;
		background_Image.fillAmount = 1.0f;
		background_Image.fillClockwise = true;
		background_Image.fillOrigin = 0;
		background_Image.eventAlphaThreshold = 1.0f;
		background_Image.maskable = true;
		background_Image.color = new Color(1.0f, 0.5057707f, 0.1323529f, 1.0f);
		background_Image.useGUILayout = true;
		background_RectTransform.pivot = new Vector2(0.5f, 0.5f);
		background_RectTransform.anchorMax = new Vector2(1, 1);
		background_RectTransform.anchorMin = new Vector2(0, 0);
		background_RectTransform.offsetMax = new Vector2(0, 0);
		background_RectTransform.offsetMin = new Vector2(0, 0);
		background_RectTransform.sizeDelta = new Vector2(0, 0);
		background_RectTransform.anchoredPosition = new Vector2(0, 0);
		background_RectTransform.anchoredPosition3D = new Vector3(0, 0, 0);
		background_RectTransform.localScale = new Vector3(1, 1, 1);
		progress_CanvasRenderer.isMask = false;
		progress_Image.type = Image.Type.Sliced;
		progress_Image.preserveAspect = false;
		progress_Image.fillCenter = true;
		progress_Image.fillMethod = Image.FillMethod.Radial360;
		progress_Image.fillAmount = 1.0f;
		progress_Image.fillClockwise = true;
		progress_Image.fillOrigin = 0;
		progress_Image.eventAlphaThreshold = 1.0f;
		progress_Image.maskable = true;
		progress_Image.color = new Color(1.0f, 0.6f, 0.0f, 1.0f);
		progress_Image.useGUILayout = true;
		progress_RectTransform.pivot = new Vector2(0.5f, 0.5f);
		// anchorMax.x of 0.723 matches the slider value of 0.723, so the fill starts out where the
		// slider would put it anyway.
		progress_RectTransform.anchorMax = new Vector2(0.723f, 1.0f);
		progress_RectTransform.anchorMin = new Vector2(0f, 0f);
		progress_RectTransform.offsetMax = new Vector2(0f, 0f);
		progress_RectTransform.offsetMin = new Vector2(0f, 0f);
		progress_RectTransform.sizeDelta = new Vector2(0f, 0f);
		progress_RectTransform.anchoredPosition = new Vector2(0.0f, 0.0f);
		progress_RectTransform.anchoredPosition3D = new Vector3(0.0f, 0.0f, 0.0f);
		progress_RectTransform.localScale = new Vector3(1, 1, 1);
		smallGear_CanvasRenderer.isMask = false;
		smallGear_Image.sprite = GetSprite(MainGuiHdAtlas.WorkGearSmallHd);
		smallGear_Image.type = Image.Type.Simple;
		smallGear_Image.preserveAspect = false;
		smallGear_Image.fillCenter = true;
		smallGear_Image.fillMethod = Image.FillMethod.Radial360;
		smallGear_Image.fillAmount = 1.0f;
		smallGear_Image.fillClockwise = true;
		smallGear_Image.fillOrigin = 0;
		smallGear_Image.eventAlphaThreshold = 1.0f;
		smallGear_Image.maskable = true;
		smallGear_Image.useGUILayout = true;
		smallGear_RectTransform.pivot = new Vector2(0.5f, 0.5f);
		// With both anchors at the centre, the 50 by 50 size and the position (10, 18) give
		// offsetMin = (10 - 25, 18 - 25) = (-15, -7) and offsetMax = (35, 43).
		smallGear_RectTransform.anchorMax = new Vector2(0.5f, 0.5f);
		smallGear_RectTransform.anchorMin = new Vector2(0.5f, 0.5f);
		smallGear_RectTransform.offsetMax = new Vector2(35.0f, 43.0f);
		smallGear_RectTransform.offsetMin = new Vector2(-15.0f, -7.0f);
		smallGear_RectTransform.sizeDelta = new Vector2(50.0f, 50.0f);
		smallGear_RectTransform.anchoredPosition = new Vector2(10.0f, 18.0f);
		smallGear_RectTransform.anchoredPosition3D = new Vector3(10.0f, 18.0f, -5.0f);
		smallGear_RectTransform.localScale = new Vector3(1, 1, 1);
		bigGear_CanvasRenderer.isMask = false;
		bigGear_Image.sprite = GetSprite(MainGuiHdAtlas.WorkGearLargeHd);
		bigGear_Image.type = Image.Type.Simple;
		bigGear_Image.preserveAspect = false;
		bigGear_Image.fillCenter = true;
		bigGear_Image.fillMethod = Image.FillMethod.Radial360;
		bigGear_Image.fillAmount = 1.0f;
		bigGear_Image.fillClockwise = true;
		bigGear_Image.fillOrigin = 0;
		bigGear_Image.eventAlphaThreshold = 1.0f;
		bigGear_Image.maskable = true;
		bigGear_Image.useGUILayout = true;
		bigGear_RectTransform.pivot = new Vector2(0.5f, 0.5f);
		bigGear_RectTransform.anchorMax = new Vector2(0.5f, 0.5f);
		bigGear_RectTransform.anchorMin = new Vector2(0.5f, 0.5f);
		bigGear_RectTransform.offsetMax = new Vector2(6.0f, 33.0f);
		bigGear_RectTransform.offsetMin = new Vector2(-56.0f, -29.0f);
		// Same centred layout for the 62 by 62 big gear: position (-25, 2) minus half the size
		// gives offsetMin (-56, -29), plus half gives offsetMax (6, 33); both gears share a local
		// z of -5.
		bigGear_RectTransform.sizeDelta = new Vector2(62.0f, 62.0f);
		bigGear_RectTransform.anchoredPosition = new Vector2(-25.0f, 2.0f);
		bigGear_RectTransform.anchoredPosition3D = new Vector3(-25.0f, 2.0f, -5.0f);
		bigGear_RectTransform.localScale = new Vector3(1, 1, 1);
		// Called last, once the view model holds all its references and every rect has its final
		// values.
		viewModelComponent.CallPostAwake();
	}
    #endregion
}

}
