/*
 * Builds a character-stat widget entirely in code: a root object sized by a LayoutElement and
 * carrying a MiniCharacterStatViewModel, a sliced panel holding a title text and a value text, and
 * a round frame holding an icon image and an info button. BuildInitial creates the root object,
 * and BuildHierarchy must run after it because every child is parented under that root.
 * BuildHierarchy first creates and parents all objects, then hands the two texts, the icon and the
 * button to the view model, then sets layout and visuals. CallPostAwake runs last, once every
 * reference and setting is in place.
 */
using System;
using Zallanex.ViewModels;
using Zallanex.Infrastructure;
using TalriTec.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Services.GUIGenClass.Prefabs
{ 
	public class GenClassRightSmallStat : GenClassTextPrefab
	{
		public GenClassRightSmallStat() : base()
		{
		}

		/// <summary>
		/// Creates only the bare root; the gameobject field it assigns is what BuildHierarchy
		/// attaches components and children to.
		/// </summary>
		public override void BuildInitial()
		{
			gameobject = new GameObject("rightSmallStat");
		}

		public override void BuildHierarchy()
		{
			var layoutElement0 = gameobject.GetOrSet<LayoutElement>();
			var miniCharacterStatViewModel0 = gameobject.GetOrSet<MiniCharacterStatViewModel>();
			var rectTransform0 = gameobject.GetOrSet<RectTransform>();
			var gameObject1 = new GameObject("panel");
			// Layer 5 is Unity's built-in UI layer, set on every child object.
			gameObject1.layer = 5;
			gameObject1.transform.parent = gameobject.transform;
			var canvasRenderer1 = gameObject1.GetOrSet<CanvasRenderer>();
			var image1 = gameObject1.GetOrSet<Image>();
			var rectTransform1 = gameObject1.GetOrSet<RectTransform>();
			var gameObject2 = new GameObject("characteristicName");
			gameObject2.layer = 5;
			gameObject2.transform.parent = gameObject1.transform;
			var canvasRenderer2 = gameObject2.GetOrSet<CanvasRenderer>();
			var text2 = gameObject2.GetOrSet<Text>();
			var shadow2 = gameObject2.GetOrSet<Shadow>();
			var rectTransform2 = gameObject2.GetOrSet<RectTransform>();
			var gameObject3 = new GameObject("characteristicValue");
			gameObject3.layer = 5;
			gameObject3.transform.parent = gameObject1.transform;
			var canvasRenderer3 = gameObject3.GetOrSet<CanvasRenderer>();
			var text3 = gameObject3.GetOrSet<Text>();
			var shadow3 = gameObject3.GetOrSet<Shadow>();
			var rectTransform3 = gameObject3.GetOrSet<RectTransform>();
			var gameObject4 = new GameObject("frame");
			gameObject4.layer = 5;
			gameObject4.transform.parent = gameobject.transform;
			var canvasRenderer4 = gameObject4.GetOrSet<CanvasRenderer>();
			var image4 = gameObject4.GetOrSet<Image>();
			var rectTransform4 = gameObject4.GetOrSet<RectTransform>();
			var gameObject5 = new GameObject("icon");
			gameObject5.layer = 5;
			gameObject5.transform.parent = gameObject4.transform;
			var canvasRenderer5 = gameObject5.GetOrSet<CanvasRenderer>();
			var image5 = gameObject5.GetOrSet<Image>();
			var rectTransform5 = gameObject5.GetOrSet<RectTransform>();
			var gameObject6 = new GameObject("info");
			gameObject6.layer = 5;
			gameObject6.transform.parent = gameObject4.transform;
			var canvasRenderer6 = gameObject6.GetOrSet<CanvasRenderer>();
			var image6 = gameObject6.GetOrSet<Image>();
			var button6 = gameObject6.GetOrSet<Button>();
			var rectTransform6 = gameObject6.GetOrSet<RectTransform>();
			
			// These four assignments are the only link from the view model to the generated
			// children.
			miniCharacterStatViewModel0.title = text2;
			miniCharacterStatViewModel0.value = text3;
			miniCharacterStatViewModel0.icon = image5;
			miniCharacterStatViewModel0.infoButton = button6;
			
			// Both the tint target and the button image point at the same graphic, so ColorTint
			// state changes recolour the info sprite itself.
			button6.targetGraphic = image6;
			button6.image = image6;

			// layoutElement0
			layoutElement0.ignoreLayout = false;
			// A value of -1 leaves that LayoutElement setting unset, so a parent layout group
			// reads only the 155 minimum height and the 455 by 155 preferred size.
			layoutElement0.minWidth = -1.0f;
			layoutElement0.minHeight = 155.0f;
			layoutElement0.preferredWidth = 455.0f;
			layoutElement0.preferredHeight = 155.0f;
			layoutElement0.flexibleWidth = -1.0f;
			layoutElement0.flexibleHeight = -1.0f;
			layoutElement0.useGUILayout = true;
			
			// rectTransform0
			rectTransform0.pivot = new Vector2(0.5f, 0.5f);
			// Anchors and size are all zero at the bottom-left corner, so the root's rectangle
			// comes from the parent layout rather than from these values.
			rectTransform0.anchorMax = new Vector2(0.0f, 0.0f);
			rectTransform0.anchorMin = new Vector2(0.0f, 0.0f);
			rectTransform0.offsetMax = new Vector2(0.0f, 0.0f);
			rectTransform0.offsetMin = new Vector2(0.0f, 0.0f);
			rectTransform0.sizeDelta = new Vector2(0.0f, 0.0f);
			rectTransform0.anchoredPosition = new Vector2(0.0f, 0.0f);
			rectTransform0.anchoredPosition3D = new Vector3(0.0f, 0.0f, 0.0f);
			rectTransform0.localScale = new Vector3(1.0f, 1.0f, 1.0f);

			// canvasRenderer1
			canvasRenderer1.isMask = false;
			
			// image1
			image1.sprite = GetSprite(MainGuiHdAtlas.MgStatspanel3SliceHd);
			// Sliced draws the sprite as a nine-slice so the panel stretches to 370 by 126 without
			// distorting its corners; the fill settings below only apply to the Filled type and
			// have no effect here.
			image1.type = Image.Type.Sliced;
			image1.preserveAspect = false;
			image1.fillCenter = true;
			image1.fillMethod = Image.FillMethod.Radial360;
			image1.fillAmount = 1.0f;
			image1.fillClockwise = true;
			image1.fillOrigin = 0;
			image1.eventAlphaThreshold = 1.0f;
			image1.maskable = true;
			image1.useGUILayout = true;
			
			// rectTransform1
			rectTransform1.pivot = new Vector2(0.5f, 0.5f);
			rectTransform1.anchorMax = new Vector2(0.5f, 0.5f);
			rectTransform1.anchorMin = new Vector2(0.5f, 0.5f);
			// The offsets and the values below agree: width 142.5 + 227.5 = 370, height 53 + 73 =
			// 126, and the centre is ((142.5 - 227.5) / 2, (53 - 73) / 2) = (-42.5, -10).
			rectTransform1.offsetMax = new Vector2(142.5001f, 53.00006f);
			rectTransform1.offsetMin = new Vector2(-227.4999f, -72.99994f);
			rectTransform1.sizeDelta = new Vector2(370.0f, 126.0f);
			rectTransform1.anchoredPosition = new Vector2(-42.49993f, -9.999939f);
			rectTransform1.anchoredPosition3D = new Vector3(-42.49993f, -9.999939f, 0.0f);
			// The negative x scale mirrors the panel sprite horizontally; each text child also has
			// x scale -1, so the two flips cancel and the text reads normally.
			rectTransform1.localScale = new Vector3(-1.0f, 1.0f, 1.0f);

			// canvasRenderer2
			canvasRenderer2.isMask = false;
			
			// text2
			text2.font = (Font) LoadAsset<Font>("fonts/ttf/officinasanswincttbold");
			// Initial text only; the title Text is exposed to the view model, which can replace
			// it.
			text2.text = "Сила";
			text2.supportRichText = true;
			text2.resizeTextForBestFit = false;
			// The min and max sizes are ignored while best fit is off, so the fixed size of 42
			// always applies.
			text2.resizeTextMinSize = 10;
			text2.resizeTextMaxSize = 40;
			text2.alignment = TextAnchor.MiddleCenter;
			text2.fontSize = 42;
			// Text wider than the 234-unit box spills past its edges instead of wrapping, while
			// lines taller than 57 units are cut off.
			text2.horizontalOverflow = HorizontalWrapMode.Overflow;
			text2.verticalOverflow = VerticalWrapMode.Truncate;
			text2.lineSpacing = 1.0f;
			text2.fontStyle = FontStyle.Normal;
			text2.maskable = true;
			text2.useGUILayout = true;
			
			// shadow2
			shadow2.effectColor = new Color(0.0f, 0.0f, 0.0f, 0.5f);
			// Draws a half-transparent black copy 3 units right and 3 down; useGraphicAlpha scales
			// it with the text's own alpha, so the shadow fades with the text.
			shadow2.effectDistance = new Vector2(3.0f, -3.0f);
			shadow2.useGraphicAlpha = true;
			shadow2.useGUILayout = true;
			
			// rectTransform2
			rectTransform2.pivot = new Vector2(0.5f, 0.5f);
			rectTransform2.anchorMax = new Vector2(0.5f, 0.5f);
			rectTransform2.anchorMin = new Vector2(0.5f, 0.5f);
			rectTransform2.offsetMax = new Vector2(134f, 57.5f);
			rectTransform2.offsetMin = new Vector2(-100f, 0.5f);
			rectTransform2.sizeDelta = new Vector2(234f, 57f);
			// Because the parent panel is mirrored, x = 17 lands 17 units left of the panel centre
			// in root space; the value text below uses the same x, 60 units lower at y = -31.
			rectTransform2.anchoredPosition = new Vector2(17f, 29f);
			rectTransform2.anchoredPosition3D = new Vector3(17f, 29f, 0.0f);
			rectTransform2.localScale = new Vector3(-1.0f, 1.0f, 1.0f);

			// canvasRenderer3
			canvasRenderer3.isMask = false;
			
			// text3
			text3.font = (Font) LoadAsset<Font>("fonts/ttf/officinasanswincttbold");
			text3.text = "100/250";
			text3.supportRichText = true;
			text3.resizeTextForBestFit = false;
			text3.resizeTextMinSize = 10;
			text3.resizeTextMaxSize = 40;
			text3.alignment = TextAnchor.MiddleCenter;
			text3.fontSize = 46;
			text3.horizontalOverflow = HorizontalWrapMode.Overflow;
			text3.verticalOverflow = VerticalWrapMode.Truncate;
			text3.lineSpacing = 1.0f;
			text3.fontStyle = FontStyle.Normal;
			text3.maskable = true;
			text3.useGUILayout = true;
			
			// shadow3
			shadow3.effectColor = new Color(0.0f, 0.0f, 0.0f, 0.5f);
			shadow3.effectDistance = new Vector2(3.0f, -3.0f);
			shadow3.useGraphicAlpha = true;
			shadow3.useGUILayout = true;
			
			// rectTransform3
			rectTransform3.pivot = new Vector2(0.5f, 0.5f);
			rectTransform3.anchorMax = new Vector2(0.5f, 0.5f);
			rectTransform3.anchorMin = new Vector2(0.5f, 0.5f);
			rectTransform3.offsetMax = new Vector2(134f, -2.5f);
			rectTransform3.offsetMin = new Vector2(-100f, -59.5f);
			rectTransform3.sizeDelta = new Vector2(234f, 57f);
			rectTransform3.anchoredPosition = new Vector2(17f, -31f);
			rectTransform3.anchoredPosition3D = new Vector3(17f, -31f, 0.0f);
			rectTransform3.localScale = new Vector3(-1.0f, 1.0f, 1.0f);

			// canvasRenderer4
			canvasRenderer4.isMask = false;
			
			// image4
			image4.sprite = GetSprite(MainGuiHdAtlas.MgStatsBlobHd);
			image4.type = Image.Type.Simple;
			image4.preserveAspect = false;
			image4.fillCenter = true;
			image4.fillMethod = Image.FillMethod.Radial360;
			image4.fillAmount = 1.0f;
			image4.fillClockwise = true;
			image4.fillOrigin = 0;
			image4.eventAlphaThreshold = 1.0f;
			image4.maskable = true;
			image4.useGUILayout = true;
			
			// rectTransform4
			rectTransform4.pivot = new Vector2(0.5f, 0.5f);
			rectTransform4.anchorMax = new Vector2(0.5f, 0.5f);
			rectTransform4.anchorMin = new Vector2(0.5f, 0.5f);
			rectTransform4.offsetMax = new Vector2(215.4f, 62.00006f);
			// The frame spans x 71.4 to 215.4, a 144-unit square centred at 143.4; the panel's
			// right edge is at 142.5, so the frame overlaps the panel by 71.1 units.
			rectTransform4.offsetMin = new Vector2(71.39999f, -81.99994f);
			rectTransform4.sizeDelta = new Vector2(144f, 144f);
			rectTransform4.anchoredPosition = new Vector2(143.4f, -9.999943f);
			rectTransform4.anchoredPosition3D = new Vector3(143.4f, -9.999943f, 0.0f);
			rectTransform4.localScale = new Vector3(1.0f, 1.0f, 1.0f);

			// canvasRenderer5
			canvasRenderer5.isMask = false;
			
			// image5
			image5.type = Image.Type.Simple;
			image5.preserveAspect = false;
			image5.fillCenter = true;
			image5.fillMethod = Image.FillMethod.Radial360;
			image5.fillAmount = 1.0f;
			image5.fillClockwise = true;
			image5.fillOrigin = 0;
			image5.eventAlphaThreshold = 1.0f;
			image5.maskable = true;
			image5.useGUILayout = true;
			
			// rectTransform5
			rectTransform5.pivot = new Vector2(0.5f, 0.5f);
			rectTransform5.anchorMax = new Vector2(0.5f, 0.5f);
			rectTransform5.anchorMin = new Vector2(0.5f, 0.5f);
			// Offsets of ±60 give a 120 by 120 square centred in the 144-unit frame, leaving a
			// 12-unit border on each side.
			rectTransform5.offsetMax = new Vector2(60.0f, 60.0f);
			rectTransform5.offsetMin = new Vector2(-60.0f, -60.0f);
			rectTransform5.sizeDelta = new Vector2(120f, 120f);
			rectTransform5.anchoredPosition = new Vector2(0f, 9.5367e-07f);
			rectTransform5.anchoredPosition3D = new Vector3(0f, 9.5367e-07f, 0.0f);
			rectTransform5.localScale = new Vector3(1.0f, 1.0f, 1.0f);

			// canvasRenderer6
			canvasRenderer6.isMask = false;
			
			// image6
			image6.sprite = GetSprite(MainGuiHdAtlas.MgInfoHd);
			image6.type = Image.Type.Simple;
			image6.preserveAspect = false;
			image6.fillCenter = true;
			image6.fillMethod = Image.FillMethod.Radial360;
			image6.fillAmount = 1.0f;
			image6.fillClockwise = true;
			image6.fillOrigin = 0;
			image6.eventAlphaThreshold = 1.0f;
			image6.maskable = true;
			image6.useGUILayout = true;
			
			// button6
			button6.transition = Selectable.Transition.ColorTint;
			button6.interactable = true;
			button6.useGUILayout = true;
			
			// rectTransform6
			rectTransform6.pivot = new Vector2(0.5f, 0.5f);
			// The info button is anchored to the frame's top-right corner; centred at (-20, -20)
			// with size 67 by 69, it reaches 13.5 units past the right edge and 14.5 past the top,
			// matching offsetMax.
			rectTransform6.anchorMax = new Vector2(1.0f, 1.0f);
			rectTransform6.anchorMin = new Vector2(1.0f, 1.0f);
			rectTransform6.offsetMax = new Vector2(13.5f, 14.5f);
			rectTransform6.offsetMin = new Vector2(-53.5f, -54.5f);
			rectTransform6.sizeDelta = new Vector2(67f, 69f);
			rectTransform6.anchoredPosition = new Vector2(-20f, -20f);
			rectTransform6.anchoredPosition3D = new Vector3(-20f, -20f, 0.0f);
			rectTransform6.localScale = new Vector3(1.0f, 1.0f, 1.0f);

			// Called only after the view model's four references are wired and every component is
			// configured, so anything it reads from them sees the final layout.
			miniCharacterStatViewModel0.CallPostAwake();
		}
	}
}
