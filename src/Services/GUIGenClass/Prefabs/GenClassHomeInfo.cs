/*
 * Builds a home info button for the top-left of the screen. The root gets statistic and home info
 * view models and a Button. Its content child holds a sliced blue bar image, and inside that a
 * centered text value that starts at "0". The statistic view model gets the code "home", and the
 * home info view model gets the content object and the text. After the wiring, the content is
 * hidden and CallPostAwake runs on both view models, statistic first.
 */
namespace Services.GUIGenClass.Prefabs
{
	public class GenClassHomeInfo : GenClassTextPrefab
	{
		public GenClassHomeInfo() {}
		public override void BuildInitial()
		{
			gameobject = new UnityEngine.GameObject("homeInfo");
			}
		public override void BuildHierarchy()
		{
			Zallanex.ViewModels.StatisticInformationViewModel statisticInformationViewModel = TalriTec.Utils.GameObjectUtils.GetOrSet<Zallanex.ViewModels.StatisticInformationViewModel>(gameobject);
			UnityEngine.UI.Button button = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.Button>(gameobject);
			Zallanex.ViewModels.HomeInfoViewModel homeInfoViewModel = TalriTec.Utils.GameObjectUtils.GetOrSet<Zallanex.ViewModels.HomeInfoViewModel>(gameobject);
			UnityEngine.RectTransform rectTransform = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.RectTransform>(gameobject);
			UnityEngine.GameObject content = new UnityEngine.GameObject("content");
			content.layer = 5;
			content.transform.parent = gameobject.transform;
			UnityEngine.CanvasRenderer contentCanvasRenderer = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.CanvasRenderer>(content);
			UnityEngine.UI.Image contentImage = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.Image>(content);
			UnityEngine.RectTransform contentRectTransform = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.RectTransform>(content);
			UnityEngine.GameObject value = new UnityEngine.GameObject("value");
			value.layer = 5;
			value.transform.parent = content.transform;
			UnityEngine.CanvasRenderer valueCanvasRenderer = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.CanvasRenderer>(value);
			UnityEngine.UI.Text valueText = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.Text>(value);
			UnityEngine.RectTransform valueRectTransform = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.RectTransform>(value);
			statisticInformationViewModel.statisticCode = "home";
			homeInfoViewModel.content = content;
			homeInfoViewModel.value = valueText;
			// The root has no graphic of its own, so the Button uses the content image for its
			// color transitions.
			button.targetGraphic = contentImage;
			// With pivot and anchors at the parent's top-left, (20, -140) places the 300 by 90 box
			// 20 units in from the left and 140 below the top, so it reaches down to 230.
			rectTransform.pivot = new UnityEngine.Vector2(0f, 1f);
			rectTransform.anchorMax = new UnityEngine.Vector2(0f, 1f);
			rectTransform.anchorMin = new UnityEngine.Vector2(0f, 1f);
			rectTransform.sizeDelta = new UnityEngine.Vector2(300f, 90f);
			rectTransform.anchoredPosition = new UnityEngine.Vector2(20f, -140f);
			rectTransform.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
			// content and value both stretch over their whole parent, so the text is centered on
			// the full bar.
			contentRectTransform.pivot = new UnityEngine.Vector2(0.5f, 0.5f);
			contentRectTransform.anchorMax = new UnityEngine.Vector2(1f, 1f);
			contentRectTransform.anchorMin = new UnityEngine.Vector2(0f, 0f);
			contentRectTransform.sizeDelta = new UnityEngine.Vector2(0f, 0f);
			contentRectTransform.anchoredPosition = new UnityEngine.Vector2(0f, 0f);
			contentRectTransform.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
			valueRectTransform.pivot = new UnityEngine.Vector2(0.5f, 0.5f);
			valueRectTransform.anchorMax = new UnityEngine.Vector2(1f, 1f);
			valueRectTransform.anchorMin = new UnityEngine.Vector2(0f, 0f);
			valueRectTransform.sizeDelta = new UnityEngine.Vector2(0f, 0f);
			valueRectTransform.anchoredPosition = new UnityEngine.Vector2(0f, 0f);
			valueRectTransform.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
			contentImage.sprite = GetSprite(Zallanex.Infrastructure.MainGuiHdAtlas.TopbarBlueBarHd);
			contentImage.type = UnityEngine.UI.Image.Type.Sliced;
			valueText.font = LoadAsset<UnityEngine.Font>("fonts/ttf/officinasanswincttbold");
			valueText.fontSize = 50;
			valueText.alignment = UnityEngine.TextAnchor.MiddleCenter;
			valueText.text = "0";
			// Bar and text start hidden together while the root stays active.
			content.SetActive(false);
			// CallPostAwake runs only after every field and layout above is set.
			statisticInformationViewModel.CallPostAwake();
			homeInfoViewModel.CallPostAwake();
		}
	}
}
