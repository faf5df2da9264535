/*
 * Builds a GameObject that carries a MatchMinigameController and whose RectTransform stretches
 * over its whole parent (anchors 0 to 1, zero offsets). BuildInitial creates the root, and
 * BuildHierarchy, which needs that root, adds and sets the components.
 */
namespace Services.GUIGenClass.Prefabs
{
	using UnityEngine;
	
	using Zallanex;
	using Zallanex.Infrastructure;
	using Zallanex.ViewModels;
	
	public class GenClassMatchController : GenClassTextPrefab
	{
		public GenClassMatchController()
			: base()
		{

		}
		
		public override void BuildInitial()
		{
			gameobject = new GameObject("matchController");
		}

		public override void BuildHierarchy()
		{
			#region Autogeneration...
			
			#region Components...
			
			var	_MatchMinigameController = TalriTec.Utils.GameObjectUtils.GetOrSet<MatchMinigameController>(gameobject);
			var	_RectTransform = TalriTec.Utils.GameObjectUtils.GetOrSet<RectTransform>(gameobject);
			
			#endregion
			
			#region Settings...
			
			_RectTransform.pivot = (new Vector2(0.5f, 0.5f));
			_RectTransform.anchorMax = (new Vector2(1f, 1f));
			_RectTransform.anchorMin = (new Vector2(0f, 0f));
			_RectTransform.offsetMax = (new Vector2(0f, 0f));
			_RectTransform.offsetMin = (new Vector2(0f, 0f));
			_RectTransform.sizeDelta = (new Vector2(0f, 0f));
			_RectTransform.anchoredPosition = (new Vector2(0f, 0f));
			_RectTransform.anchoredPosition3D = (new Vector3(0f, 0f, 0f));
			_RectTransform.localScale = (new Vector3(1f, 1f, 1f));
			
			#endregion
			
			#endregion
			
			// Called last, so the controller's post-awake step runs only after every RectTransform
			// setting above has been applied.
			_MatchMinigameController.CallPostAwake();
		}
	}
}
