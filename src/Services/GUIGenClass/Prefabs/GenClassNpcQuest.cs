/*
 * Builds a UI element in code: a 110 by 110 root whose bottom centre sits on the parent's centre,
 * holding one child image that fills the root and shows the talk action icon from the main GUI
 * atlas. BuildInitial makes the bare root. BuildHierarchy then adds the view model and the child,
 * links the image to the view model, sets the layout, and calls CallPostAwake last so the view
 * model starts with its field already set.
 */
using Zallanex.Infrastructure;
using UnityEngine;
using TalriTec.Utils;
using UnityEngine.UI;


namespace Services.GUIGenClass.Prefabs {
public class GenClassNpcQuest : GenClassTextPrefab {
    #region Methods 
    public GenClassNpcQuest() {}
    public override void BuildInitial() {
        gameobject = new GameObject("npcQuest");
    }

	public override void BuildHierarchy () {
		var viewModelComponent = GameObjectUtils.GetOrSet<NpcQuestViewModel>(gameobject);
		var gameobject_RectTransform = GameObjectUtils.GetOrSet<RectTransform>(gameobject);
		var icon = new GameObject("icon");
		// Layer 5 is Unity's built-in UI layer; every generated child is put on it.
		icon.layer = 5;
		icon.transform.parent = gameobject.transform;
		var icon_CanvasRenderer = GameObjectUtils.GetOrSet<CanvasRenderer>(icon);
		var icon_Image = GameObjectUtils.GetOrSet<Image>(icon);
		var icon_RectTransform = GameObjectUtils.GetOrSet<RectTransform>(icon);
		viewModelComponent.m_icon = icon_Image;
		// With the pivot at the bottom centre, a zero anchored position puts the root's bottom
		// edge on the anchor point.
		gameobject_RectTransform.pivot = new Vector2(0.5f, 0f);
		gameobject_RectTransform.anchorMax = new Vector2(0.5f, 0.5f);
		gameobject_RectTransform.anchorMin = new Vector2(0.5f, 0.5f);
		gameobject_RectTransform.sizeDelta = new Vector2(110.0f, 110.0f);
		gameobject_RectTransform.anchoredPosition = new Vector2(0f, 0f);
		gameobject_RectTransform.localScale = new Vector3(1, 1, 1);
		icon_CanvasRenderer.isMask = false;
		icon_Image.sprite = GetSprite(MainGuiHdAtlas.ActionIcoTalkHd);
		icon_Image.type = Image.Type.Simple;
		icon_Image.preserveAspect = true;
		icon_Image.maskable = true;
		icon_Image.useGUILayout = true;
		icon_RectTransform.pivot = new Vector2(0.5f, 0.5f);
		icon_RectTransform.anchorMax = new Vector2(1f, 1f);
		icon_RectTransform.anchorMin = new Vector2(0f, 0f);
		icon_RectTransform.sizeDelta = new Vector2(0f, 0f);
		icon_RectTransform.anchoredPosition = new Vector2(0f, 0f);
		icon_RectTransform.localScale = new Vector3(1, 1, 1);
		viewModelComponent.CallPostAwake();
	}
    #endregion
}
}
