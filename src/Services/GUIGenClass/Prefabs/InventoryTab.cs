/*
 * Builds a shop-style tab button for the Unity UI. BuildInitial creates the root GameObject, and
 * BuildHierarchy must run after it because it reads that object. BuildHierarchy gives the root a
 * renderer, image, button, tab view model and rect transform, then adds a centred child "icon"
 * image. It configures every component and finally runs the view model's post-awake hook.
 */
namespace Services.GUIGenClass.Prefabs
{
public class GenClassInventoryTab : GenClassTextPrefab
{
	public GenClassInventoryTab()
		: base()
	{
	}
	
	public override void BuildInitial()
	{
		// BuildHierarchy reads this field, so it must be set before that method runs.
		this.gameobject = new UnityEngine.GameObject("InventoryTab");
	}

	public override void BuildHierarchy()
	{
		UnityEngine.CanvasRenderer canvasRenderer = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.CanvasRenderer>(this.gameobject);
		UnityEngine.UI.Image image = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.Image>(this.gameobject);
		UnityEngine.UI.Button button = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.Button>(this.gameobject);
		BasicShopTabViewModel basicShopTabViewModel = TalriTec.Utils.GameObjectUtils.GetOrSet<BasicShopTabViewModel>(this.gameobject);
		UnityEngine.RectTransform rectTransform = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.RectTransform>(this.gameobject);
		// Layer 5 is Unity's built-in UI layer. Parenting to the root makes the icon's rect
		// transform lay out relative to the tab.
		UnityEngine.GameObject gameObject = new UnityEngine.GameObject("icon");
		gameObject.layer = 5;
		gameObject.transform.parent = this.gameobject.transform;
		UnityEngine.CanvasRenderer canvasRenderer2 = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.CanvasRenderer>(gameObject);
		UnityEngine.UI.Image image2 = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.Image>(gameObject);
		UnityEngine.RectTransform rectTransform2 = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.RectTransform>(gameObject);
		// The root image is what the button tints. The child image is handed to the view model as
		// its icon.
		button.targetGraphic = image;
		button.image = image;
		basicShopTabViewModel.m_icon = image2;
		canvasRenderer.isMask = false;
		// The tab starts with the inactive sprite. The view model receives both inactive and
		// active sprites further down.
		image.sprite = this.GetSprite(Zallanex.Infrastructure.MainGuiHdAtlas.ShopTabInactive3SliceHd);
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
		button.transition = UnityEngine.UI.Selectable.Transition.ColorTint;
		// ColorTint multiplies each colour, alpha included, by colorMultiplier 2. For example,
		// normal is 128/255 × 2 ≈ 1.0, which leaves the sprite as drawn, while pressed is 88/255 ×
		// 2 ≈ 0.69, which darkens it.
		button.colors = new UnityEngine.UI.ColorBlock
		{
			disabledColor = new UnityEngine.Color(64f / 255f, 64f / 255f, 64f / 255f, 128f / 255f),
			highlightedColor = new UnityEngine.Color(128f / 255f, 128f / 255f, 128f / 255f, 178f / 255f),
			normalColor = new UnityEngine.Color(128f / 255f, 128f / 255f, 128f / 255f, 128f / 255f),
			pressedColor = new UnityEngine.Color(88f / 255f, 88f / 255f, 88f / 255f, 178f / 255f),
			colorMultiplier = 2f
		};
		button.interactable = true;
		button.useGUILayout = true;
		basicShopTabViewModel.m_spriteNoActiveTab = this.GetSprite(Zallanex.Infrastructure.MainGuiHdAtlas.ShopTabInactive3SliceHd);
		basicShopTabViewModel.m_spriteActiveTab = this.GetSprite(Zallanex.Infrastructure.MainGuiHdAtlas.ShopTabActive3SliceHd);
		// The tab is anchored to the parent's top-right corner and the values agree with each
		// other. Width is 6.3 − (−165.6) = 171.9 and height is −43.16 − (−180.46) = 137.3. The
		// centre sits at (−79.65, −111.81), the midpoint of the offsets.
		rectTransform.pivot = new UnityEngine.Vector2(0.5f, 0.5f);
		rectTransform.anchorMax = new UnityEngine.Vector2(1f, 1f);
		rectTransform.anchorMin = new UnityEngine.Vector2(1f, 1f);
		rectTransform.offsetMax = new UnityEngine.Vector2(6.299995f, -43.16f);
		rectTransform.offsetMin = new UnityEngine.Vector2(-165.6f, -180.46f);
		rectTransform.sizeDelta = new UnityEngine.Vector2(171.9f, 137.3f);
		rectTransform.anchoredPosition = new UnityEngine.Vector2(-79.65f, -111.81f);
		rectTransform.anchoredPosition3D = new UnityEngine.Vector3(-79.65f, -111.81f, 0f);
		rectTransform.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
		canvasRenderer2.isMask = false;
		image2.type = UnityEngine.UI.Image.Type.Simple;
		image2.preserveAspect = false;
		image2.fillCenter = true;
		image2.fillMethod = UnityEngine.UI.Image.FillMethod.Radial360;
		image2.fillAmount = 1f;
		image2.fillClockwise = true;
		image2.fillOrigin = 0;
		image2.eventAlphaThreshold = 1f;
		image2.maskable = true;
		image2.useGUILayout = true;
		// The icon is anchored at the parent's centre, and offsets of ±50 give it a 100×100
		// square.
		rectTransform2.pivot = new UnityEngine.Vector2(0.5f, 0.5f);
		rectTransform2.anchorMax = new UnityEngine.Vector2(0.5f, 0.5f);
		rectTransform2.anchorMin = new UnityEngine.Vector2(0.5f, 0.5f);
		rectTransform2.offsetMax = new UnityEngine.Vector2(50f, 50f);
		rectTransform2.offsetMin = new UnityEngine.Vector2(-50f, -50f);
		rectTransform2.sizeDelta = new UnityEngine.Vector2(100f, 100f);
		rectTransform2.anchoredPosition = new UnityEngine.Vector2(0f, 0f);
		rectTransform2.anchoredPosition3D = new UnityEngine.Vector3(0f, 0f, 0f);
		rectTransform2.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
		// This runs last so the view model sees the icon and both sprites already assigned.
		basicShopTabViewModel.CallPostAwake();
	}
	
}
}
