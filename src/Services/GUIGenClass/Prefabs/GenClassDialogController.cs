/*
 * Builds a full-size object named "dialogController" that carries a DialogController.
 * BuildHierarchy stretches its RectTransform over its parent and then calls CallPostAwake on the
 * controller.
 */
using TalriTec.Utils;
using Zallanex.Controllers;
using UnityEngine;

namespace Services.GUIGenClass.Prefabs
{
    public class GenClassDialogController : GenClassTextPrefab
    {
        public GenClassDialogController()
        {
        }

        public override void BuildInitial()
        {
            gameobject = new GameObject("dialogController");
        }

        /// <summary>
        /// Build hierarchy and script parameters for GameObject
        /// </summary>
        public override void BuildHierarchy()
        {
            var componentInstance = gameobject.GetOrSet<DialogController>();
            var rectTransform = gameobject.GetOrSet<RectTransform>();
            rectTransform.pivot = new Vector2(0.5f, 0.5f);
            // Anchors at (0, 0) and (1, 1) with zero offsets make the rect cover its parent
            // exactly. A sizeDelta of zero means it is no larger or smaller than the anchored
            // area.
            rectTransform.anchorMax = new Vector2(1f, 1f);
            rectTransform.anchorMin = new Vector2(0f, 0f);
            rectTransform.offsetMax = new Vector2(0f, 0f);
            rectTransform.offsetMin = new Vector2(0f, 0f);
            rectTransform.sizeDelta = new Vector2(0f, 0f);
            rectTransform.anchoredPosition = new Vector2(0f, 0f);
            rectTransform.anchoredPosition3D = new Vector3(0f, 0f, 0f);
            rectTransform.localScale = new Vector3(1f, 1f, 1f);
            componentInstance.CallPostAwake();
        }
    }
}
