/*
 * Builds a clickable UI arrow with a caption entirely in code. BuildInitial creates the root
 * object. BuildHierarchy then adds the view model, canvas group and button to that root and nests
 * a content child holding an arrow image and an outlined text label. It sets their layout and
 * look, and hands the image, label and content to the view model before calling its CallPostAwake.
 * BuildHierarchy reads the gameobject field, so BuildInitial has to run first.
 */
using TalriTec.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Services.GUIGenClass.Prefabs {
	public class GenClassSmhArrow : GenClassTextPrefab {

		public GenClassSmhArrow ()
		{
		}

		public override void BuildInitial ()
		{
			gameobject = new GameObject ("SmhArrow");
		}

		public override void BuildHierarchy ()
		{
			SmhArrowViewModel _smhArrowViewModel = gameobject.GetOrSet<SmhArrowViewModel> ();
			CanvasGroup _canvasGroup = gameobject.GetOrSet<CanvasGroup> ();
			Button _button = gameobject.GetOrSet<Button> ();
			RectTransform _rectTransform = gameobject.GetOrSet<RectTransform> ();
			GameObject _content = new GameObject ("content");
			// Layer 0 is Unity's Default layer; the arrow and text children use it too.
			_content.layer = 0;
			// Assigning transform.parent keeps the world position, but the RectTransform values
			// set below then place the child relative to the root.
			_content.transform.parent = gameobject.transform;
			CanvasRenderer _canvasRenderer = _content.GetOrSet<CanvasRenderer> ();
			RectTransform _RectTransform_1 = _content.GetOrSet<RectTransform> ();
			GameObject _arrow = new GameObject ("arrow");
			_arrow.layer = 0;
			_arrow.transform.parent = _content.transform;
			CanvasRenderer _canvasRenderer_1 = _arrow.GetOrSet<CanvasRenderer> ();
			RawImage _rawImage = _arrow.GetOrSet<RawImage> ();
			RectTransform _RectTransform_ = _arrow.GetOrSet<RectTransform> ();
			GameObject _text = new GameObject ("text");
			_text.layer = 0;
			_text.transform.parent = _content.transform;
			CanvasRenderer _canvasRenderer_2 = _text.GetOrSet<CanvasRenderer> ();
			Text _text_1 = _text.GetOrSet<Text> ();
			Outline _Outline_ = _text.GetOrSet<Outline> ();
			RectTransform _RectTransform_2 = _text.GetOrSet<RectTransform> ();
			_smhArrowViewModel.arrow = _rawImage;
			_smhArrowViewModel.label = _text_1;
			// Only the arrow image receives the button's color tint; the label is not a target
			// graphic.
			_button.targetGraphic = _rawImage;
			_smhArrowViewModel.localScale = 1f;
			_smhArrowViewModel.localScaleArrow = 1.5f;
			_smhArrowViewModel.content = _content;
			_canvasGroup.alpha = 1;
			_canvasGroup.interactable = true;
			_canvasGroup.blocksRaycasts = true;
			// With ignoreParentGroups set, the alpha, interactable and raycast settings of any
			// enclosing CanvasGroup do not apply to this arrow.
			_canvasGroup.ignoreParentGroups = true;
			// Setting tag through a component sets the root GameObject's tag, so this line and the
			// button line write the same tag; Unity throws if the tag is not defined in the
			// project.
			_canvasGroup.tag = "UnblockableUi";
			_button.transition = Selectable.Transition.ColorTint;
			_button.interactable = true;
			_button.useGUILayout = true;
			_button.tag = "UnblockableUi";
			_rectTransform.pivot = new Vector2 (0.5f, 0.5f);
			_rectTransform.anchorMax = new Vector2 (0.5f, 0.5f);
			_rectTransform.anchorMin = new Vector2 (0.5f, 0.5f);
			// With centered anchors, each later setter restates the earlier ones: offsets
			// (2200,652) to (2300,752) give a 100x100 box centered at (2250,702), which sizeDelta
			// and anchoredPosition repeat, and anchoredPosition3D adds z 48.
			_rectTransform.offsetMax = new Vector2 (2300f, 752f);
			_rectTransform.offsetMin = new Vector2 (2200f, 652f);
			_rectTransform.sizeDelta = new Vector2 (100f, 100f);
			_rectTransform.anchoredPosition = new Vector2 (2250f, 702f);
			_rectTransform.anchoredPosition3D = new Vector3 (2250f, 702f, 48f);
			_rectTransform.localScale = new Vector3 (1f, 1f, 1f);
			_canvasRenderer.isMask = false;
			_RectTransform_1.pivot = new Vector2 (0.5f, 0.5f);
			// Content stretches over the whole root with zero offsets, so it takes the root's
			// 100x100 size.
			_RectTransform_1.anchorMax = new Vector2 (1, 1);
			_RectTransform_1.anchorMin = new Vector2 (0f, 0f);
			_RectTransform_1.offsetMax = new Vector2 (0f, 0f);
			_RectTransform_1.offsetMin = new Vector2 (0f, 0f);
			_RectTransform_1.sizeDelta = new Vector2 (0f, 0f);
			_RectTransform_1.anchoredPosition = new Vector2 (0f, 0f);
			_RectTransform_1.anchoredPosition3D = new Vector3 (0f, 0f, 0f);
			_RectTransform_1.localScale = new Vector3 (1f, 1f, 1f);
			_canvasRenderer_1.isMask = false;
			_rawImage.texture = LoadAsset<Texture2D> ("gui/tutor_arrow_hd");
			_rawImage.uvRect = new Rect (0f, 0f, 1f, 1f);
			_rawImage.maskable = true;
			_rawImage.useGUILayout = true;
			_RectTransform_.pivot = new Vector2 (0.5f, 0.5f);
			_RectTransform_.anchorMax = new Vector2 (0.5f, 0.5f);
			_RectTransform_.anchorMin = new Vector2 (0.5f, 0.5f);
			// Offsets (-50,-95) to (50,5) make a 100x100 arrow centered 45 units below the
			// content's center.
			_RectTransform_.offsetMax = new Vector2 (50f, 5f);
			_RectTransform_.offsetMin = new Vector2 (-50f, -95f);
			_RectTransform_.sizeDelta = new Vector2 (100f, 100f);
			_RectTransform_.anchoredPosition = new Vector2 (0f, -45f);
			_RectTransform_.anchoredPosition3D = new Vector3 (0f, -45f, 0f);
			_RectTransform_.localScale = new Vector3 (1f, 1f, 1f);
			_canvasRenderer_2.isMask = false;
			_text_1.font = LoadAsset<Font> ("fonts/Ubuntu-B");
			_text_1.text = "Достаньте телефон";
			_text_1.supportRichText = true;
			// Best fit is off, so the 10 to 40 size limits are unused and fontSize 48 applies.
			_text_1.resizeTextForBestFit = false;
			_text_1.resizeTextMinSize = 10;
			_text_1.resizeTextMaxSize = 40;
			_text_1.alignment = TextAnchor.MiddleCenter;
			_text_1.fontSize = 48;
			_text_1.horizontalOverflow = HorizontalWrapMode.Wrap;
			// Text that wraps past the 120-unit height of the box is cut off.
			_text_1.verticalOverflow = VerticalWrapMode.Truncate;
			_text_1.lineSpacing = 1f;
			_text_1.fontStyle = FontStyle.Normal;
			_text_1.maskable = true;
			_text_1.color = new Color (0.7060729f, 1f, 0.9623086f, 1f);
			_text_1.useGUILayout = true;
			_Outline_.effectColor = new Color (0f, 0f, 0f, 1f);
			// An offset of (3,-3) draws the black outline shifted right and down.
			_Outline_.effectDistance = new Vector2 (3f, -3f);
			_Outline_.useGraphicAlpha = true;
			_Outline_.useGUILayout = true;
			_RectTransform_2.pivot = new Vector2 (0.5f, 0.5f);
			_RectTransform_2.anchorMax = new Vector2 (0.5f, 0.5f);
			_RectTransform_2.anchorMin = new Vector2 (0.5f, 0.5f);
			// The label box is 284.41 wide and 120 high, centered 97 above the content center, so
			// its bottom edge at 37 sits above the arrow's top edge at 5.
			_RectTransform_2.offsetMax = new Vector2 (142.205f, 157f);
			_RectTransform_2.offsetMin = new Vector2 (-142.205f, 37f);
			_RectTransform_2.sizeDelta = new Vector2 (284.41f, 120f);
			_RectTransform_2.anchoredPosition = new Vector2 (0f, 97f);
			_RectTransform_2.anchoredPosition3D = new Vector3 (0f, 97f, 0f);
			_RectTransform_2.localScale = new Vector3 (1f, 1f, 1f);
			// Called last, after every reference and value above has been assigned.
			_smhArrowViewModel.CallPostAwake ();
		}
	}
}
