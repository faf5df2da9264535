/*
 * Builds an NPC action menu. The root is 240 by 120 and its bottom-center pivot sits at the center
 * of its parent. Under it are three 110 by 110 slot rects and three hidden buttons for talk,
 * interact and gift. oneMode is a single slot in the middle, and twoModeLeft and twoModeRight
 * stand 60 to either side at the same height. NpcMenuViewModel receives the slot rects and the
 * buttons. The buttons start inactive at the root's center, this builder never moves them onto the
 * slots, and the view model's CallPostAwake runs last.
 */
using Zallanex.Infrastructure;
using UnityEngine;
using TalriTec.Utils;
using UnityEngine.UI;


namespace Services.GUIGenClass.Prefabs {
public class GenClassNpcMenu : GenClassTextPrefab {
    #region Methods 
    public GenClassNpcMenu() {}
    /// <summary>
    /// BuildHierarchy works on gameobject, so it must run after this.
    /// </summary>
    public override void BuildInitial() {
        gameobject = new GameObject("npcMenu");
    }

	public override void BuildHierarchy () {
		var viewModelComponent = GameObjectUtils.GetOrSet<NpcMenuViewModel>(gameobject);
		var gameobject_RectTransform = GameObjectUtils.GetOrSet<RectTransform>(gameobject);
		// The three mode objects carry only a RectTransform; they mark positions and have no image
		// or button.
		var oneMode = new GameObject("oneMode");
		oneMode.layer = 5;
		oneMode.transform.parent = gameobject.transform;
		var oneMode_RectTransform = GameObjectUtils.GetOrSet<RectTransform>(oneMode);
		var twoModeLeft = new GameObject("twoModeLeft");
		twoModeLeft.layer = 5;
		twoModeLeft.transform.parent = gameobject.transform;
		var twoModeLeft_RectTransform = GameObjectUtils.GetOrSet<RectTransform>(twoModeLeft);
		var twoModeRight = new GameObject("twoModeRight");
		twoModeRight.layer = 5;
		twoModeRight.transform.parent = gameobject.transform;
		var twoModeRight_RectTransform = GameObjectUtils.GetOrSet<RectTransform>(twoModeRight);
		var talkButton = new GameObject("talkButton");
		talkButton.layer = 5;
		talkButton.transform.parent = gameobject.transform;
		var talkButton_CanvasRenderer = GameObjectUtils.GetOrSet<CanvasRenderer>(talkButton);
		var talkButton_Image = GameObjectUtils.GetOrSet<Image>(talkButton);
		var talkButton_Button = GameObjectUtils.GetOrSet<Button>(talkButton);
		var talkButton_RectTransform = GameObjectUtils.GetOrSet<RectTransform>(talkButton);
		var interactButton = new GameObject("interactButton");
		interactButton.layer = 5;
		interactButton.transform.parent = gameobject.transform;
		var interactButton_CanvasRenderer = GameObjectUtils.GetOrSet<CanvasRenderer>(interactButton);
		var interactButton_Image = GameObjectUtils.GetOrSet<Image>(interactButton);
		var interactButton_Button = GameObjectUtils.GetOrSet<Button>(interactButton);
		var interactButton_RectTransform = GameObjectUtils.GetOrSet<RectTransform>(interactButton);
		var giftButton = new GameObject("giftButton");
		giftButton.layer = 5;
		giftButton.transform.parent = gameobject.transform;
		var giftButton_CanvasRenderer = GameObjectUtils.GetOrSet<CanvasRenderer>(giftButton);
		var giftButton_Image = GameObjectUtils.GetOrSet<Image>(giftButton);
		var giftButton_Button = GameObjectUtils.GetOrSet<Button>(giftButton);
		var giftButton_RectTransform = GameObjectUtils.GetOrSet<RectTransform>(giftButton);
		viewModelComponent.oneMode = oneMode_RectTransform;
		// twoMode keeps the order left, then right.
		viewModelComponent.twoMode = new RectTransform[] { twoModeLeft_RectTransform, twoModeRight_RectTransform };
		viewModelComponent.talkButton = talkButton_Button;
		viewModelComponent.interactButton = interactButton_Button;
		viewModelComponent.giftButton = giftButton_Button;
		// Pivot (0.5, 0) at the parent's center means the 240 by 120 box spans x from -120 to 120
		// and y from 0 to 120 around that point.
		gameobject_RectTransform.pivot = new Vector2(0.5f, 0f);
		gameobject_RectTransform.anchorMax = new Vector2(0.5f, 0.5f);
		gameobject_RectTransform.anchorMin = new Vector2(0.5f, 0.5f);
		gameobject_RectTransform.sizeDelta = new Vector2(240.0f, 120.0f);
		gameobject_RectTransform.anchoredPosition = new Vector2(0f, 0f);
		gameobject_RectTransform.localScale = new Vector3(1, 1, 1);
		oneMode_RectTransform.pivot = new Vector2(0.5f, 0.5f);
		oneMode_RectTransform.anchorMax = new Vector2(0.5f, 0.5f);
		oneMode_RectTransform.anchorMin = new Vector2(0.5f, 0.5f);
		oneMode_RectTransform.sizeDelta = new Vector2(110.0f, 110.0f);
		// Children are anchored at the root's center, which lies 60 above the bottom-edge pivot. A
		// y of 60 therefore puts each slot's center on the root's top edge, 120 above the pivot,
		// and the 110 tall slot spans 65 to 175.
		oneMode_RectTransform.anchoredPosition = new Vector2(0f, 60.0f);
		oneMode_RectTransform.localScale = new Vector3(1, 1, 1);
		twoModeLeft_RectTransform.pivot = new Vector2(0.5f, 0.5f);
		twoModeLeft_RectTransform.anchorMax = new Vector2(0.5f, 0.5f);
		twoModeLeft_RectTransform.anchorMin = new Vector2(0.5f, 0.5f);
		twoModeLeft_RectTransform.sizeDelta = new Vector2(110.0f, 110.0f);
		// The two slot centers are 120 apart and each slot is 110 wide, so they span -115 to -5
		// and 5 to 115, with a 10 unit gap between them.
		twoModeLeft_RectTransform.anchoredPosition = new Vector2(-60.0f, 60.0f);
		twoModeLeft_RectTransform.localScale = new Vector3(1, 1, 1);
		twoModeRight_RectTransform.pivot = new Vector2(0.5f, 0.5f);
		twoModeRight_RectTransform.anchorMax = new Vector2(0.5f, 0.5f);
		twoModeRight_RectTransform.anchorMin = new Vector2(0.5f, 0.5f);
		twoModeRight_RectTransform.sizeDelta = new Vector2(110.0f, 110.0f);
		twoModeRight_RectTransform.anchoredPosition = new Vector2(60.0f, 60.0f);
		twoModeRight_RectTransform.localScale = new Vector3(1, 1, 1);
		// Each button is inactive, 110 by 110 like the slots, and centered in the root, 60 above
		// its pivot. preserveAspect keeps the icon from being stretched out of shape.
		talkButton.SetActive(false);
		talkButton_CanvasRenderer.isMask = false;
		talkButton_Image.sprite = GetSprite(MainGuiHdAtlas.ActionIcoTalkHd);
		talkButton_Image.type = Image.Type.Simple;
		talkButton_Image.preserveAspect = true;
		talkButton_Image.maskable = true;
		talkButton_Image.useGUILayout = true;
		talkButton_Button.transition = Selectable.Transition.ColorTint;
		talkButton_Button.interactable = true;
		talkButton_Button.useGUILayout = true;
		talkButton_RectTransform.pivot = new Vector2(0.5f, 0.5f);
		talkButton_RectTransform.anchorMax = new Vector2(0.5f, 0.5f);
		talkButton_RectTransform.anchorMin = new Vector2(0.5f, 0.5f);
		talkButton_RectTransform.sizeDelta = new Vector2(110.0f, 110.0f);
		talkButton_RectTransform.anchoredPosition = new Vector2(0f, 0f);
		talkButton_RectTransform.localScale = new Vector3(1, 1, 1);
		interactButton.SetActive(false);
		interactButton_CanvasRenderer.isMask = false;
		interactButton_Image.sprite = GetSprite(MainGuiHdAtlas.ActionIcoHandHd);
		interactButton_Image.type = Image.Type.Simple;
		interactButton_Image.preserveAspect = true;
		interactButton_Image.maskable = true;
		interactButton_Image.useGUILayout = true;
		interactButton_Button.transition = Selectable.Transition.ColorTint;
		interactButton_Button.interactable = true;
		interactButton_Button.useGUILayout = true;
		interactButton_RectTransform.pivot = new Vector2(0.5f, 0.5f);
		interactButton_RectTransform.anchorMax = new Vector2(0.5f, 0.5f);
		interactButton_RectTransform.anchorMin = new Vector2(0.5f, 0.5f);
		interactButton_RectTransform.sizeDelta = new Vector2(110.0f, 110.0f);
		interactButton_RectTransform.anchoredPosition = new Vector2(0f, 0f);
		interactButton_RectTransform.localScale = new Vector3(1, 1, 1);
		giftButton.SetActive(false);
		giftButton_CanvasRenderer.isMask = false;
		giftButton_Image.sprite = GetSprite(MainGuiHdAtlas.ActionIcoGiftHd);
		giftButton_Image.type = Image.Type.Simple;
		giftButton_Image.preserveAspect = true;
		giftButton_Image.maskable = true;
		giftButton_Image.useGUILayout = true;
		giftButton_Button.transition = Selectable.Transition.ColorTint;
		giftButton_Button.interactable = true;
		giftButton_Button.useGUILayout = true;
		giftButton_RectTransform.pivot = new Vector2(0.5f, 0.5f);
		giftButton_RectTransform.anchorMax = new Vector2(0.5f, 0.5f);
		giftButton_RectTransform.anchorMin = new Vector2(0.5f, 0.5f);
		giftButton_RectTransform.sizeDelta = new Vector2(110.0f, 110.0f);
		giftButton_RectTransform.anchoredPosition = new Vector2(0f, 0f);
		giftButton_RectTransform.localScale = new Vector3(1, 1, 1);
		// CallPostAwake comes after all five view model fields and every layout value are set.
		viewModelComponent.CallPostAwake();
	}
    #endregion
}
}
