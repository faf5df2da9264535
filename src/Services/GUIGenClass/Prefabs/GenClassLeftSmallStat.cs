/*
 * Builds a compact character-stat card. The root is sized by a LayoutElement and driven by a
 * MiniCharacterStatViewModel. It holds a sliced background panel containing a title text and a
 * value text, and a frame containing an icon image and a small info button. The frame is created
 * after the panel, so it and its contents draw over the panel where they overlap. Each view-model
 * field (title, value, icon, infoButton) is assigned as soon as its component exists, all visual
 * settings follow, and the view model's post-awake hook runs last. BuildInitial must run first
 * because BuildHierarchy builds on the gameobject it creates.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TalriTec.Utils;
using Zallanex.ViewModels;
using Zallanex.Infrastructure;

namespace Services.GUIGenClass.Prefabs {
	public class GenClassLeftSmallStat : GenClassTextPrefab {
	
		public GenClassLeftSmallStat() {
		
		}
		
		public override void BuildInitial() {
			this.gameobject = new UnityEngine.GameObject("leftSmallStat");
			
		}
		public override void BuildHierarchy() {
			// The LayoutElement reports this card's wanted size to a parent layout group; its
			// values are set further down.
			var layoutElement = GameObjectUtils.GetOrSet<UnityEngine.UI.LayoutElement>(gameobject);
			var statViewModel = GameObjectUtils.GetOrSet<Zallanex.ViewModels.MiniCharacterStatViewModel>(gameobject);
			var rootTransform = GameObjectUtils.GetOrSet<UnityEngine.RectTransform>(gameobject);

			// Create gameobject panel
			var panel = new UnityEngine.GameObject("panel");
			panel.layer = 5;
			panel.transform.parent = gameobject.transform;
			var panelRenderer = GameObjectUtils.GetOrSet<UnityEngine.CanvasRenderer>(panel);
			var panelImage = GameObjectUtils.GetOrSet<UnityEngine.UI.Image>(panel);
			var panelTransform = GameObjectUtils.GetOrSet<UnityEngine.RectTransform>(panel);


			// Create gameobject characteristicName
			var characteristicName = new UnityEngine.GameObject("characteristicName");
			characteristicName.layer = 5;
			// Both texts are children of the panel rather than the root, so their positions below
			// are measured from the panel's centre.
			characteristicName.transform.parent = panel.transform;
			var nameRenderer = GameObjectUtils.GetOrSet<UnityEngine.CanvasRenderer>(characteristicName);
			var nameText = GameObjectUtils.GetOrSet<UnityEngine.UI.Text>(characteristicName);
			var nameShadow = GameObjectUtils.GetOrSet<UnityEngine.UI.Shadow>(characteristicName);
			var nameTransform = GameObjectUtils.GetOrSet<UnityEngine.RectTransform>(characteristicName);

			statViewModel.title = nameText;

			// Create gameobject characteristicValue
			var characteristicValue = new UnityEngine.GameObject("characteristicValue");
			characteristicValue.layer = 5;
			characteristicValue.transform.parent = panel.transform;
			var valueRenderer = GameObjectUtils.GetOrSet<UnityEngine.CanvasRenderer>(characteristicValue);
			var valueText = GameObjectUtils.GetOrSet<UnityEngine.UI.Text>(characteristicValue);
			var valueShadow = GameObjectUtils.GetOrSet<UnityEngine.UI.Shadow>(characteristicValue);
			var valueTransform = GameObjectUtils.GetOrSet<UnityEngine.RectTransform>(characteristicValue);

			statViewModel.value = valueText;

			// Create gameobject frame
			var frame = new UnityEngine.GameObject("frame");
			frame.layer = 5;
			// The frame is a sibling of the panel created after it, so Unity UI draws it on top of
			// the panel.
			frame.transform.parent = gameobject.transform;
			var frameRenderer = GameObjectUtils.GetOrSet<UnityEngine.CanvasRenderer>(frame);
			var frameImage = GameObjectUtils.GetOrSet<UnityEngine.UI.Image>(frame);
			var frameTransform = GameObjectUtils.GetOrSet<UnityEngine.RectTransform>(frame);


			// Create gameobject icon
			var icon = new UnityEngine.GameObject("icon");
			icon.layer = 5;
			icon.transform.parent = frame.transform;
			var iconRenderer = GameObjectUtils.GetOrSet<UnityEngine.CanvasRenderer>(icon);
			var iconImage = GameObjectUtils.GetOrSet<UnityEngine.UI.Image>(icon);
			var iconTransform = GameObjectUtils.GetOrSet<UnityEngine.RectTransform>(icon);

			// No sprite is assigned to this image in this method; only its display settings are
			// set below.
			statViewModel.icon = iconImage;

			// Create gameobject info
			var info = new UnityEngine.GameObject("info");
			info.layer = 5;
			info.transform.parent = frame.transform;
			var infoRenderer = GameObjectUtils.GetOrSet<UnityEngine.CanvasRenderer>(info);
			var infoImage = GameObjectUtils.GetOrSet<UnityEngine.UI.Image>(info);
			// The Button sits on the same object as infoImage, so clicks land on that image's
			// rect.
			var infoButton = GameObjectUtils.GetOrSet<UnityEngine.UI.Button>(info);
			var infoTransform = GameObjectUtils.GetOrSet<UnityEngine.RectTransform>(info);

			statViewModel.infoButton = infoButton;

			// Pointing targetGraphic at the info image lets the ColorTint transition set below
			// tint that image on hover and press.
			infoButton.targetGraphic = infoImage;
			infoButton.image = infoImage;

			// Init properties of UnityEngine.UI.LayoutElement
			layoutElement.ignoreLayout = false;
			// In LayoutElement, -1 means the value is not overridden. Only minimum height 155 and
			// preferred size 455 x 155 are reported; minimum width and both flexible sizes are
			// left unset.
			layoutElement.minWidth = -1f;
			layoutElement.minHeight = 155f;
			layoutElement.preferredWidth = 455f;
			layoutElement.preferredHeight = 155f;
			layoutElement.flexibleWidth = -1f;
			layoutElement.flexibleHeight = -1f;
			
			// Init properties of UnityEngine.MonoBehaviour
			layoutElement.useGUILayout = true;
			
			// Init properties of UnityEngine.RectTransform
			rootTransform.pivot = new UnityEngine.Vector2(0.5f, 0.5f);
			rootTransform.anchorMax = new UnityEngine.Vector2(0f, 0f);
			rootTransform.anchorMin = new UnityEngine.Vector2(0f, 0f);
			rootTransform.offsetMax = new UnityEngine.Vector2(0f, 0f);
			rootTransform.offsetMin = new UnityEngine.Vector2(0f, 0f);
			rootTransform.sizeDelta = new UnityEngine.Vector2(0f, 0f);
			rootTransform.anchoredPosition = new UnityEngine.Vector2(0f, 0f);
			rootTransform.anchoredPosition3D = new UnityEngine.Vector3(0f, 0f, 0f);
			rootTransform.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
			
			// Init properties of UnityEngine.CanvasRenderer
			panelRenderer.isMask = false;
			
			// Init properties of UnityEngine.UI.Image
			panelImage.sprite = GetSprite(MainGuiHdAtlas.MgStatspanel3SliceHd);
			panelImage.type = UnityEngine.UI.Image.Type.Sliced;
			panelImage.preserveAspect = false;
			panelImage.fillCenter = true;
			panelImage.fillMethod = UnityEngine.UI.Image.FillMethod.Radial360;
			panelImage.fillAmount = 1f;
			panelImage.fillClockwise = true;
			panelImage.fillOrigin = 0;
			panelImage.eventAlphaThreshold = 1f;
			
			// Init properties of UnityEngine.UI.MaskableGraphic
			panelImage.maskable = true;
			
			// Init properties of UnityEngine.MonoBehaviour
			panelImage.useGUILayout = true;
			
			// Init properties of UnityEngine.RectTransform
			panelTransform.pivot = new UnityEngine.Vector2(0.5f, 0.5f);
			// With centre anchors and a centre pivot, each offset is anchoredPosition ± half the
			// size. On x, 42.5 ± 185 gives -142.5 and 227.5; on y, -10 ± 63 gives -73 and 53,
			// matching the values set here.
			panelTransform.anchorMax = new UnityEngine.Vector2(0.5f, 0.5f);
			panelTransform.anchorMin = new UnityEngine.Vector2(0.5f, 0.5f);
			panelTransform.offsetMax = new UnityEngine.Vector2(227.5f, 53f);
			panelTransform.offsetMin = new UnityEngine.Vector2(-142.5f, -73f);
			panelTransform.sizeDelta = new UnityEngine.Vector2(370f, 126f);
			panelTransform.anchoredPosition = new UnityEngine.Vector2(42.5f, -10f);
			panelTransform.anchoredPosition3D = new UnityEngine.Vector3(42.5f, -10f, 0f);
			panelTransform.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
			
			// Init properties of UnityEngine.CanvasRenderer
			nameRenderer.isMask = false;
			
			// Init properties of UnityEngine.UI.Text
			nameText.font = LoadAsset<UnityEngine.Font>(@"fonts/ttf/officinasanswincttbold");
			// Placeholder title shown in the text at build time.
			nameText.text = @"Сила";
			nameText.supportRichText = true;
			nameText.resizeTextForBestFit = false;
			nameText.resizeTextMinSize = 10;
			nameText.resizeTextMaxSize = 40;
			nameText.alignment = UnityEngine.TextAnchor.MiddleCenter;
			nameText.fontSize = 42;
			// Overflow lets a long title run past the 234-unit-wide rect instead of wrapping onto
			// another line.
			nameText.horizontalOverflow = UnityEngine.HorizontalWrapMode.Overflow;
			nameText.verticalOverflow = UnityEngine.VerticalWrapMode.Truncate;
			nameText.lineSpacing = 1f;
			nameText.fontStyle = UnityEngine.FontStyle.Normal;
			
			// Init properties of UnityEngine.UI.MaskableGraphic
			nameText.maskable = true;
			
			// Init properties of UnityEngine.MonoBehaviour
			nameText.useGUILayout = true;
			
			// Init properties of UnityEngine.UI.Shadow
			nameShadow.effectColor = new UnityEngine.Color(0f, 0f, 0f, 0.5f);
			// A half-transparent black shadow offset 3 units right and 3 units down.
			nameShadow.effectDistance = new UnityEngine.Vector2(3f, -3f);
			nameShadow.useGraphicAlpha = true;
			
			// Init properties of UnityEngine.MonoBehaviour
			nameShadow.useGUILayout = true;
			
			// Init properties of UnityEngine.RectTransform
			nameTransform.pivot = new UnityEngine.Vector2(0.5f, 0.5f);
			nameTransform.anchorMax = new UnityEngine.Vector2(0.5f, 0.5f);
			nameTransform.anchorMin = new UnityEngine.Vector2(0.5f, 0.5f);
			// The name rect is 234 x 57, centred at (17, 29). It spans x from -100 to 134 and y
			// from 0.5 to 57.5, the upper half of the panel.
			nameTransform.offsetMax = new UnityEngine.Vector2(134f, 57.5f);
			nameTransform.offsetMin = new UnityEngine.Vector2(-100f, 0.5f);
			nameTransform.sizeDelta = new UnityEngine.Vector2(234f, 57f);
			nameTransform.anchoredPosition = new UnityEngine.Vector2(17f, 29f);
			nameTransform.anchoredPosition3D = new UnityEngine.Vector3(17f, 29f, 0f);
			nameTransform.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
			
			// Init properties of UnityEngine.CanvasRenderer
			valueRenderer.isMask = false;
			
			// Init properties of UnityEngine.UI.Text
			valueText.font = LoadAsset<UnityEngine.Font>(@"fonts/ttf/officinasanswincttbold");
			// Placeholder value text at build time.
			valueText.text = @"100/250";
			valueText.supportRichText = true;
			valueText.resizeTextForBestFit = false;
			valueText.resizeTextMinSize = 10;
			valueText.resizeTextMaxSize = 40;
			valueText.alignment = UnityEngine.TextAnchor.MiddleCenter;
			valueText.fontSize = 46;
			valueText.horizontalOverflow = UnityEngine.HorizontalWrapMode.Overflow;
			valueText.verticalOverflow = UnityEngine.VerticalWrapMode.Truncate;
			valueText.lineSpacing = 1f;
			valueText.fontStyle = UnityEngine.FontStyle.Normal;
			
			// Init properties of UnityEngine.UI.MaskableGraphic
			valueText.maskable = true;
			
			// Init properties of UnityEngine.MonoBehaviour
			valueText.useGUILayout = true;
			
			// Init properties of UnityEngine.UI.Shadow
			valueShadow.effectColor = new UnityEngine.Color(0f, 0f, 0f, 0.5f);
			valueShadow.effectDistance = new UnityEngine.Vector2(3f, -3f);
			valueShadow.useGraphicAlpha = true;
			
			// Init properties of UnityEngine.MonoBehaviour
			valueShadow.useGUILayout = true;
			
			// Init properties of UnityEngine.RectTransform
			valueTransform.pivot = new UnityEngine.Vector2(0.5f, 0.5f);
			valueTransform.anchorMax = new UnityEngine.Vector2(0.5f, 0.5f);
			valueTransform.anchorMin = new UnityEngine.Vector2(0.5f, 0.5f);
			valueTransform.offsetMax = new UnityEngine.Vector2(134f, -2.5f);
			// The value rect has the same 234 x 57 size, centred at (17, -31). It spans y from
			// -59.5 to -2.5, leaving a 3-unit gap below the name rect.
			valueTransform.offsetMin = new UnityEngine.Vector2(-100f, -59.5f);
			valueTransform.sizeDelta = new UnityEngine.Vector2(234f, 57f);
			valueTransform.anchoredPosition = new UnityEngine.Vector2(17f, -31f);
			valueTransform.anchoredPosition3D = new UnityEngine.Vector3(17f, -31f, 0f);
			valueTransform.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
			
			// Init properties of UnityEngine.CanvasRenderer
			frameRenderer.isMask = false;
			
			// Init properties of UnityEngine.UI.Image
			frameImage.sprite = GetSprite(MainGuiHdAtlas.MgStatsBlobHd);
			// Simple type draws the whole sprite stretched to the rect; the fill settings below
			// have no effect.
			frameImage.type = UnityEngine.UI.Image.Type.Simple;
			frameImage.preserveAspect = false;
			frameImage.fillCenter = true;
			frameImage.fillMethod = UnityEngine.UI.Image.FillMethod.Radial360;
			frameImage.fillAmount = 1f;
			frameImage.fillClockwise = true;
			frameImage.fillOrigin = 0;
			frameImage.eventAlphaThreshold = 1f;
			
			// Init properties of UnityEngine.UI.MaskableGraphic
			frameImage.maskable = true;
			
			// Init properties of UnityEngine.MonoBehaviour
			frameImage.useGUILayout = true;
			
			// Init properties of UnityEngine.RectTransform
			frameTransform.pivot = new UnityEngine.Vector2(0.5f, 0.5f);
			frameTransform.anchorMax = new UnityEngine.Vector2(0.5f, 0.5f);
			frameTransform.anchorMin = new UnityEngine.Vector2(0.5f, 0.5f);
			// The frame is 144 x 144, centred at about (-143.4, -10), so it spans x from -215.4 to
			// -71.4. That straddles the panel's left edge at -142.5, so the frame covers the
			// panel's left end.
			frameTransform.offsetMax = new UnityEngine.Vector2(-71.39999f, 62.00006f);
			frameTransform.offsetMin = new UnityEngine.Vector2(-215.4f, -81.99994f);
			frameTransform.sizeDelta = new UnityEngine.Vector2(144f, 144f);
			frameTransform.anchoredPosition = new UnityEngine.Vector2(-143.4f, -9.999943f);
			frameTransform.anchoredPosition3D = new UnityEngine.Vector3(-143.4f, -9.999943f, 0f);
			frameTransform.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
			
			// Init properties of UnityEngine.CanvasRenderer
			iconRenderer.isMask = false;
			
			// Init properties of UnityEngine.UI.Image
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
			iconTransform.pivot = new UnityEngine.Vector2(0.5f, 0.5f);
			iconTransform.anchorMax = new UnityEngine.Vector2(0.5f, 0.5f);
			iconTransform.anchorMin = new UnityEngine.Vector2(0.5f, 0.5f);
			iconTransform.offsetMax = new UnityEngine.Vector2(60f, 60f);
			iconTransform.offsetMin = new UnityEngine.Vector2(-60f, -60f);
			iconTransform.sizeDelta = new UnityEngine.Vector2(120f, 120f);
			// The y value 9.5367e-07 is effectively zero. The 120 x 120 icon is therefore centred
			// in the 144 x 144 frame with 12 units of margin on each side.
			iconTransform.anchoredPosition = new UnityEngine.Vector2(0f, 9.5367e-07f);
			iconTransform.anchoredPosition3D = new UnityEngine.Vector3(0f, 9.5367e-07f, 0f);
			iconTransform.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
			
			// Init properties of UnityEngine.CanvasRenderer
			infoRenderer.isMask = false;
			
			// Init properties of UnityEngine.UI.Image
			infoImage.sprite = GetSprite(MainGuiHdAtlas.MgInfoHd);
			infoImage.type = UnityEngine.UI.Image.Type.Simple;
			infoImage.preserveAspect = false;
			infoImage.fillCenter = true;
			infoImage.fillMethod = UnityEngine.UI.Image.FillMethod.Radial360;
			infoImage.fillAmount = 1f;
			infoImage.fillClockwise = true;
			infoImage.fillOrigin = 0;
			infoImage.eventAlphaThreshold = 1f;
			
			// Init properties of UnityEngine.UI.MaskableGraphic
			infoImage.maskable = true;
			
			// Init properties of UnityEngine.MonoBehaviour
			infoImage.useGUILayout = true;
			
			// Init properties of UnityEngine.UI.Selectable
			infoButton.transition = UnityEngine.UI.Selectable.Transition.ColorTint;
			infoButton.interactable = true;
			
			// Init properties of UnityEngine.MonoBehaviour
			infoButton.useGUILayout = true;
			
			// Init properties of UnityEngine.RectTransform
			infoTransform.pivot = new UnityEngine.Vector2(0.5f, 0.5f);
			// The info button is anchored to the frame's top-left corner. At 67 x 69, centred at
			// (20, -20), it spans x from -13.5 to 53.5 and y from -54.5 to 14.5, so it pokes
			// slightly past the frame's top and left edges.
			infoTransform.anchorMax = new UnityEngine.Vector2(0f, 1f);
			infoTransform.anchorMin = new UnityEngine.Vector2(0f, 1f);
			infoTransform.offsetMax = new UnityEngine.Vector2(53.5f, 14.5f);
			infoTransform.offsetMin = new UnityEngine.Vector2(-13.5f, -54.5f);
			infoTransform.sizeDelta = new UnityEngine.Vector2(67f, 69f);
			infoTransform.anchoredPosition = new UnityEngine.Vector2(20f, -20f);
			infoTransform.anchoredPosition3D = new UnityEngine.Vector3(20f, -20f, 0f);
			infoTransform.localScale = new UnityEngine.Vector3(1f, 1f, 1f);			// Post Awake actions for Mhl.ViewModels.MiniCharacterStatViewModel
			// Runs last so the hook sees title, value, icon and infoButton already assigned and
			// configured.
			statViewModel.CallPostAwake();
		}
	}
}
