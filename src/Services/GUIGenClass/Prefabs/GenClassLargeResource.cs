/*
 * Builds a horizontal resource readout: a root with a horizontal layout group and an
 * AmountResourceViewModel, holding a Text child followed by an Image child. The view model's value
 * and icon fields are pointed at those two components as soon as each child exists. The layout,
 * text, outline and image settings are filled in afterwards. The view model's post-awake hook runs
 * last, once its references and their settings are in place. BuildInitial must run first, since
 * BuildHierarchy attaches everything to the gameobject it creates.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TalriTec.Utils;
using Zallanex.ViewModels;
using Zallanex.Infrastructure;

namespace Services.GUIGenClass.Prefabs {
	public class GenClassLargeResource : GenClassTextPrefab {
	
		public GenClassLargeResource() {
		
		}
		
		public override void BuildInitial() {
			this.gameobject = new UnityEngine.GameObject("largeResource");
			
		}
		public override void BuildHierarchy() {
			var layoutGroup = GameObjectUtils.GetOrSet<UnityEngine.UI.HorizontalLayoutGroup>(gameobject);
			var resourceViewModel = GameObjectUtils.GetOrSet<Zallanex.ViewModels.AmountResourceViewModel>(gameobject);
			var rootTransform = GameObjectUtils.GetOrSet<UnityEngine.RectTransform>(gameobject);

			// Create gameobject Text
			var Text = new UnityEngine.GameObject("Text");
			// Layer 5 is Unity's built-in UI layer.
			Text.layer = 5;
			Text.transform.parent = gameobject.transform;
			var textRenderer = GameObjectUtils.GetOrSet<UnityEngine.CanvasRenderer>(Text);
			var valueText = GameObjectUtils.GetOrSet<UnityEngine.UI.Text>(Text);
			var textOutline = GameObjectUtils.GetOrSet<UnityEngine.UI.Outline>(Text);
			var textTransform = GameObjectUtils.GetOrSet<UnityEngine.RectTransform>(Text);

			// The reference is wired before the Text is configured; its font, size and placeholder
			// are applied further down to the same component.
			resourceViewModel.value = valueText;

			// Create gameobject Image
			var Image = new UnityEngine.GameObject("Image");
			Image.layer = 5;
			Image.transform.parent = gameobject.transform;
			var imageRenderer = GameObjectUtils.GetOrSet<UnityEngine.CanvasRenderer>(Image);
			var iconImage = GameObjectUtils.GetOrSet<UnityEngine.UI.Image>(Image);
			var imageTransform = GameObjectUtils.GetOrSet<UnityEngine.RectTransform>(Image);

			resourceViewModel.icon = iconImage;


			// Init properties of UnityEngine.UI.HorizontalOrVerticalLayoutGroup
			layoutGroup.spacing = 25f;
			layoutGroup.childForceExpandWidth = false;
			layoutGroup.childForceExpandHeight = false;
			
			// Init properties of UnityEngine.UI.LayoutGroup
			layoutGroup.padding = new UnityEngine.RectOffset(0, 0, 0, 0);
			layoutGroup.childAlignment = UnityEngine.TextAnchor.MiddleCenter;
			
			// Init properties of UnityEngine.MonoBehaviour
			layoutGroup.useGUILayout = true;
			
			// Init properties of UnityEngine.RectTransform
			rootTransform.pivot = new UnityEngine.Vector2(0.5f, 0.5f);
			// Equal anchors at (0, 0) with a zero sizeDelta give the root a zero-sized rect pinned
			// to its parent's bottom-left corner.
			rootTransform.anchorMax = new UnityEngine.Vector2(0f, 0f);
			rootTransform.anchorMin = new UnityEngine.Vector2(0f, 0f);
			rootTransform.offsetMax = new UnityEngine.Vector2(0f, 0f);
			rootTransform.offsetMin = new UnityEngine.Vector2(0f, 0f);
			rootTransform.sizeDelta = new UnityEngine.Vector2(0f, 0f);
			rootTransform.anchoredPosition = new UnityEngine.Vector2(0f, 0f);
			rootTransform.anchoredPosition3D = new UnityEngine.Vector3(0f, 0f, 0f);
			rootTransform.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
			
			// Init properties of UnityEngine.CanvasRenderer
			textRenderer.isMask = false;
			
			// Init properties of UnityEngine.UI.Text
			valueText.font = LoadAsset<UnityEngine.Font>(@"fonts/ttf/officinasanswincttbold");
			// Placeholder amount shown in the text at build time.
			valueText.text = @"100";
			valueText.supportRichText = true;
			valueText.resizeTextForBestFit = false;
			valueText.resizeTextMinSize = 10;
			valueText.resizeTextMaxSize = 40;
			valueText.alignment = UnityEngine.TextAnchor.UpperLeft;
			// Best fit is off, so the 10 to 40 size limits above are not applied and the text
			// renders at size 102.
			valueText.fontSize = 102;
			valueText.horizontalOverflow = UnityEngine.HorizontalWrapMode.Wrap;
			valueText.verticalOverflow = UnityEngine.VerticalWrapMode.Truncate;
			valueText.lineSpacing = 1f;
			valueText.fontStyle = UnityEngine.FontStyle.Normal;
			
			// Init properties of UnityEngine.UI.MaskableGraphic
			valueText.maskable = true;
			
			// Init properties of UnityEngine.MonoBehaviour
			valueText.useGUILayout = true;
			
			// Init properties of UnityEngine.UI.Shadow
			textOutline.effectColor = new UnityEngine.Color(0f, 0f, 0f, 1f);
			// An opaque black outline offset 2 units right and 2 units down.
			textOutline.effectDistance = new UnityEngine.Vector2(2f, -2f);
			textOutline.useGraphicAlpha = true;
			
			// Init properties of UnityEngine.MonoBehaviour
			textOutline.useGUILayout = true;
			
			// Init properties of UnityEngine.RectTransform
			textTransform.pivot = new UnityEngine.Vector2(0.5f, 0.5f);
			textTransform.anchorMax = new UnityEngine.Vector2(0f, 1f);
			textTransform.anchorMin = new UnityEngine.Vector2(0f, 1f);
			textTransform.offsetMax = new UnityEngine.Vector2(0f, 0f);
			textTransform.offsetMin = new UnityEngine.Vector2(0f, 0f);
			textTransform.sizeDelta = new UnityEngine.Vector2(0f, 0f);
			textTransform.anchoredPosition = new UnityEngine.Vector2(0f, 0f);
			textTransform.anchoredPosition3D = new UnityEngine.Vector3(0f, 0f, 0f);
			textTransform.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
			
			// Init properties of UnityEngine.CanvasRenderer
			imageRenderer.isMask = false;
			
			// Init properties of UnityEngine.UI.Image
			iconImage.sprite = GetSprite(MainGuiHdAtlas.MgRewardCashHd);
			// With type Simple, the fill method, amount, direction and origin below have no
			// visible effect; they only apply to Filled images.
			iconImage.type = UnityEngine.UI.Image.Type.Simple;
			iconImage.preserveAspect = false;
			iconImage.fillCenter = true;
			iconImage.fillMethod = UnityEngine.UI.Image.FillMethod.Radial360;
			iconImage.fillAmount = 1f;
			iconImage.fillClockwise = true;
			iconImage.fillOrigin = 0;
			iconImage.eventAlphaThreshold = 1f;
			
			// Init properties of UnityEngine.UI.MaskableGraphic
			iconImage.maskable = true;
			
			// Init properties of UnityEngine.MonoBehaviour
			iconImage.useGUILayout = true;
			
			// Init properties of UnityEngine.RectTransform
			imageTransform.pivot = new UnityEngine.Vector2(0.5f, 0.5f);
			imageTransform.anchorMax = new UnityEngine.Vector2(0f, 1f);
			imageTransform.anchorMin = new UnityEngine.Vector2(0f, 1f);
			imageTransform.offsetMax = new UnityEngine.Vector2(25f, 0f);
			imageTransform.offsetMin = new UnityEngine.Vector2(25f, 0f);
			imageTransform.sizeDelta = new UnityEngine.Vector2(0f, 0f);
			imageTransform.anchoredPosition = new UnityEngine.Vector2(25f, 0f);
			imageTransform.anchoredPosition3D = new UnityEngine.Vector3(25f, 0f, 0f);
			imageTransform.localScale = new UnityEngine.Vector3(1f, 1f, 1f);			// Post Awake actions for Mhl.ViewModels.AmountResourceViewModel
			// Called last so the hook runs with value and icon already assigned and configured.
			resourceViewModel.CallPostAwake();

		}
	}
}
