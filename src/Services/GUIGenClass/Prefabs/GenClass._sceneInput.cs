/*
 * Builds the "_sceneInput" UI object: a fully transparent Image plus a SceneInputProxy component,
 * stretched over its whole parent with the pivot at the bottom centre. BuildInitial must create
 * the gameobject before BuildHierarchy adds and configures these components.
 */
using UnityEngine;
using System;
using Zallanex.ViewModels;
using TalriTec.Utils;
using UnityEngine.UI;

namespace Services.GUIGenClass.Prefabs { 
public class GenClass_sceneInput : GenClassTextPrefab {
    #region Methods 
    public GenClass_sceneInput() {}
    
    public override void BuildInitial () {
        gameobject = new GameObject("_sceneInput");
    }
	
	public override void BuildHierarchy () {
		var gameobject_CanvasRenderer = GameObjectUtils.GetOrSet<CanvasRenderer>(gameobject);
		var gameobject_Image = GameObjectUtils.GetOrSet<Image>(gameobject);
		var viewModelComponent = GameObjectUtils.GetOrSet<SceneInputProxy>(gameobject);
		var gameobject_RectTransform = GameObjectUtils.GetOrSet<RectTransform>(gameobject);
		gameobject_CanvasRenderer.isMask = false;
		// With the type set to Simple, the fill method, amount, direction and origin set below
		// have no visible effect; Unity uses them only for Filled images.
		gameobject_Image.type = Image.Type.Simple;
		gameobject_Image.preserveAspect = false;
		gameobject_Image.fillCenter = true;
		gameobject_Image.fillMethod = Image.FillMethod.Radial360;
		gameobject_Image.fillAmount = 1.0f;
		gameobject_Image.fillClockwise = true;
		gameobject_Image.fillOrigin = 0;
		gameobject_Image.eventAlphaThreshold = 1.0f;
		gameobject_Image.maskable = true;
		// Alpha zero makes the image draw nothing while it still spans the full rect.
		gameobject_Image.color = new Color(0.0f, 0.0f, 0.0f, 0.0f);
		gameobject_Image.useGUILayout = true;
		viewModelComponent.useGUILayout = true;
		gameobject_RectTransform.pivot = new Vector2(0.5f, 0.0f);
		gameobject_RectTransform.anchorMax = new Vector2(1, 1);
		gameobject_RectTransform.anchorMin = new Vector2(0, 0);
		gameobject_RectTransform.offsetMax = new Vector2(0, 0);
		gameobject_RectTransform.offsetMin = new Vector2(0, 0);
		gameobject_RectTransform.sizeDelta = new Vector2(0, 0);
		gameobject_RectTransform.anchoredPosition = new Vector2(0, 0);
		gameobject_RectTransform.anchoredPosition3D = new Vector3(0, 0, 0);
		gameobject_RectTransform.localScale = new Vector3(1, 1, 1);
	}
    #endregion
}
}
