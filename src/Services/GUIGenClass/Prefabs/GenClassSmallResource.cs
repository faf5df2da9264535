/*
 * Builds a compact resource display: a root with a horizontal layout and an amount view model,
 * holding a "Text" child for the number and an "Image" child for the icon. BuildInitial must run
 * first to create the root that BuildHierarchy fills. The view model is handed the text and the
 * image as its value and icon fields, and the layout group lines the two children up.
 * CallPostAwake runs once everything is wired, and the "+100" string and the sprite set here are
 * only initial contents.
 */
namespace Services.GUIGenClass.Prefabs
{
	public class GenClassSmallResource : global::GenClassTextPrefab  {
		public override void BuildInitial()
		{
			this.gameobject = new UnityEngine.GameObject("smallResource");
		}
		public override void BuildHierarchy()
		{
			UnityEngine.UI.HorizontalLayoutGroup component_HorizontalLayoutGroup = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.HorizontalLayoutGroup>(this.gameobject);
			Zallanex.ViewModels.AmountResourceViewModel component_AmountResourceViewModel = TalriTec.Utils.GameObjectUtils.GetOrSet<Zallanex.ViewModels.AmountResourceViewModel>(this.gameobject);
			UnityEngine.RectTransform component_RectTransform = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.RectTransform>(this.gameobject);
			// Text is created before Image, so as the first sibling it sits left of the icon in
			// the horizontal layout; swapping the creation order swaps their sides.
			var child_Text = new UnityEngine.GameObject("Text");
			child_Text.layer = 5;
			child_Text.transform.parent = this.gameobject.transform;
			UnityEngine.CanvasRenderer component_CanvasRenderer_child_Text = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.CanvasRenderer>(child_Text);
			UnityEngine.UI.Text component_Text_child_Text = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.Text>(child_Text);
			UnityEngine.UI.Outline component_Outline_child_Text = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.Outline>(child_Text);
			UnityEngine.RectTransform component_RectTransform_child_Text = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.RectTransform>(child_Text);
			var child_Image = new UnityEngine.GameObject("Image");
			child_Image.layer = 5;
			child_Image.transform.parent = this.gameobject.transform;
			UnityEngine.CanvasRenderer component_CanvasRenderer_child_Image = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.CanvasRenderer>(child_Image);
			UnityEngine.UI.Image component_Image_child_Image = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.Image>(child_Image);
			UnityEngine.RectTransform component_RectTransform_child_Image = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.RectTransform>(child_Image);
			// Wire up fields
			component_AmountResourceViewModel.icon = component_Image_child_Image;
			component_AmountResourceViewModel.value = component_Text_child_Text;
			// With zero spacing and zero padding the children sit edge to edge. No forced
			// expansion means the group does not stretch them into spare room, and MiddleCenter
			// centres them as a pair on both axes.
			component_HorizontalLayoutGroup.spacing = 0.0f;
			component_HorizontalLayoutGroup.childForceExpandWidth = false;
			component_HorizontalLayoutGroup.childForceExpandHeight = false;
			component_HorizontalLayoutGroup.padding = new UnityEngine.RectOffset {
				left = 0,
				right = 0,
				top = 0,
				bottom = 0
			};
			component_HorizontalLayoutGroup.childAlignment = UnityEngine.TextAnchor.MiddleCenter;
			component_HorizontalLayoutGroup.useGUILayout = true;
			// The root sits on the parent's bottom-left corner with zero size; its offsets, size
			// and positions are all zero, so they agree and none overrides another.
			component_RectTransform.pivot = new UnityEngine.Vector2(0.5f,0.5f);
			component_RectTransform.anchorMax = new UnityEngine.Vector2(0.0f,0.0f);
			component_RectTransform.anchorMin = new UnityEngine.Vector2(0.0f,0.0f);
			component_RectTransform.offsetMax = new UnityEngine.Vector2(0.0f,0.0f);
			component_RectTransform.offsetMin = new UnityEngine.Vector2(0.0f,0.0f);
			component_RectTransform.sizeDelta = new UnityEngine.Vector2(0.0f,0.0f);
			component_RectTransform.anchoredPosition = new UnityEngine.Vector2(0.0f,0.0f);
			component_RectTransform.anchoredPosition3D = new UnityEngine.Vector3(0.0f,0.0f,0.0f);
			component_RectTransform.localScale = new UnityEngine.Vector3(1.0f,1.0f,1.0f);
			component_CanvasRenderer_child_Text.isMask = false;
			// The font is loaded by path through LoadAsset, so this string must change if the
			// asset's path does.
			component_Text_child_Text.font = this.LoadAsset<UnityEngine.Font>("fonts/ttf/officinasanswincttbold");
			component_Text_child_Text.text = @"+100";
			component_Text_child_Text.supportRichText = false;
			component_Text_child_Text.resizeTextForBestFit = false;
			component_Text_child_Text.resizeTextMinSize = 10;
			// Best fit is off, so the 86-point fontSize applies; the 10–87 range takes effect only
			// if resizeTextForBestFit is turned on.
			component_Text_child_Text.resizeTextMaxSize = 87;
			component_Text_child_Text.alignment = UnityEngine.TextAnchor.MiddleCenter;
			component_Text_child_Text.fontSize = 86;
			// Wrap breaks long lines at the rect's width, and Truncate drops lines that do not fit
			// its height instead of letting them spill out.
			component_Text_child_Text.horizontalOverflow = UnityEngine.HorizontalWrapMode.Wrap;
			component_Text_child_Text.verticalOverflow = UnityEngine.VerticalWrapMode.Truncate;
			component_Text_child_Text.lineSpacing = 1.0f;
			component_Text_child_Text.fontStyle = UnityEngine.FontStyle.Normal;
			component_Text_child_Text.maskable = true;
			component_Text_child_Text.useGUILayout = true;
			// The black outline offset by (2, −2) is drawn 2 units right and 2 down.
			// useGraphicAlpha scales the outline's alpha by the text's, so fading the text fades
			// the outline too.
			component_Outline_child_Text.effectColor = new UnityEngine.Color(0.0f,0.0f,0.0f,1.0f);
			component_Outline_child_Text.effectDistance = new UnityEngine.Vector2(2.0f,-2.0f);
			component_Outline_child_Text.useGraphicAlpha = true;
			component_Outline_child_Text.useGUILayout = true;
			component_RectTransform_child_Text.pivot = new UnityEngine.Vector2(0.5f,0.5f);
			// The text starts anchored at the top-left with zero size; the layout group
			// repositions this child, so these are only starting values.
			component_RectTransform_child_Text.anchorMax = new UnityEngine.Vector2(0.0f,1.0f);
			component_RectTransform_child_Text.anchorMin = new UnityEngine.Vector2(0.0f,1.0f);
			component_RectTransform_child_Text.offsetMax = new UnityEngine.Vector2(0.0f,0.0f);
			component_RectTransform_child_Text.offsetMin = new UnityEngine.Vector2(0.0f,0.0f);
			component_RectTransform_child_Text.sizeDelta = new UnityEngine.Vector2(0.0f,0.0f);
			component_RectTransform_child_Text.anchoredPosition = new UnityEngine.Vector2(0.0f,0.0f);
			component_RectTransform_child_Text.anchoredPosition3D = new UnityEngine.Vector3(0.0f,0.0f,0.0f);
			component_RectTransform_child_Text.localScale = new UnityEngine.Vector3(1.0f,1.0f,1.0f);
			component_CanvasRenderer_child_Image.isMask = false;
			component_Image_child_Image.sprite = GetSprite(Zallanex.Infrastructure.MainGuiHdAtlas.GuiTopbarNrjHd);
			component_Image_child_Image.type = UnityEngine.UI.Image.Type.Simple;
			component_Image_child_Image.preserveAspect = false;
			component_Image_child_Image.fillCenter = true;
			component_Image_child_Image.fillMethod = UnityEngine.UI.Image.FillMethod.Radial360;
			component_Image_child_Image.fillAmount = 1.0f;
			component_Image_child_Image.fillClockwise = true;
			component_Image_child_Image.fillOrigin = 0;
			component_Image_child_Image.eventAlphaThreshold = 1.0f;
			component_Image_child_Image.maskable = true;
			component_Image_child_Image.useGUILayout = true;
			component_RectTransform_child_Image.pivot = new UnityEngine.Vector2(0.5f,0.5f);
			// The image gets the same top-left, zero-size start as the text, and the layout group
			// places it after the text.
			component_RectTransform_child_Image.anchorMax = new UnityEngine.Vector2(0.0f,1.0f);
			component_RectTransform_child_Image.anchorMin = new UnityEngine.Vector2(0.0f,1.0f);
			component_RectTransform_child_Image.offsetMax = new UnityEngine.Vector2(0.0f,0.0f);
			component_RectTransform_child_Image.offsetMin = new UnityEngine.Vector2(0.0f,0.0f);
			component_RectTransform_child_Image.sizeDelta = new UnityEngine.Vector2(0.0f,0.0f);
			component_RectTransform_child_Image.anchoredPosition = new UnityEngine.Vector2(0.0f,0.0f);
			component_RectTransform_child_Image.anchoredPosition3D = new UnityEngine.Vector3(0.0f,0.0f,0.0f);
			component_RectTransform_child_Image.localScale = new UnityEngine.Vector3(1.0f,1.0f,1.0f);
			// Called last, once icon and value point at the child components.
			component_AmountResourceViewModel.CallPostAwake();
		}
	}
}
