/*
 * Builds the world projections UI object in two steps. BuildInitial creates the named GameObject.
 * BuildHierarchy, which relies on that object, attaches the view model and a RectTransform
 * stretched to fill its parent, then runs the view model's post-awake hook.
 */
using Services.GUIGenClass.Prefabs;
using UnityEngine;
using TalriTec.Utils;

namespace Services.GUIGenClass.Prefabs
{
    public class GenClass_worldProjections : GenClassTextPrefab
    {
        public GenClass_worldProjections()
        {
        }

        public override void BuildInitial()
       {
			gameobject = new GameObject("_worldProjections");
        }

        public override void BuildHierarchy()
        {
			var compworldProjectionsViewModel = gameobject.GetOrSet<WorldProjectionsViewModel>();
			var comp0RectTransform = gameobject.GetOrSet<RectTransform>();
			// Anchors at 0 and 1 with zero offsets make the rect span its parent exactly; the
			// pivot and anchored position sit at the lower-left corner.
			comp0RectTransform.pivot = new Vector2( 0f, 0f );
			comp0RectTransform.anchorMax = new Vector2( 1f, 1f );
			comp0RectTransform.anchorMin = new Vector2( 0f, 0f );
			comp0RectTransform.offsetMax = new Vector2( 0f, 0f );
			comp0RectTransform.offsetMin = new Vector2( 0f, 0f );
			comp0RectTransform.sizeDelta = new Vector2( 0f, 0f );
			comp0RectTransform.anchoredPosition = new Vector2( 0f, 0f );
			comp0RectTransform.anchoredPosition3D = new Vector3( 0f, 0f, 0f );
			comp0RectTransform.localScale = new Vector3( 1f, 1f, 1f );

			// Runs only after the transform has been fully configured.
			compworldProjectionsViewModel.CallPostAwake();
        }
    }
}
