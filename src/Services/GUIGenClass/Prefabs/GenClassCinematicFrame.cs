/*
 * Builds the cinematicFrame prefab. BuildInitial creates the root object, and BuildHierarchy then
 * hangs a content child under it, with topFrame and bottomFrame children, all on layer 5. The root
 * gets a CinematicFrameViewModel component whose content field points at the content child, and an
 * Animator on content gets a controller loaded by path. The root and content stretch over their
 * parent, while the two frames are 226-unit bands on the top and bottom edges that share one
 * sprite, with the top one mirrored. All three children are saved inactive, and CallPostAwake runs
 * last, after every setting.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Zallanex.ViewModels;
using Zallanex.Infrastructure;
using TalriTec.Utils;

namespace Services.GUIGenClass.Prefabs {
public class GenClassCinematicFrame: GenClassTextPrefab {

public GenClassCinematicFrame(): base() {}

	/// <summary>
	/// Присвоение инициализации на этапе создания ресурса, перед его сохранением
	/// </summary>
	public override void BuildInitial() {
	    gameobject = new GameObject("cinematicFrame");
	}

	/// <summary>
	/// Присвоение настроек компонентов префабу
	/// </summary>
	public override void BuildHierarchy () {
		CinematicFrameViewModel gUITextPrefabComponent = gameobject.GetOrSet<CinematicFrameViewModel>();		
		RectTransform rectTransform = gameobject.GetOrSet<RectTransform>();
		// gameobject child: content
		GameObject Content = new GameObject ("content");
		// Layer 5 is Unity's built-in UI layer, and each child created below is put on it as well.
		Content.layer = 5;
		Content.transform.parent = gameobject.transform;
		CanvasRenderer ContentCanvasRenderer = Content.GetOrSet<CanvasRenderer>();		
		Image ContentImage = Content.GetOrSet<Image>();		
		Animator ContentAnimator = Content.GetOrSet<Animator>();		
		RectTransform ContentRectTransform = Content.GetOrSet<RectTransform>();
		// gameobject child: topFrame
		GameObject TopFrame = new GameObject ("topFrame");
		TopFrame.layer = 5;
		TopFrame.transform.parent = Content.transform;
		CanvasRenderer TopFrameCanvasRenderer = TopFrame.GetOrSet<CanvasRenderer>();		
		Image TopFrameImage = TopFrame.GetOrSet<Image>();		
		RectTransform TopFrameRectTransform = TopFrame.GetOrSet<RectTransform>();
		// gameobject child: bottomFrame
		GameObject BottomFrame = new GameObject ("bottomFrame");
		BottomFrame.layer = 5;
		BottomFrame.transform.parent = Content.transform;
		CanvasRenderer BottomFrameCanvasRenderer = BottomFrame.GetOrSet<CanvasRenderer>();		
		Image BottomFrameImage = BottomFrame.GetOrSet<Image>();		
		RectTransform BottomFrameRectTransform = BottomFrame.GetOrSet<RectTransform>();
		// The component gets a reference only to content; neither frame is handed to it, so the
		// frames are reached only as children of content.
		gUITextPrefabComponent.content = Content;
		rectTransform.pivot = new Vector2 (0.5f, 0.5f);
		rectTransform.anchorMax = new Vector2 (1f, 1f);
		rectTransform.anchorMin = new Vector2 (0f, 0f);
		rectTransform.offsetMax = new Vector2 (0f, 0f);
		rectTransform.offsetMin = new Vector2 (0f, 0f);
		rectTransform.sizeDelta = new Vector2 (0f, 0f);
		rectTransform.anchoredPosition = new Vector2 (0f, 0f);
		rectTransform.anchoredPosition3D = new Vector3 (0f, 0f, 0f);
		rectTransform.localScale = new Vector3 (1f, 1f, 1f);
		// Deactivating content hides its whole subtree in the saved prefab. topFrame and
		// bottomFrame are also deactivated on their own below, so activating content alone still
		// leaves both frames hidden.
		Content.SetActive(false);
		ContentCanvasRenderer.isMask = false;
		ContentImage.type = Image.Type.Simple;
		ContentImage.preserveAspect = false;
		ContentImage.fillCenter = true;
		ContentImage.fillMethod = Image.FillMethod.Radial360;
		ContentImage.fillAmount = 1f;
		ContentImage.fillClockwise = true;
		ContentImage.fillOrigin = 0;
		ContentImage.eventAlphaThreshold = 1f;
		ContentImage.maskable = true;
		// Black at alpha 0.3921569 (100/255) dims whatever lies behind the full-size content rect
		// without hiding it.
		ContentImage.color = new Color (0f, 0f, 0f, 0.3921569f);
		ContentImage.useGUILayout = true;
		// The Animator sits on content, so the loaded controller drives that subtree.
		// AlwaysAnimate keeps it updating even when its renderers are not visible.
		ContentAnimator.runtimeAnimatorController = LoadAsset<RuntimeAnimatorController>("_prefabs/gui/animations/cinematicFrameController");
		ContentAnimator.applyRootMotion = true;
		ContentAnimator.updateMode = AnimatorUpdateMode.Normal;
		ContentAnimator.cullingMode = AnimatorCullingMode.AlwaysAnimate;
		ContentRectTransform.pivot = new Vector2 (0.5f, 0.5f);
		ContentRectTransform.anchorMax = new Vector2 (1f, 1f);
		ContentRectTransform.anchorMin = new Vector2 (0f, 0f);
		ContentRectTransform.offsetMax = new Vector2 (0f, 0f);
		ContentRectTransform.offsetMin = new Vector2 (0f, 0f);
		ContentRectTransform.sizeDelta = new Vector2 (0f, 0f);
		ContentRectTransform.anchoredPosition = new Vector2 (0f, 0f);
		ContentRectTransform.anchoredPosition3D = new Vector3 (0f, 0f, 0f);
		ContentRectTransform.localScale = new Vector3 (1f, 1f, 1f);
		TopFrame.SetActive(false);
		TopFrameCanvasRenderer.isMask = false;
		TopFrameImage.sprite = GetSprite(MainGuiHdAtlas.DialogBlackoutTopHd);
		TopFrameImage.type = Image.Type.Simple;
		TopFrameImage.preserveAspect = false;
		TopFrameImage.fillCenter = true;
		TopFrameImage.fillMethod = Image.FillMethod.Radial360;
		TopFrameImage.fillAmount = 1f;
		TopFrameImage.fillClockwise = true;
		TopFrameImage.fillOrigin = 0;
		TopFrameImage.eventAlphaThreshold = 1f;
		TopFrameImage.maskable = true;
		TopFrameImage.useGUILayout = true;
		// TopFrame anchors (0,1)-(1,1) pin the rect to the parent's top edge across its full
		// width. offsetMin (0,0) to offsetMax (0,226) gives sizeDelta (0,226). With pivot y 0,
		// anchoredPosition y = 0 + 0*226 = 0, so the pivot lies on the top edge.
		TopFrameRectTransform.pivot = new Vector2 (0.5f, 0f);
		TopFrameRectTransform.anchorMax = new Vector2 (1f, 1f);
		TopFrameRectTransform.anchorMin = new Vector2 (0f, 1f);
		TopFrameRectTransform.offsetMax = new Vector2 (0f, 226f);
		TopFrameRectTransform.offsetMin = new Vector2 (0f, 0f);
		TopFrameRectTransform.sizeDelta = new Vector2 (0f, 226f);
		TopFrameRectTransform.anchoredPosition = new Vector2 (0f, 0f);
		TopFrameRectTransform.anchoredPosition3D = new Vector3 (0f, 0f, 0f);
		// A y scale of -1 mirrors the band about its pivot on the top edge. The 226-unit band that
		// would rise above the parent instead hangs down into it, and the sprite it shares with
		// bottomFrame appears upside down.
		TopFrameRectTransform.localScale = new Vector3 (1f, -1f, 1f);
		BottomFrame.SetActive(false);
		BottomFrameCanvasRenderer.isMask = false;
		BottomFrameImage.sprite = GetSprite(MainGuiHdAtlas.DialogBlackoutTopHd);
		BottomFrameImage.type = Image.Type.Simple;
		BottomFrameImage.preserveAspect = false;
		BottomFrameImage.fillCenter = true;
		BottomFrameImage.fillMethod = Image.FillMethod.Radial360;
		BottomFrameImage.fillAmount = 1f;
		BottomFrameImage.fillClockwise = true;
		BottomFrameImage.fillOrigin = 0;
		BottomFrameImage.eventAlphaThreshold = 1f;
		BottomFrameImage.maskable = true;
		BottomFrameImage.useGUILayout = true;
		// BottomFrame anchors (0,0)-(1,0) pin it to the bottom edge. With pivot y 0 and a height
		// of 226, it rises from that edge into the parent, unflipped.
		BottomFrameRectTransform.pivot = new Vector2 (0.5f, 0f);
		BottomFrameRectTransform.anchorMax = new Vector2 (1f, 0f);
		BottomFrameRectTransform.anchorMin = new Vector2 (0f, 0f);
		BottomFrameRectTransform.offsetMax = new Vector2 (0f, 226f);
		BottomFrameRectTransform.offsetMin = new Vector2 (0f, -1.525879E-05f);
		BottomFrameRectTransform.sizeDelta = new Vector2 (0f, 226f);
		BottomFrameRectTransform.anchoredPosition = new Vector2 (0f, -1.525879E-05f);
		BottomFrameRectTransform.anchoredPosition3D = new Vector3 (0f, -1.525879E-05f, 0f);
		BottomFrameRectTransform.localScale = new Vector3 (1f, 1f, 1f);
		// CallPostAwake comes only after every child and every component setting above has been
		// applied.
		gUITextPrefabComponent.CallPostAwake();
	}
}
}
