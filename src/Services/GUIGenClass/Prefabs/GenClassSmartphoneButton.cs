/*
 * Builds, in code, a smartphone button: a fixed-size root anchored near the screen's bottom-right
 * corner, holding a content object that carries the Button and an Animator. Under content are
 * three identical ring-wave images, then a larger background image that the Button tints, with a
 * call icon on top of it. BuildInitial creates the root and stores it in the inherited gameobject
 * field. BuildHierarchy creates the children, passes the call icon and content object to the view
 * model, sets layout and appearance, and finally calls CallPostAwake. Because children are
 * appended in creation order, each later sibling draws over the earlier ones.
 */
namespace Services.GUIGenClass.Prefabs
{
	public class GenClassSmartphoneButton : GenClassTextPrefab
	{
		public GenClassSmartphoneButton() {}
		/// <summary>
		/// Creates only the root and stores it in the inherited gameobject field, which
		/// BuildHierarchy needs. The root's layer is not set, unlike every child.
		/// </summary>
		public override void BuildInitial()
		{
			gameobject = new UnityEngine.GameObject("smartphoneButton");
			}
		/// <summary>
		/// Creates content and its children, wires the view model and the Button, sets each
		/// object's layout and images, and only then calls CallPostAwake, so the view model starts
		/// with all of its references assigned.
		/// </summary>
		public override void BuildHierarchy()
		{
			SmartphoneButtonViewModel smartphoneButtonViewModel = TalriTec.Utils.GameObjectUtils.GetOrSet<SmartphoneButtonViewModel>(gameobject);
			UnityEngine.RectTransform rectTransform = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.RectTransform>(gameobject);
			// The Button and Animator sit on content, not on the root. The root keeps only the
			// view model and the overall placement.
			UnityEngine.GameObject content = new UnityEngine.GameObject("content");
			content.layer = 5;
			content.transform.parent = gameobject.transform;
			UnityEngine.CanvasRenderer canvasRenderer = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.CanvasRenderer>(content);
			UnityEngine.UI.Button button = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.Button>(content);
			UnityEngine.Animator animator = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.Animator>(content);
			UnityEngine.RectTransform contentRectTransform = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.RectTransform>(content);
			// The three ring images are created before background, so they render behind it and
			// stay hidden wherever background overlaps them.
			UnityEngine.GameObject smart1 = new UnityEngine.GameObject("smart1");
			smart1.layer = 5;
			smart1.transform.parent = content.transform;
			UnityEngine.CanvasRenderer smart1CanvasRenderer = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.CanvasRenderer>(smart1);
			UnityEngine.UI.Image smart1Image = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.Image>(smart1);
			UnityEngine.RectTransform smart1RectTransform = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.RectTransform>(smart1);
			UnityEngine.GameObject smart2 = new UnityEngine.GameObject("smart2");
			smart2.layer = 5;
			smart2.transform.parent = content.transform;
			UnityEngine.CanvasRenderer smart2CanvasRenderer = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.CanvasRenderer>(smart2);
			UnityEngine.UI.Image smart2Image = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.Image>(smart2);
			UnityEngine.RectTransform smart2RectTransform = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.RectTransform>(smart2);
			UnityEngine.GameObject smart3 = new UnityEngine.GameObject("smart3");
			smart3.layer = 5;
			smart3.transform.parent = content.transform;
			UnityEngine.CanvasRenderer smart3CanvasRenderer = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.CanvasRenderer>(smart3);
			UnityEngine.UI.Image smart3Image = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.Image>(smart3);
			UnityEngine.RectTransform smart3RectTransform = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.RectTransform>(smart3);
			// Background is the Button's target graphic but has no event handler of its own. A
			// click on it goes up the hierarchy to the Button on content.
			UnityEngine.GameObject background = new UnityEngine.GameObject("background");
			background.layer = 5;
			background.transform.parent = content.transform;
			UnityEngine.CanvasRenderer backgroundCanvasRenderer = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.CanvasRenderer>(background);
			UnityEngine.UI.Image image = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.Image>(background);
			UnityEngine.RectTransform backgroundRectTransform = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.RectTransform>(background);
			// The call icon is nested under background, so it draws on top of it and follows its
			// position.
			UnityEngine.GameObject iconCall = new UnityEngine.GameObject("iconCall");
			iconCall.layer = 5;
			iconCall.transform.parent = background.transform;
			UnityEngine.CanvasRenderer iconCallCanvasRenderer = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.CanvasRenderer>(iconCall);
			UnityEngine.UI.Image iconCallImage = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.Image>(iconCall);
			UnityEngine.RectTransform iconCallRectTransform = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.RectTransform>(iconCall);
			// The view model receives the call icon Image and the content GameObject, with both
			// flags set to false.
			smartphoneButtonViewModel.iconCall = iconCallImage;
			button.targetGraphic = image;
			button.image = image;
			smartphoneButtonViewModel.content = content;
			smartphoneButtonViewModel.isModal = false;
			smartphoneButtonViewModel.dontShowSmartphoneWhenClosed = false;
			rectTransform.pivot = new UnityEngine.Vector2(
				0.5f,
				0.5f
			);
			rectTransform.anchorMax = new UnityEngine.Vector2(
				1f,
				0f
			);
			rectTransform.anchorMin = new UnityEngine.Vector2(
				1f,
				0f
			);
			// The anchor is the parent's bottom-right corner. offsetMin (-210, 20) and offsetMax
			// (-20, 336) give a sizeDelta of 190 × 316 with 20-unit margins from the right and
			// bottom edges. With the pivot centred, anchoredPosition is the midpoint: (-210 +
			// -20)/2 = -115 and (20 + 336)/2 = 178.
			rectTransform.offsetMax = new UnityEngine.Vector2(
				-20.0000610351562f,
				336f
			);
			rectTransform.offsetMin = new UnityEngine.Vector2(
				-210.000061035156f,
				20f
			);
			rectTransform.sizeDelta = new UnityEngine.Vector2(
				190f,
				316f
			);
			rectTransform.anchoredPosition = new UnityEngine.Vector2(
				-115.000068664551f,
				178f
			);
			rectTransform.anchoredPosition3D = new UnityEngine.Vector3(
				-115.000068664551f,
				178f,
				0f
			);
			rectTransform.localScale = new UnityEngine.Vector3(
				1f,
				1f,
				1f
			);
			canvasRenderer.isMask = false;
			// ColorTint multiplies each state colour by colorMultiplier 2 and applies it to the
			// background image. The normal grey 0.502 becomes about 1.0, leaving the sprite
			// unchanged. The pressed grey 0.345 becomes about 0.69, which darkens it. The disabled
			// grey 0.251 becomes about 0.5.
			button.transition = UnityEngine.UI.Selectable.Transition.ColorTint;
			button.colors = new UnityEngine.UI.ColorBlock()
			{
				disabledColor = new UnityEngine.Color(
					0.250980406999588f,
					0.250980406999588f,
					0.250980406999588f,
					0.501960813999176f
				),
				highlightedColor = new UnityEngine.Color(
					0.501960813999176f,
					0.501960813999176f,
					0.501960813999176f,
					0.698039174079895f
				),
				normalColor = new UnityEngine.Color(
					0.501960813999176f,
					0.501960813999176f,
					0.501960813999176f,
					0.501960813999176f
				),
				pressedColor = new UnityEngine.Color(
					0.345098048448563f,
					0.345098048448563f,
					0.345098048448563f,
					0.698039174079895f
				),
				colorMultiplier = 2f,
			};
			button.interactable = true;
			button.useGUILayout = true;
			// The controller drives content, so its animations move the rings, background and icon
			// together. AlwaysAnimate keeps it running even when nothing is rendered.
			animator.runtimeAnimatorController = LoadAsset<UnityEngine.RuntimeAnimatorController>("_prefabs/gui/animations/smartphone/SmartphoneRigingController");
			animator.applyRootMotion = true;
			animator.updateMode = UnityEngine.AnimatorUpdateMode.Normal;
			animator.cullingMode = UnityEngine.AnimatorCullingMode.AlwaysAnimate;
			// Content is centred in the root at the same 190 × 316 size: offsets ±95 and ±158.
			contentRectTransform.pivot = new UnityEngine.Vector2(
				0.5f,
				0.5f
			);
			contentRectTransform.anchorMax = new UnityEngine.Vector2(
				0.5f,
				0.5f
			);
			contentRectTransform.anchorMin = new UnityEngine.Vector2(
				0.5f,
				0.5f
			);
			contentRectTransform.offsetMax = new UnityEngine.Vector2(
				95f,
				158f
			);
			contentRectTransform.offsetMin = new UnityEngine.Vector2(
				-95f,
				-158f
			);
			contentRectTransform.sizeDelta = new UnityEngine.Vector2(
				190f,
				316f
			);
			contentRectTransform.anchoredPosition = new UnityEngine.Vector2(
				0f,
				0f
			);
			contentRectTransform.anchoredPosition3D = new UnityEngine.Vector3(
				0f,
				0f,
				0f
			);
			contentRectTransform.localScale = new UnityEngine.Vector3(
				1f,
				1f,
				1f
			);
			smart1CanvasRenderer.isMask = false;
			// Type Simple means the fill settings that follow are ignored. eventAlphaThreshold 1
			// turns the whole rect into a click target, transparent pixels included.
			smart1Image.sprite = GetSprite(Zallanex.Infrastructure.MainGuiHdAtlas.PhoneRingwaveHd);
			smart1Image.type = UnityEngine.UI.Image.Type.Simple;
			smart1Image.preserveAspect = false;
			smart1Image.fillCenter = true;
			smart1Image.fillMethod = UnityEngine.UI.Image.FillMethod.Radial360;
			smart1Image.fillAmount = 1f;
			smart1Image.fillClockwise = true;
			smart1Image.fillOrigin = 0;
			smart1Image.eventAlphaThreshold = 1f;
			smart1Image.maskable = true;
			smart1Image.useGUILayout = true;
			// The stretch anchors with near-zero offsets make each ring the same 190 × 316 rect as
			// content. Scale 0.5 on x and y, applied about the centred pivot, draws it at 95 ×
			// 158. The three rings start with identical settings.
			smart1RectTransform.pivot = new UnityEngine.Vector2(
				0.5f,
				0.5f
			);
			smart1RectTransform.anchorMax = new UnityEngine.Vector2(
				1f,
				1f
			);
			smart1RectTransform.anchorMin = new UnityEngine.Vector2(
				0f,
				0f
			);
			smart1RectTransform.offsetMax = new UnityEngine.Vector2(
				-0.000122070312147364f,
				6.10351577538531E-05f
			);
			smart1RectTransform.offsetMin = new UnityEngine.Vector2(
				-0.000122070312147364f,
				6.10351577538531E-05f
			);
			smart1RectTransform.sizeDelta = new UnityEngine.Vector2(
				0f,
				0f
			);
			smart1RectTransform.anchoredPosition = new UnityEngine.Vector2(
				-0.000122070312147364f,
				6.10351577538531E-05f
			);
			smart1RectTransform.anchoredPosition3D = new UnityEngine.Vector3(
				-0.000122070312147364f,
				6.10351577538531E-05f,
				0f
			);
			smart1RectTransform.localScale = new UnityEngine.Vector3(
				0.5f,
				0.5f,
				1f
			);
			// Same sprite, rect and scale as the first ring.
			smart2CanvasRenderer.isMask = false;
			smart2Image.sprite = GetSprite(Zallanex.Infrastructure.MainGuiHdAtlas.PhoneRingwaveHd);
			smart2Image.type = UnityEngine.UI.Image.Type.Simple;
			smart2Image.preserveAspect = false;
			smart2Image.fillCenter = true;
			smart2Image.fillMethod = UnityEngine.UI.Image.FillMethod.Radial360;
			smart2Image.fillAmount = 1f;
			smart2Image.fillClockwise = true;
			smart2Image.fillOrigin = 0;
			smart2Image.eventAlphaThreshold = 1f;
			smart2Image.maskable = true;
			smart2Image.useGUILayout = true;
			smart2RectTransform.pivot = new UnityEngine.Vector2(
				0.5f,
				0.5f
			);
			smart2RectTransform.anchorMax = new UnityEngine.Vector2(
				1f,
				1f
			);
			smart2RectTransform.anchorMin = new UnityEngine.Vector2(
				0f,
				0f
			);
			smart2RectTransform.offsetMax = new UnityEngine.Vector2(
				-0.000122070312147364f,
				6.10351577538531E-05f
			);
			smart2RectTransform.offsetMin = new UnityEngine.Vector2(
				-0.000122070312147364f,
				6.10351577538531E-05f
			);
			smart2RectTransform.sizeDelta = new UnityEngine.Vector2(
				0f,
				0f
			);
			smart2RectTransform.anchoredPosition = new UnityEngine.Vector2(
				-0.000122070312147364f,
				6.10351577538531E-05f
			);
			smart2RectTransform.anchoredPosition3D = new UnityEngine.Vector3(
				-0.000122070312147364f,
				6.10351577538531E-05f,
				0f
			);
			smart2RectTransform.localScale = new UnityEngine.Vector3(
				0.5f,
				0.5f,
				1f
			);
			// Same sprite, rect and scale as the other two rings.
			smart3CanvasRenderer.isMask = false;
			smart3Image.sprite = GetSprite(Zallanex.Infrastructure.MainGuiHdAtlas.PhoneRingwaveHd);
			smart3Image.type = UnityEngine.UI.Image.Type.Simple;
			smart3Image.preserveAspect = false;
			smart3Image.fillCenter = true;
			smart3Image.fillMethod = UnityEngine.UI.Image.FillMethod.Radial360;
			smart3Image.fillAmount = 1f;
			smart3Image.fillClockwise = true;
			smart3Image.fillOrigin = 0;
			smart3Image.eventAlphaThreshold = 1f;
			smart3Image.maskable = true;
			smart3Image.useGUILayout = true;
			smart3RectTransform.pivot = new UnityEngine.Vector2(
				0.5f,
				0.5f
			);
			smart3RectTransform.anchorMax = new UnityEngine.Vector2(
				1f,
				1f
			);
			smart3RectTransform.anchorMin = new UnityEngine.Vector2(
				0f,
				0f
			);
			smart3RectTransform.offsetMax = new UnityEngine.Vector2(
				-0.000122070312147364f,
				6.10351577538531E-05f
			);
			smart3RectTransform.offsetMin = new UnityEngine.Vector2(
				-0.000122070312147364f,
				6.10351577538531E-05f
			);
			smart3RectTransform.sizeDelta = new UnityEngine.Vector2(
				0f,
				0f
			);
			smart3RectTransform.anchoredPosition = new UnityEngine.Vector2(
				-0.000122070312147364f,
				6.10351577538531E-05f
			);
			smart3RectTransform.anchoredPosition3D = new UnityEngine.Vector3(
				-0.000122070312147364f,
				6.10351577538531E-05f,
				0f
			);
			smart3RectTransform.localScale = new UnityEngine.Vector3(
				0.5f,
				0.5f,
				1f
			);
			backgroundCanvasRenderer.isMask = false;
			// Its eventAlphaThreshold of 1 makes the full 285 × 411 rect clickable, so the click
			// area reaches beyond content on every side.
			image.sprite = GetSprite(Zallanex.Infrastructure.MainGuiHdAtlas.SmartphoneMiniOnHd);
			image.type = UnityEngine.UI.Image.Type.Simple;
			image.preserveAspect = false;
			image.fillCenter = true;
			image.fillMethod = UnityEngine.UI.Image.FillMethod.Radial360;
			image.fillAmount = 1f;
			image.fillClockwise = true;
			image.fillOrigin = 0;
			image.eventAlphaThreshold = 1f;
			image.maskable = true;
			image.useGUILayout = true;
			backgroundRectTransform.pivot = new UnityEngine.Vector2(
				0.5f,
				0.5f
			);
			backgroundRectTransform.anchorMax = new UnityEngine.Vector2(
				0.5f,
				0.5f
			);
			backgroundRectTransform.anchorMin = new UnityEngine.Vector2(
				0.5f,
				0.5f
			);
			// The background is centred and 285 × 411. Compared with content's 190 × 316 it
			// overhangs by (285 − 190)/2 = 47.5 horizontally and (411 − 316)/2 = 47.5 vertically
			// on each side.
			backgroundRectTransform.offsetMax = new UnityEngine.Vector2(
				142.5f,
				205.500061035156f
			);
			backgroundRectTransform.offsetMin = new UnityEngine.Vector2(
				-142.5f,
				-205.499938964844f
			);
			backgroundRectTransform.sizeDelta = new UnityEngine.Vector2(
				285f,
				411f
			);
			backgroundRectTransform.anchoredPosition = new UnityEngine.Vector2(
				0f,
				0.000122070312147364f
			);
			backgroundRectTransform.anchoredPosition3D = new UnityEngine.Vector3(
				0f,
				0.000122070312147364f,
				0f
			);
			backgroundRectTransform.localScale = new UnityEngine.Vector3(
				1f,
				1f,
				1f
			);
			iconCallCanvasRenderer.isMask = false;
			iconCallImage.sprite = GetSprite(Zallanex.Infrastructure.MainGuiHdAtlas.SmartphoneMiniIcoCallHd);
			iconCallImage.type = UnityEngine.UI.Image.Type.Simple;
			iconCallImage.preserveAspect = false;
			iconCallImage.fillCenter = true;
			iconCallImage.fillMethod = UnityEngine.UI.Image.FillMethod.Radial360;
			iconCallImage.fillAmount = 1f;
			iconCallImage.fillClockwise = true;
			iconCallImage.fillOrigin = 0;
			iconCallImage.eventAlphaThreshold = 1f;
			iconCallImage.maskable = true;
			iconCallImage.useGUILayout = true;
			iconCallRectTransform.pivot = new UnityEngine.Vector2(
				0.5f,
				0.5f
			);
			iconCallRectTransform.anchorMax = new UnityEngine.Vector2(
				0.5f,
				0.5f
			);
			iconCallRectTransform.anchorMin = new UnityEngine.Vector2(
				0.5f,
				0.5f
			);
			// A 154 × 154 icon whose offsets are not symmetric: its centre is ((-80.9 + 73.1)/2,
			// (-73.9 + 80.1)/2) = (-3.9, 3.1), which matches anchoredPosition.
			iconCallRectTransform.offsetMax = new UnityEngine.Vector2(
				73.1f,
				80.1f
			);
			iconCallRectTransform.offsetMin = new UnityEngine.Vector2(
				-80.9f,
				-73.9f
			);
			iconCallRectTransform.sizeDelta = new UnityEngine.Vector2(
				154f,
				154f
			);
			iconCallRectTransform.anchoredPosition = new UnityEngine.Vector2(
				-3.9f,
				3.1f
			);
			iconCallRectTransform.anchoredPosition3D = new UnityEngine.Vector3(
				-3.9f,
				3.1f,
				0f
			);
			iconCallRectTransform.localScale = new UnityEngine.Vector3(
				1f,
				1f,
				1f
			);
			// This runs last, after the view model's iconCall, content and both flags have been
			// assigned and every child exists.
			smartphoneButtonViewModel.CallPostAwake();
		}
	}
}
