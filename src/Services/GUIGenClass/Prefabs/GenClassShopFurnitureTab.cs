/*
 * Builds a shop tab as a clickable button. BuildInitial creates the root GameObject, and
 * BuildHierarchy, which needs that object, adds the root's renderer, image, button, tab view model
 * and rect transform, then an "icon" child with its own image. The root Image is both the button's
 * background and its tint target. The view model receives the child image plus an active and an
 * inactive sprite, and CallPostAwake runs last, after every field and layout value is set.
 */
namespace Services.GUIGenClass.Prefabs
{
	public class GenClassShopFurnitureTab : global::GenClassTextPrefab  {
		public override void BuildInitial()
		{
			this.gameobject = new UnityEngine.GameObject("ShopFurnitureTab");
		}
		public override void BuildHierarchy()
		{
			UnityEngine.CanvasRenderer component_CanvasRenderer = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.CanvasRenderer>(this.gameobject);
			UnityEngine.UI.Image component_Image = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.Image>(this.gameobject);
			UnityEngine.UI.Button component_Button = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.Button>(this.gameobject);
			BasicShopTabViewModel component_BasicShopTabViewModel = TalriTec.Utils.GameObjectUtils.GetOrSet<BasicShopTabViewModel>(this.gameobject);
			UnityEngine.RectTransform component_RectTransform = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.RectTransform>(this.gameobject);
			var child_icon = new UnityEngine.GameObject("icon");
			// Layer 5 is Unity's built-in UI layer.
			child_icon.layer = 5;
			// Assigning transform.parent keeps the world position, which for a fresh object is the
			// origin; the anchors and offsets set below then place the icon relative to the tab.
			child_icon.transform.parent = this.gameobject.transform;
			UnityEngine.CanvasRenderer component_CanvasRenderer_child_icon = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.CanvasRenderer>(child_icon);
			UnityEngine.UI.Image component_Image_child_icon = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.Image>(child_icon);
			UnityEngine.RectTransform component_RectTransform_child_icon = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.RectTransform>(child_icon);
			// Wire up fields
			component_Button.targetGraphic = component_Image;
			component_Button.image = component_Image;
			component_BasicShopTabViewModel.m_icon = component_Image_child_icon;
			component_CanvasRenderer.isMask = false;
			// The tab starts with the inactive sprite, the same one stored below as
			// m_spriteNoActiveTab, so a freshly built tab looks unselected.
			component_Image.sprite = GetSprite(Zallanex.Infrastructure.MainGuiHdAtlas.ShopTabInactive3SliceHd);
			component_Image.type = UnityEngine.UI.Image.Type.Simple;
			component_Image.preserveAspect = false;
			component_Image.fillCenter = true;
			component_Image.fillMethod = UnityEngine.UI.Image.FillMethod.Radial360;
			component_Image.fillAmount = 1.0f;
			component_Image.fillClockwise = true;
			component_Image.fillOrigin = 0;
			component_Image.eventAlphaThreshold = 1.0f;
			component_Image.maskable = true;
			component_Image.useGUILayout = true;
			component_Button.transition = UnityEngine.UI.Selectable.Transition.ColorTint;
			// With ColorTint, Unity multiplies the state colour by colorMultiplier before tinting
			// the image. Normal 0.502 × 2 ≈ 1.0 on every channel leaves the sprite untinted and
			// opaque, pressed 0.345 × 2 ≈ 0.69 darkens it, and disabled 0.251 × 2 ≈ 0.50 greys it
			// while its alpha of 0.502 × 2 stays near 1.
			component_Button.colors = new UnityEngine.UI.ColorBlock {
				disabledColor = new UnityEngine.Color(0.2509804f,0.2509804f,0.2509804f,0.5019608f),
				highlightedColor = new UnityEngine.Color(0.5019608f,0.5019608f,0.5019608f,0.6980392f),
				normalColor = new UnityEngine.Color(0.5019608f,0.5019608f,0.5019608f,0.5019608f),
				pressedColor = new UnityEngine.Color(0.345098f,0.345098f,0.345098f,0.6980392f),
				colorMultiplier = 2.0f
			};
			component_Button.interactable = true;
			component_Button.useGUILayout = true;
			component_BasicShopTabViewModel.m_spriteNoActiveTab = GetSprite(Zallanex.Infrastructure.MainGuiHdAtlas.ShopTabInactive3SliceHd);
			component_BasicShopTabViewModel.m_spriteActiveTab = GetSprite(Zallanex.Infrastructure.MainGuiHdAtlas.ShopTabActive3SliceHd);
			// Anchors at (1,1) tie the tab to the parent's top-right corner. The offsets, size and
			// position describe one rect: size = offsetMax − offsetMin = (6.3 + 165.6, −43.16 +
			// 180.46) = (171.9, 137.3), and with pivot 0.5 the position is offsetMin + size/2 =
			// (−79.65, −111.81). Later assignments overwrite earlier ones, so a change to one
			// value must be matched in the others.
			component_RectTransform.pivot = new UnityEngine.Vector2(0.5f,0.5f);
			component_RectTransform.anchorMax = new UnityEngine.Vector2(1.0f,1.0f);
			component_RectTransform.anchorMin = new UnityEngine.Vector2(1.0f,1.0f);
			component_RectTransform.offsetMax = new UnityEngine.Vector2(6.29999542f,-43.16000004f);
			component_RectTransform.offsetMin = new UnityEngine.Vector2(-165.600006f,-180.460007f);
			component_RectTransform.sizeDelta = new UnityEngine.Vector2(171.899994f,137.300003f);
			component_RectTransform.anchoredPosition = new UnityEngine.Vector2(-79.6500015f,-111.809998f);
			component_RectTransform.anchoredPosition3D = new UnityEngine.Vector3(-79.6500015f,-111.809998f,0.0f);
			component_RectTransform.localScale = new UnityEngine.Vector3(1.0f,1.0f,1.0f);
			component_CanvasRenderer_child_icon.isMask = false;
			component_Image_child_icon.type = UnityEngine.UI.Image.Type.Simple;
			component_Image_child_icon.preserveAspect = false;
			component_Image_child_icon.fillCenter = true;
			component_Image_child_icon.fillMethod = UnityEngine.UI.Image.FillMethod.Radial360;
			component_Image_child_icon.fillAmount = 1.0f;
			component_Image_child_icon.fillClockwise = true;
			component_Image_child_icon.fillOrigin = 0;
			component_Image_child_icon.eventAlphaThreshold = 1.0f;
			component_Image_child_icon.maskable = true;
			component_Image_child_icon.useGUILayout = true;
			// The icon is a 100 × 100 square centred on the tab: the centre anchors, the offsets
			// of ±50 and the zero anchored position all agree.
			component_RectTransform_child_icon.pivot = new UnityEngine.Vector2(0.5f,0.5f);
			component_RectTransform_child_icon.anchorMax = new UnityEngine.Vector2(0.5f,0.5f);
			component_RectTransform_child_icon.anchorMin = new UnityEngine.Vector2(0.5f,0.5f);
			component_RectTransform_child_icon.offsetMax = new UnityEngine.Vector2(50.0f,50.0f);
			component_RectTransform_child_icon.offsetMin = new UnityEngine.Vector2(-50.0f,-50.0f);
			component_RectTransform_child_icon.sizeDelta = new UnityEngine.Vector2(100.0f,100.0f);
			component_RectTransform_child_icon.anchoredPosition = new UnityEngine.Vector2(0.0f,0.0f);
			component_RectTransform_child_icon.anchoredPosition3D = new UnityEngine.Vector3(0.0f,0.0f,0.0f);
			component_RectTransform_child_icon.localScale = new UnityEngine.Vector3(1.0f,1.0f,1.0f);
			// Called only after the child image and both sprites are assigned, so any of them it
			// reads is already in place.
			component_BasicShopTabViewModel.CallPostAwake();
		}
	}
}
