/*
 * Builds a GameObject that carries a MinigameCotroller and whose RectTransform fills its parent
 * entirely (anchors 0 to 1, zero offsets). BuildInitial must run first, because BuildHierarchy
 * adds components to the root it creates.
 */
namespace Services.GUIGenClass.Prefabs
{
	using UnityEngine;
	
	using Zallanex;
	using Zallanex.Infrastructure;
	using Zallanex.ViewModels;
	
	public class GenClassMinigameController : GenClassTextPrefab
	{
		public GenClassMinigameController()
			: base()
		{

		}
		
		public override void BuildInitial()
		{
			gameobject = new GameObject("minigameController");
		}

		public override void BuildHierarchy()
		{
			#region Autogeneration...
			
			#region Components...
			
			var	_MinigameCotroller = TalriTec.Utils.GameObjectUtils.GetOrSet<MinigameCotroller>(gameobject);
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
			
			// Runs after all RectTransform settings above, so the controller's post-awake step
			// comes once the object is fully configured.
			_MinigameCotroller.CallPostAwake();
		}
	}
}
