/*
 * Builds a UI element in code: BuildInitial creates the root GameObject, and BuildHierarchy reads
 * that root, so it must run afterwards. BuildHierarchy adds a horizontal layout and a size fitter
 * to the root, creates a Text child and a Panel child holding an Icon image, then sets every
 * component's properties. Only the Text takes part in the root's layout, because the Panel opts
 * out through its LayoutElement. The fitter then sizes the root's width to that layout's preferred
 * width. The icon is centred at x 31.7, inside the 52-unit left padding that the layout keeps
 * before the text.
 */
namespace Services.GUIGenClass.Prefabs
{
	using System;
	
	using UnityEngine;
	
	using Zallanex;
	using Zallanex.Infrastructure;
	
	
	public class GenClassMapTitlePrice : GenClassTextPrefab
	{
		public GenClassMapTitlePrice()
			: base()
		{

		}
		
		public override void BuildInitial()
		{
			gameobject = new GameObject("MapTitlePrice");
		}

		public override void BuildHierarchy()
		{
			#region Autogeneration...
			
			#region Components...
			
			var	_CanvasRenderer = TalriTec.Utils.GameObjectUtils.GetOrSet<CanvasRenderer>(gameobject);
			var	_HorizontalLayoutGroup = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.HorizontalLayoutGroup>(gameobject);
			var	_ContentSizeFitter = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.ContentSizeFitter>(gameobject);
			var	_RectTransform = TalriTec.Utils.GameObjectUtils.GetOrSet<RectTransform>(gameobject);
			
			#endregion
			
			#region Sub-Prefabs...
			
			// Text and Panel are siblings under the root, and the Text is the layout group's only
			// child that takes part in layout.
			var g_0 = new GameObject("Text");
			g_0.layer = (5);
			g_0.transform.parent = gameobject.transform;
			
			var t_0_CanvasRenderer = TalriTec.Utils.GameObjectUtils.GetOrSet<CanvasRenderer>(g_0);
			var t_0_Text = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.Text>(g_0);
			var t_0_Shadow = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.Shadow>(g_0);
			var t_0_RectTransform = TalriTec.Utils.GameObjectUtils.GetOrSet<RectTransform>(g_0);
			
			var g_1 = new GameObject("Panel");
			g_1.layer = (5);
			g_1.transform.parent = gameobject.transform;
			
			var t_1_CanvasRenderer = TalriTec.Utils.GameObjectUtils.GetOrSet<CanvasRenderer>(g_1);
			var t_1_LayoutElement = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.LayoutElement>(g_1);
			var t_1_RectTransform = TalriTec.Utils.GameObjectUtils.GetOrSet<RectTransform>(g_1);
			
			// Despite its index-style name, Icon is parented to the Panel (g_1), not to the Text,
			// so its anchors and offsets below are relative to the Panel's rect.
			var g_0_0 = new GameObject("Icon");
			g_0_0.layer = (5);
			g_0_0.transform.parent = g_1.transform;
			
			var t_0_0_CanvasRenderer = TalriTec.Utils.GameObjectUtils.GetOrSet<CanvasRenderer>(g_0_0);
			var t_0_0_Image = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.Image>(g_0_0);
			var t_0_0_LayoutElement = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.LayoutElement>(g_0_0);
			var t_0_0_RectTransform = TalriTec.Utils.GameObjectUtils.GetOrSet<RectTransform>(g_0_0);
			
			#endregion
			
			#region Settings...
			
			_CanvasRenderer.isMask = (false);
			_HorizontalLayoutGroup.spacing = (0f);
			_HorizontalLayoutGroup.childForceExpandWidth = (true);
			_HorizontalLayoutGroup.childForceExpandHeight = (true);
			// The left padding of 52 keeps room before the text, and the top value of -2 lets the
			// text start two units above the root's top edge.
			_HorizontalLayoutGroup.padding = (new RectOffset(52, 0, -2, 0));
			_HorizontalLayoutGroup.childAlignment = (TextAnchor.MiddleLeft);
			_HorizontalLayoutGroup.useGUILayout = (true);
			// Width follows the layout's preferred width (52 padding plus the text's preferred
			// width), so longer text widens the root; height keeps the value set below.
			_ContentSizeFitter.horizontalFit = (UnityEngine.UI.ContentSizeFitter.FitMode.PreferredSize);
			_ContentSizeFitter.verticalFit = (UnityEngine.UI.ContentSizeFitter.FitMode.Unconstrained);
			_ContentSizeFitter.useGUILayout = (true);
			_RectTransform.pivot = (new Vector2(0.5f, 0.5f));
			_RectTransform.anchorMax = (new Vector2(0f, 1f));
			_RectTransform.anchorMin = (new Vector2(0f, 1f));
			// Offsets, size and anchored position describe one rect, and later assignments win, so
			// they must stay consistent: width is 1395.23 - 1203.17 = 192.06 and height is -85.9 -
			// (-222.9) = 137. With pivot 0.5 the centre is (1203.17 + 1395.23) / 2 = 1299.2 and
			// (-222.9 - 85.9) / 2 = -154.4.
			_RectTransform.offsetMax = (new Vector2(1395.23f, -85.89999f));
			_RectTransform.offsetMin = (new Vector2(1203.17f, -222.9f));
			_RectTransform.sizeDelta = (new Vector2(192.0608f, 137f));
			_RectTransform.anchoredPosition = (new Vector2(1299.2f, -154.4f));
			_RectTransform.anchoredPosition3D = (new Vector3(1299.2f, -154.4f, 0f));
			_RectTransform.localScale = (new Vector3(1f, 1f, 1f));
			
			t_0_CanvasRenderer.isMask = (false);
			t_0_Text.font = LoadAsset<Font>("fonts/ttf/officinasanswincttbold");
			// This is only the initial text; with horizontal overflow it is not clipped, and its
			// preferred width drives the root's width through the fitter.
			t_0_Text.text = ("54654");
			t_0_Text.supportRichText = (true);
			// Min and max sizes apply only when best fit is on; with it off, the fixed fontSize of
			// 52 is used.
			t_0_Text.resizeTextForBestFit = (false);
			t_0_Text.resizeTextMinSize = (10);
			t_0_Text.resizeTextMaxSize = (40);
			t_0_Text.alignment = (TextAnchor.MiddleCenter);
			t_0_Text.fontSize = (52);
			t_0_Text.horizontalOverflow = (HorizontalWrapMode.Overflow);
			t_0_Text.verticalOverflow = (VerticalWrapMode.Overflow);
			t_0_Text.lineSpacing = (1f);
			t_0_Text.fontStyle = (FontStyle.Normal);
			t_0_Text.maskable = (true);
			t_0_Text.useGUILayout = (true);
			// Dark shadow drawn 3 units right and 3 units down, fading with the text's alpha.
			t_0_Shadow.effectColor = (new Color(0.05882353f, 0.1215686f, 0.2196078f, 1f));
			t_0_Shadow.effectDistance = (new Vector2(3f, -3f));
			t_0_Shadow.useGraphicAlpha = (true);
			t_0_Shadow.useGUILayout = (true);
			t_0_RectTransform.pivot = (new Vector2(0.5f, 0.5f));
			t_0_RectTransform.anchorMax = (new Vector2(0f, 1f));
			t_0_RectTransform.anchorMin = (new Vector2(0f, 1f));
			// The text rect starts at x 52, right after the padding, and ends at the root width
			// 192.0608, giving a width of 140.0608; its centre x, (52 + 192.0608) / 2 = 122.0304,
			// matches the anchored position.
			t_0_RectTransform.offsetMax = (new Vector2(192.0608f, 1f));
			t_0_RectTransform.offsetMin = (new Vector2(52f, -136f));
			t_0_RectTransform.sizeDelta = (new Vector2(140.0608f, 137f));
			t_0_RectTransform.anchoredPosition = (new Vector2(122.0304f, -67.5f));
			t_0_RectTransform.anchoredPosition3D = (new Vector3(122.0304f, -67.5f, 0f));
			t_0_RectTransform.localScale = (new Vector3(1f, 1f, 1f));
			
			t_1_CanvasRenderer.isMask = (false);
			// ignoreLayout keeps the layout group from moving or sizing the Panel, and the -1
			// values leave every size preference unset.
			t_1_LayoutElement.ignoreLayout = (true);
			t_1_LayoutElement.minWidth = (-1f);
			t_1_LayoutElement.minHeight = (-1f);
			t_1_LayoutElement.preferredWidth = (-1f);
			t_1_LayoutElement.preferredHeight = (-1f);
			t_1_LayoutElement.flexibleWidth = (-1f);
			t_1_LayoutElement.flexibleHeight = (-1f);
			t_1_LayoutElement.useGUILayout = (true);
			t_1_RectTransform.pivot = (new Vector2(0.5f, 0.5f));
			// Anchored to the root's left edge at mid height; zero width and a height of 137 make
			// the Panel a vertical line at x 31.7 that serves as the icon's origin.
			t_1_RectTransform.anchorMax = (new Vector2(0f, 0.5f));
			t_1_RectTransform.anchorMin = (new Vector2(0f, 0.5f));
			t_1_RectTransform.offsetMax = (new Vector2(31.7f, 68.5f));
			t_1_RectTransform.offsetMin = (new Vector2(31.7f, -68.5f));
			t_1_RectTransform.sizeDelta = (new Vector2(0f, 137f));
			t_1_RectTransform.anchoredPosition = (new Vector2(31.7f, 0f));
			t_1_RectTransform.anchoredPosition3D = (new Vector3(31.7f, 0f, 0f));
			t_1_RectTransform.localScale = (new Vector3(1f, 1f, 1f));
			
			t_0_0_CanvasRenderer.isMask = (false);
			t_0_0_Image.sprite = GetSprite(MainGuiHdAtlas.GuiTopbarNrjHd);
			t_0_0_Image.type = (UnityEngine.UI.Image.Type.Simple);
			t_0_0_Image.preserveAspect = (false);
			t_0_0_Image.fillCenter = (true);
			t_0_0_Image.fillMethod = (UnityEngine.UI.Image.FillMethod.Radial360);
			t_0_0_Image.fillAmount = (1f);
			t_0_0_Image.fillClockwise = (true);
			t_0_0_Image.fillOrigin = (0);
			t_0_0_Image.eventAlphaThreshold = (1f);
			t_0_0_Image.maskable = (true);
			t_0_0_Image.useGUILayout = (true);
			t_0_0_LayoutElement.ignoreLayout = (true);
			t_0_0_LayoutElement.minWidth = (-1f);
			t_0_0_LayoutElement.minHeight = (-1f);
			t_0_0_LayoutElement.preferredWidth = (-1f);
			t_0_0_LayoutElement.preferredHeight = (-1f);
			t_0_0_LayoutElement.flexibleWidth = (-1f);
			t_0_0_LayoutElement.flexibleHeight = (-1f);
			t_0_0_LayoutElement.useGUILayout = (true);
			t_0_0_RectTransform.pivot = (new Vector2(0.5f, 0.5f));
			// Anchored at the Panel's top-left, giving a 50 by 50 box centred on the Panel's x
			// (31.7 in root space) and 66.1 below its top, which is 2.4 above the Panel's centre
			// at 68.5.
			t_0_0_RectTransform.anchorMax = (new Vector2(0f, 1f));
			t_0_0_RectTransform.anchorMin = (new Vector2(0f, 1f));
			t_0_0_RectTransform.offsetMax = (new Vector2(25f, -41.1f));
			t_0_0_RectTransform.offsetMin = (new Vector2(-25f, -91.1f));
			t_0_0_RectTransform.sizeDelta = (new Vector2(50f, 50f));
			t_0_0_RectTransform.anchoredPosition = (new Vector2(0f, -66.1f));
			t_0_0_RectTransform.anchoredPosition3D = (new Vector3(0f, -66.1f, 0f));
			t_0_0_RectTransform.localScale = (new Vector3(1f, 1f, 1f));
			
			#endregion
			
			#endregion
		}
	}
}
