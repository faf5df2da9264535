/*
 * Builds, in code, the UI object for one smartphone application icon: a clickable root image with
 * a title label beneath it, a count badge at its top-right corner and a hidden cooldown label.
 * BuildInitial creates only the root and stores it in the inherited gameobject field.
 * BuildHierarchy then attaches components, creates the children, hands the view model references
 * to the child texts and the badge image, sets every component property, and finally calls
 * CallPostAwake on the two custom components. BuildHierarchy depends on the field that
 * BuildInitial assigns, so the two must be called in that order.
 */
namespace Services.GUIGenClass.Prefabs
{
	public class GenClassSmartphoneApplication : GenClassTextPrefab
	{
		public GenClassSmartphoneApplication() {}
		/// <summary>
		/// Creates only the root object and assigns it to the inherited gameobject field that
		/// BuildHierarchy reads. Unlike the children made later, the root is not given layer 5
		/// here.
		/// </summary>
		public override void BuildInitial()
		{
			gameobject = new UnityEngine.GameObject("smartphoneApplication");
			}
		/// <summary>
		/// Works in four phases: get the components on the root and on each new child through
		/// GetOrSet, wire references between them, set the properties of each object in turn, then
		/// call CallPostAwake once every reference the view model and animation controller hold has
		/// been set.
		/// </summary>
		public override void BuildHierarchy()
		{
			// The root holds the clickable icon: its Image is what the Button targets, and the
			// Animator, the view model and the animation controller all sit on this same object.
			UnityEngine.CanvasRenderer canvasRenderer = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.CanvasRenderer>(gameobject);
			UnityEngine.UI.Image image = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.Image>(gameobject);
			UnityEngine.UI.Button button = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.Button>(gameobject);
			Zallanex.ViewModels.ApplicationViewModel applicationViewModel = TalriTec.Utils.GameObjectUtils.GetOrSet<Zallanex.ViewModels.ApplicationViewModel>(gameobject);
			ButtonAnimationController buttonAnimationController = TalriTec.Utils.GameObjectUtils.GetOrSet<ButtonAnimationController>(gameobject);
			UnityEngine.Animator animator = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.Animator>(gameobject);
			UnityEngine.RectTransform rectTransform = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.RectTransform>(gameobject);
			// Layer 5 is Unity's built-in UI layer. Each child is parented to the root, so it
			// moves and scales with the icon.
			UnityEngine.GameObject applicationName = new UnityEngine.GameObject("applicationName");
			applicationName.layer = 5;
			applicationName.transform.parent = gameobject.transform;
			UnityEngine.CanvasRenderer applicationNameCanvasRenderer = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.CanvasRenderer>(applicationName);
			UnityEngine.UI.Text text = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.Text>(applicationName);
			UnityEngine.UI.Outline outline = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.Outline>(applicationName);
			UnityEngine.UI.Shadow shadow = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.Shadow>(applicationName);
			UnityEngine.RectTransform applicationNameRectTransform = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.RectTransform>(applicationName);
			// The badge sits directly under the root, and its count text is nested under the badge
			// so that the text's stretch anchors fill the badge rather than the icon.
			UnityEngine.GameObject counter = new UnityEngine.GameObject("counter");
			counter.layer = 5;
			counter.transform.parent = gameobject.transform;
			UnityEngine.CanvasRenderer counterCanvasRenderer = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.CanvasRenderer>(counter);
			UnityEngine.UI.Image counterImage = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.Image>(counter);
			UnityEngine.RectTransform counterRectTransform = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.RectTransform>(counter);
			UnityEngine.GameObject count = new UnityEngine.GameObject("count");
			count.layer = 5;
			count.transform.parent = counter.transform;
			UnityEngine.CanvasRenderer countCanvasRenderer = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.CanvasRenderer>(count);
			UnityEngine.UI.Text countText = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.Text>(count);
			UnityEngine.RectTransform countRectTransform = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.RectTransform>(count);
			UnityEngine.GameObject coolDownText = new UnityEngine.GameObject("coolDownText");
			coolDownText.layer = 5;
			coolDownText.transform.parent = gameobject.transform;
			UnityEngine.CanvasRenderer coolDownCanvasRenderer = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.CanvasRenderer>(coolDownText);
			UnityEngine.UI.Text coolDownLabel = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.Text>(coolDownText);
			UnityEngine.UI.ContentSizeFitter contentSizeFitter = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.ContentSizeFitter>(coolDownText);
			UnityEngine.UI.Outline coolDownOutline = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.Outline>(coolDownText);
			UnityEngine.RectTransform coolDownRectTransform = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.RectTransform>(coolDownText);
			// The view model is handed the badge image, the badge text, the title and the cooldown
			// text; these are the only child references it receives here.
			button.targetGraphic = image;
			button.image = image;
			applicationViewModel.counter = counterImage;
			applicationViewModel.counterValue = countText;
			applicationViewModel.title = text;
			applicationViewModel.cooldownText = coolDownLabel;
			canvasRenderer.isMask = false;
			// Because the type is Simple, the fill settings below are stored but have no effect on
			// drawing; they apply only to the Filled type.
			image.sprite = GetSprite(Zallanex.Infrastructure.MainGuiHdAtlas.SmartphoneIcoMessagesHd);
			image.type = UnityEngine.UI.Image.Type.Simple;
			image.preserveAspect = false;
			image.fillCenter = true;
			image.fillMethod = UnityEngine.UI.Image.FillMethod.Radial360;
			image.fillAmount = 1f;
			image.fillClockwise = true;
			image.fillOrigin = 0;
			// eventAlphaThreshold 1 sets alphaHitTestMinimumThreshold to 0, so every point inside
			// the rect, including transparent pixels of the sprite, receives clicks.
			image.eventAlphaThreshold = 1f;
			image.maskable = true;
			image.useGUILayout = true;
			// With Transition.None the Selectable applies no tint, sprite swap or trigger, so the
			// ColorBlock assigned next has no visible effect unless the transition is changed.
			button.transition = UnityEngine.UI.Selectable.Transition.None;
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
			// AlwaysAnimate keeps the Animator updating even when the icon is not rendered.
			buttonAnimationController.Hover = LoadAsset<UnityEngine.AnimationClip>("_prefabs/gui/animations/smartphone/Animations/application_hover");
			animator.runtimeAnimatorController = LoadAsset<UnityEngine.RuntimeAnimatorController>("_prefabs/gui/animations/smartphone/ApplicationButtonController");
			animator.applyRootMotion = true;
			animator.updateMode = UnityEngine.AnimatorUpdateMode.Normal;
			animator.cullingMode = UnityEngine.AnimatorCullingMode.AlwaysAnimate;
			// Pivot, anchors, offsets and sizeDelta are all zero, so the rect has no size of its
			// own and its pivot sits at the parent's lower-left corner. anchoredPosition3D is
			// written last and agrees with the earlier values.
			rectTransform.pivot = new UnityEngine.Vector2(
				0f,
				0f
			);
			rectTransform.anchorMax = new UnityEngine.Vector2(
				0f,
				0f
			);
			rectTransform.anchorMin = new UnityEngine.Vector2(
				0f,
				0f
			);
			rectTransform.offsetMax = new UnityEngine.Vector2(
				0f,
				0f
			);
			rectTransform.offsetMin = new UnityEngine.Vector2(
				0f,
				0f
			);
			rectTransform.sizeDelta = new UnityEngine.Vector2(
				0f,
				0f
			);
			rectTransform.anchoredPosition = new UnityEngine.Vector2(
				0f,
				0f
			);
			rectTransform.anchoredPosition3D = new UnityEngine.Vector3(
				0f,
				0f,
				0f
			);
			rectTransform.localScale = new UnityEngine.Vector3(
				1.00037f,
				1.00037f,
				1.00037f
			);
			applicationNameCanvasRenderer.isMask = false;
			text.font = LoadAsset<UnityEngine.Font>("fonts/ttf/officinasanswincttbold");
			// This is the initial title string. Since resizeTextForBestFit is false, fontSize 32
			// is used and the 10–40 min/max range is ignored.
			text.text = "Достижения";
			text.supportRichText = true;
			text.resizeTextForBestFit = false;
			text.resizeTextMinSize = 10;
			text.resizeTextMaxSize = 40;
			text.alignment = UnityEngine.TextAnchor.MiddleCenter;
			text.fontSize = 32;
			// The title rect is zero units wide, so Overflow lets the line extend past it, centred
			// on the anchor. Truncate drops any line that does not fit the 60-unit height.
			text.horizontalOverflow = UnityEngine.HorizontalWrapMode.Overflow;
			text.verticalOverflow = UnityEngine.VerticalWrapMode.Truncate;
			text.lineSpacing = 1f;
			text.fontStyle = UnityEngine.FontStyle.Normal;
			text.maskable = true;
			text.useGUILayout = true;
			// The outline draws black copies of the text one unit off in each diagonal. The shadow
			// adds one half-transparent copy 3 units right and 3 down. useGraphicAlpha makes both
			// fade along with the text.
			outline.effectColor = new UnityEngine.Color(
				0f,
				0f,
				0f,
				1f
			);
			outline.effectDistance = new UnityEngine.Vector2(
				1f,
				-1f
			);
			outline.useGraphicAlpha = true;
			outline.useGUILayout = true;
			shadow.effectColor = new UnityEngine.Color(
				0f,
				0f,
				0f,
				0.501960813999176f
			);
			shadow.effectDistance = new UnityEngine.Vector2(
				3f,
				-3f
			);
			shadow.useGraphicAlpha = true;
			shadow.useGUILayout = true;
			// The anchor is the bottom centre of the icon and the pivot is the label's top edge.
			// offsetMin y -50 and offsetMax y 10 give a height of 60, so the label runs from 10
			// units above the icon's bottom edge down to 50 below it. anchoredPosition y 10 is the
			// same top edge.
			applicationNameRectTransform.pivot = new UnityEngine.Vector2(
				0.5f,
				1f
			);
			applicationNameRectTransform.anchorMax = new UnityEngine.Vector2(
				0.5f,
				0f
			);
			applicationNameRectTransform.anchorMin = new UnityEngine.Vector2(
				0.5f,
				0f
			);
			applicationNameRectTransform.offsetMax = new UnityEngine.Vector2(
				0f,
				10f
			);
			applicationNameRectTransform.offsetMin = new UnityEngine.Vector2(
				0f,
				-50f
			);
			applicationNameRectTransform.sizeDelta = new UnityEngine.Vector2(
				0f,
				60f
			);
			applicationNameRectTransform.anchoredPosition = new UnityEngine.Vector2(
				0f,
				10f
			);
			applicationNameRectTransform.anchoredPosition3D = new UnityEngine.Vector3(
				0f,
				10f,
				0f
			);
			applicationNameRectTransform.localScale = new UnityEngine.Vector3(
				1f,
				1f,
				1f
			);
			counterCanvasRenderer.isMask = false;
			counterImage.sprite = GetSprite(Zallanex.Infrastructure.MainGuiHdAtlas.SmartphoneIcoBadgeHd);
			counterImage.type = UnityEngine.UI.Image.Type.Simple;
			counterImage.preserveAspect = false;
			counterImage.fillCenter = true;
			counterImage.fillMethod = UnityEngine.UI.Image.FillMethod.Radial360;
			counterImage.fillAmount = 1f;
			counterImage.fillClockwise = true;
			counterImage.fillOrigin = 0;
			counterImage.eventAlphaThreshold = 1f;
			counterImage.maskable = true;
			counterImage.useGUILayout = true;
			// Both anchors are at the icon's top-right corner. Offsets of ±37 give a sizeDelta of
			// 74 × 74, so the badge is centred on that corner and half of it overhangs the icon.
			counterRectTransform.pivot = new UnityEngine.Vector2(
				0.5f,
				0.5f
			);
			counterRectTransform.anchorMax = new UnityEngine.Vector2(
				1f,
				1f
			);
			counterRectTransform.anchorMin = new UnityEngine.Vector2(
				1f,
				1f
			);
			counterRectTransform.offsetMax = new UnityEngine.Vector2(
				37f,
				37f
			);
			counterRectTransform.offsetMin = new UnityEngine.Vector2(
				-37f,
				-37f
			);
			counterRectTransform.sizeDelta = new UnityEngine.Vector2(
				74f,
				74f
			);
			counterRectTransform.anchoredPosition = new UnityEngine.Vector2(
				0f,
				0f
			);
			counterRectTransform.anchoredPosition3D = new UnityEngine.Vector3(
				0f,
				0f,
				0f
			);
			counterRectTransform.localScale = new UnityEngine.Vector3(
				1f,
				1f,
				1f
			);
			countCanvasRenderer.isMask = false;
			countText.font = LoadAsset<UnityEngine.Font>("fonts/ttf/officinasanswincttbold");
			// This is the initial count. The count rect stretches across the whole 74 × 74 badge,
			// and with Wrap plus Truncate any text wider than the badge wraps and then gets cut
			// vertically.
			countText.text = "12";
			countText.supportRichText = true;
			countText.resizeTextForBestFit = false;
			countText.resizeTextMinSize = 10;
			countText.resizeTextMaxSize = 40;
			countText.alignment = UnityEngine.TextAnchor.MiddleCenter;
			countText.fontSize = 40;
			countText.horizontalOverflow = UnityEngine.HorizontalWrapMode.Wrap;
			countText.verticalOverflow = UnityEngine.VerticalWrapMode.Truncate;
			countText.lineSpacing = 1f;
			countText.fontStyle = UnityEngine.FontStyle.Normal;
			countText.maskable = true;
			countText.useGUILayout = true;
			countRectTransform.pivot = new UnityEngine.Vector2(
				0.5f,
				0.5f
			);
			countRectTransform.anchorMax = new UnityEngine.Vector2(
				1f,
				1f
			);
			countRectTransform.anchorMin = new UnityEngine.Vector2(
				0f,
				0f
			);
			countRectTransform.offsetMax = new UnityEngine.Vector2(
				0f,
				0f
			);
			countRectTransform.offsetMin = new UnityEngine.Vector2(
				0f,
				0f
			);
			countRectTransform.sizeDelta = new UnityEngine.Vector2(
				0f,
				0f
			);
			countRectTransform.anchoredPosition = new UnityEngine.Vector2(
				0f,
				0f
			);
			countRectTransform.anchoredPosition3D = new UnityEngine.Vector3(
				0f,
				0f,
				0f
			);
			countRectTransform.localScale = new UnityEngine.Vector3(
				1f,
				1f,
				1f
			);
			// The label starts inactive; the view model receives its Text component through
			// cooldownText.
			coolDownText.SetActive(false);
			coolDownCanvasRenderer.isMask = false;
			coolDownLabel.font = LoadAsset<UnityEngine.Font>("fonts/ttf/officinasanswincttbold");
			coolDownLabel.text = "50 д. 05 ч.";
			// With rich text off, any markup in the string is shown literally.
			coolDownLabel.supportRichText = false;
			coolDownLabel.resizeTextForBestFit = false;
			coolDownLabel.resizeTextMinSize = 10;
			coolDownLabel.resizeTextMaxSize = 40;
			coolDownLabel.alignment = UnityEngine.TextAnchor.MiddleCenter;
			coolDownLabel.fontSize = 30;
			coolDownLabel.horizontalOverflow = UnityEngine.HorizontalWrapMode.Wrap;
			coolDownLabel.verticalOverflow = UnityEngine.VerticalWrapMode.Overflow;
			coolDownLabel.lineSpacing = 1f;
			coolDownLabel.fontStyle = UnityEngine.FontStyle.Normal;
			coolDownLabel.maskable = true;
			coolDownLabel.color = new UnityEngine.Color(
				0f,
				0f,
				0f,
				1f
			);
			coolDownLabel.useGUILayout = true;
			// PreferredSize on both axes makes the fitter resize the rect to the text's preferred
			// size during layout while the object is active, so the zero sizeDelta set below is
			// not the size shown.
			contentSizeFitter.horizontalFit = UnityEngine.UI.ContentSizeFitter.FitMode.PreferredSize;
			contentSizeFitter.verticalFit = UnityEngine.UI.ContentSizeFitter.FitMode.PreferredSize;
			contentSizeFitter.useGUILayout = true;
			// The white outline at half alpha sets off the black label text.
			coolDownOutline.effectColor = new UnityEngine.Color(
				1f,
				1f,
				1f,
				0.501960813999176f
			);
			coolDownOutline.effectDistance = new UnityEngine.Vector2(
				1f,
				-1f
			);
			coolDownOutline.useGraphicAlpha = true;
			coolDownOutline.useGUILayout = true;
			// The offsets and anchoredPosition all agree, putting the label's pivot about 40.7
			// units below its anchor reference point. Its size comes from the ContentSizeFitter.
			coolDownRectTransform.pivot = new UnityEngine.Vector2(
				0.5f,
				0.5f
			);
			coolDownRectTransform.anchorMax = new UnityEngine.Vector2(
				0f,
				0f
			);
			coolDownRectTransform.anchorMin = new UnityEngine.Vector2(
				0.5f,
				0.454506516456604f
			);
			coolDownRectTransform.offsetMax = new UnityEngine.Vector2(
				-0.00012207f,
				-40.7000007629395f
			);
			coolDownRectTransform.offsetMin = new UnityEngine.Vector2(
				-0.00012207f,
				-40.7000007629395f
			);
			coolDownRectTransform.sizeDelta = new UnityEngine.Vector2(
				0f,
				0f
			);
			coolDownRectTransform.anchoredPosition = new UnityEngine.Vector2(
				-0.00012207f,
				-40.7000007629395f
			);
			coolDownRectTransform.anchoredPosition3D = new UnityEngine.Vector3(
				-0.00012207f,
				-40.7000007629395f,
				0f
			);
			coolDownRectTransform.localScale = new UnityEngine.Vector3(
				1f,
				1f,
				1f
			);
			// These calls come last so that every component reference, sprite, font and controller
			// assigned above is already in place. The animation controller is called before the
			// view model.
			buttonAnimationController.CallPostAwake();
			applicationViewModel.CallPostAwake();
		}
	}
}
