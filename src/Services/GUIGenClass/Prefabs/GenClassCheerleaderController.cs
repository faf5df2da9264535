/*
 * Builds the cheerleaderController prefab object. BuildInitial creates the bare GameObject, and
 * BuildHierarchy, which works on that object and so must run after it, attaches a Cheerleader
 * component and a RectTransform stretched over its whole parent, then calls CallPostAwake on the
 * component once the layout is set.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Zallanex.ViewModels;
using Zallanex.Infrastructure;
using TalriTec.Utils;

namespace Services.GUIGenClass.Prefabs {
public class GenClassCheerleaderController: GenClassTextPrefab {

public GenClassCheerleaderController(): base() {}

	/// <summary>
	/// Присвоение инициализации на этапе создания ресурса, перед его сохранением
	/// </summary>
	public override void BuildInitial() {
	    gameobject = new GameObject("cheerleaderController");
	}

	/// <summary>
	/// Присвоение настроек компонентов префабу
	/// </summary>
	public override void BuildHierarchy () {
		Cheerleader gUITextPrefabComponent = gameobject.GetOrSet<Cheerleader>();		
		RectTransform rectTransform = gameobject.GetOrSet<RectTransform>();		
		// Anchors at (0,0) and (1,1) with zero offsets make the rect match its parent's rect
		// exactly, and the pivot sits at its center; the sizeDelta and position values that follow
		// agree with that, so they leave the rect unchanged.
		rectTransform.pivot = new Vector2 (0.5f, 0.5f);
		rectTransform.anchorMax = new Vector2 (1f, 1f);
		rectTransform.anchorMin = new Vector2 (0f, 0f);
		rectTransform.offsetMax = new Vector2 (0f, 0f);
		rectTransform.offsetMin = new Vector2 (0f, 0f);
		rectTransform.sizeDelta = new Vector2 (0f, 0f);
		rectTransform.anchoredPosition = new Vector2 (0f, 0f);
		rectTransform.anchoredPosition3D = new Vector3 (0f, 0f, 0f);
		rectTransform.localScale = new Vector3 (1f, 1f, 1f);
		gUITextPrefabComponent.CallPostAwake();
	}
}
}
