/*
 * Creates a bare "_foreground" UI object and, in BuildHierarchy, gives it a GuiForegroundViewModel
 * and a RectTransform stretched to fill its parent, then calls the view model's CallPostAwake.
 * BuildInitial has to run first, because BuildHierarchy works on the gameobject it creates.
 */
using UnityEngine;
using Zallanex.ViewModels;
using TalriTec.Utils;

namespace Services.GUIGenClass.Prefabs { 
public class GenClass_foreground : GenClassTextPrefab {

    public GenClass_foreground () {}

    public override void BuildInitial () {
        gameobject = new GameObject("_foreground");
    }
	
	public override void BuildHierarchy () {
		var viewModelComponent = GameObjectUtils.GetOrSet<GuiForegroundViewModel>(gameobject);
		var gameobject_RectTransform = GameObjectUtils.GetOrSet<RectTransform>(gameobject);
		gameobject_RectTransform.pivot = new Vector2(0.0f, 0.0f);
		gameobject_RectTransform.anchorMax = new Vector2(1, 1);
		gameobject_RectTransform.anchorMin = new Vector2(0, 0);
		gameobject_RectTransform.offsetMax = new Vector2(0, 0);
		gameobject_RectTransform.offsetMin = new Vector2(0, 0);
		gameobject_RectTransform.sizeDelta = new Vector2(0, 0);
		gameobject_RectTransform.anchoredPosition = new Vector2(0, 0);
		gameobject_RectTransform.anchoredPosition3D = new Vector3(0, 0, 0);
		gameobject_RectTransform.localScale = new Vector3(1, 1, 1);
		// CallPostAwake comes last, after the RectTransform has its final values.
		viewModelComponent.CallPostAwake();
	}
}
}
