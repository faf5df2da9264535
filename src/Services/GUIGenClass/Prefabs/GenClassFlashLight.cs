/*
 * Builds a full-screen flashlight overlay and hands its parts to a FlashLight component.
 * BuildInitial creates only the root object. BuildHierarchy adds the components and a content
 * child that holds a hole image and four black panels, and passes all six objects to the
 * FlashLight. The root covers a 2048 by 1536 area, and the hole starts 400 by 400 at its center.
 * The panels start at zero size, so they draw nothing until something resizes them.
 */
namespace Services.GUIGenClass.Prefabs
{
	public class GenClassFlashLight : GenClassTextPrefab
	{
		public GenClassFlashLight() {}
		public override void BuildInitial()
		{
			// BuildHierarchy works on gameobject, so it must run after this.
			gameobject = new UnityEngine.GameObject("flashLight");
			}
		public override void BuildHierarchy()
		{
			FlashLight flashLight = TalriTec.Utils.GameObjectUtils.GetOrSet<FlashLight>(gameobject);
			UnityEngine.CanvasGroup canvasGroup = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.CanvasGroup>(gameobject);
			UnityEngine.RectTransform rectTransform = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.RectTransform>(gameobject);
			UnityEngine.GameObject content = new UnityEngine.GameObject("content");
			// Layer 5 is Unity's built-in UI layer, and every child created here is put on it.
			content.layer = 5;
			content.transform.parent = gameobject.transform;
			UnityEngine.RectTransform contentRectTransform = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.RectTransform>(content);
			UnityEngine.GameObject hole = new UnityEngine.GameObject("hole");
			hole.layer = 5;
			hole.transform.parent = content.transform;
			UnityEngine.CanvasRenderer holeCanvasRenderer = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.CanvasRenderer>(hole);
			UnityEngine.UI.Image holeImage = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.Image>(hole);
			UnityEngine.RectTransform holeRectTransform = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.RectTransform>(hole);
			UnityEngine.GameObject bgTop = new UnityEngine.GameObject("bgTop");
			bgTop.layer = 5;
			bgTop.transform.parent = content.transform;
			UnityEngine.CanvasRenderer bgTopCanvasRenderer = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.CanvasRenderer>(bgTop);
			UnityEngine.UI.Image bgTopImage = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.Image>(bgTop);
			UnityEngine.RectTransform bgTopRectTransform = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.RectTransform>(bgTop);
			UnityEngine.GameObject bgBot = new UnityEngine.GameObject("bgBot");
			bgBot.layer = 5;
			bgBot.transform.parent = content.transform;
			UnityEngine.CanvasRenderer bgBotCanvasRenderer = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.CanvasRenderer>(bgBot);
			UnityEngine.UI.Image bgBotImage = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.Image>(bgBot);
			UnityEngine.RectTransform bgBotRectTransform = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.RectTransform>(bgBot);
			UnityEngine.GameObject bgLeft = new UnityEngine.GameObject("bgLeft");
			bgLeft.layer = 5;
			bgLeft.transform.parent = content.transform;
			UnityEngine.CanvasRenderer bgLeftCanvasRenderer = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.CanvasRenderer>(bgLeft);
			UnityEngine.UI.Image bgLeftImage = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.Image>(bgLeft);
			UnityEngine.RectTransform bgLeftRectTransform = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.RectTransform>(bgLeft);
			UnityEngine.GameObject bgRight = new UnityEngine.GameObject("bgRight");
			bgRight.layer = 5;
			bgRight.transform.parent = content.transform;
			UnityEngine.CanvasRenderer bgRightCanvasRenderer = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.CanvasRenderer>(bgRight);
			UnityEngine.UI.Image bgRightImage = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.Image>(bgRight);
			UnityEngine.RectTransform bgRightRectTransform = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.RectTransform>(bgRight);
			flashLight.Content = content;
			flashLight.hole = hole;
			flashLight.bgTop = bgTop;
			flashLight.bgBot = bgBot;
			flashLight.bgLeft = bgLeft;
			flashLight.bgRight = bgRight;
			// screenSize holds the same 2048 by 1536 values as the root's sizeDelta below.
			flashLight.screenSize = new UnityEngine.Vector2(2048f, 1536f);
			// Pivot and anchors sit at the parent's bottom-left corner, so the root's local space
			// runs from (0, 0) to (2048, 1536).
			rectTransform.pivot = new UnityEngine.Vector2(0f, 0f);
			rectTransform.anchorMax = new UnityEngine.Vector2(0f, 0f);
			rectTransform.anchorMin = new UnityEngine.Vector2(0f, 0f);
			rectTransform.sizeDelta = new UnityEngine.Vector2(2048f, 1536f);
			rectTransform.anchoredPosition = new UnityEngine.Vector2(0f, 0f);
			rectTransform.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
			contentRectTransform.pivot = new UnityEngine.Vector2(0f, 0f);
			// Anchors from 0 to 1 with zero sizeDelta make content fill the root exactly.
			contentRectTransform.anchorMax = new UnityEngine.Vector2(1f, 1f);
			contentRectTransform.anchorMin = new UnityEngine.Vector2(0f, 0f);
			contentRectTransform.sizeDelta = new UnityEngine.Vector2(0f, 0f);
			contentRectTransform.anchoredPosition = new UnityEngine.Vector2(0f, 0f);
			contentRectTransform.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
			holeRectTransform.pivot = new UnityEngine.Vector2(0.5f, 0.5f);
			holeRectTransform.anchorMax = new UnityEngine.Vector2(0f, 0f);
			holeRectTransform.anchorMin = new UnityEngine.Vector2(0f, 0f);
			holeRectTransform.sizeDelta = new UnityEngine.Vector2(400f, 400f);
			// The hole is anchored at the content's bottom-left corner and pivoted at its own
			// center, so (1024, 768) puts it in the middle of the 2048 by 1536 area.
			holeRectTransform.anchoredPosition = new UnityEngine.Vector2(1024f, 768f);
			holeRectTransform.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
			// Each panel's pivot lies on the side that faces the hole: bottom edge (0.5, 0) for
			// top, top edge (0.5, 1) for bottom, right edge (1, 0.5) for left, and left edge (0,
			// 0.5) for right. When a panel is placed at one side of the hole and given a size, it
			// extends away from the hole.
			bgTopRectTransform.pivot = new UnityEngine.Vector2(0.5f, 0f);
			bgTopRectTransform.anchorMax = new UnityEngine.Vector2(0f, 0f);
			bgTopRectTransform.anchorMin = new UnityEngine.Vector2(0f, 0f);
			bgTopRectTransform.sizeDelta = new UnityEngine.Vector2(0f, 0f);
			bgTopRectTransform.anchoredPosition = new UnityEngine.Vector2(0f, 0f);
			bgTopRectTransform.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
			bgBotRectTransform.pivot = new UnityEngine.Vector2(0.5f, 1f);
			bgBotRectTransform.anchorMax = new UnityEngine.Vector2(0f, 0f);
			bgBotRectTransform.anchorMin = new UnityEngine.Vector2(0f, 0f);
			bgBotRectTransform.sizeDelta = new UnityEngine.Vector2(0f, 0f);
			bgBotRectTransform.anchoredPosition = new UnityEngine.Vector2(0f, 0f);
			bgBotRectTransform.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
			bgLeftRectTransform.pivot = new UnityEngine.Vector2(1f, 0.5f);
			bgLeftRectTransform.anchorMax = new UnityEngine.Vector2(0f, 0f);
			bgLeftRectTransform.anchorMin = new UnityEngine.Vector2(0f, 0f);
			bgLeftRectTransform.sizeDelta = new UnityEngine.Vector2(0f, 0f);
			bgLeftRectTransform.anchoredPosition = new UnityEngine.Vector2(0f, 0f);
			bgLeftRectTransform.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
			bgRightRectTransform.pivot = new UnityEngine.Vector2(0f, 0.5f);
			bgRightRectTransform.anchorMax = new UnityEngine.Vector2(0f, 0f);
			bgRightRectTransform.anchorMin = new UnityEngine.Vector2(0f, 0f);
			bgRightRectTransform.sizeDelta = new UnityEngine.Vector2(0f, 0f);
			bgRightRectTransform.anchoredPosition = new UnityEngine.Vector2(0f, 0f);
			bgRightRectTransform.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
			// The hole shows the flashlight sprite from the HD atlas unstretched. The four panels
			// have no sprite, so they draw as solid opaque black.
			holeImage.sprite = GetSprite(Zallanex.Infrastructure.MainGuiHdAtlas.FlashlightHd);
			holeImage.type = UnityEngine.UI.Image.Type.Simple;
			bgTopImage.color = new UnityEngine.Color(0f, 0f, 0f, 1f);
			bgBotImage.color = new UnityEngine.Color(0f, 0f, 0f, 1f);
			bgLeftImage.color = new UnityEngine.Color(0f, 0f, 0f, 1f);
			bgRightImage.color = new UnityEngine.Color(0f, 0f, 0f, 1f);
			// Only content is hidden, and the root with its FlashLight component stays active.
			content.SetActive(false);
		}
	}
}
