/*
 * Builds a quest journal UI object: a root holding a QuestJournalViewModel, and a child "content"
 * object that stacks entries vertically and grows to fit them. BuildInitial creates the root that
 * BuildHierarchy then fills, so it has to run first.
 */
using TalriTec.Utils;

using Zallanex.ViewModels;
using UnityEngine;
using UnityEngine.UI;

namespace Services.GUIGenClass.Prefabs
{
	public class GenClassQuestJournal 
		: GenClassTextPrefab
	{

		public GenClassQuestJournal()
		{

		}

		public override void BuildInitial ()
		{
			// BuildHierarchy reads this field, so it must be set before that method runs.
			gameobject = new GameObject("questJournal");
		}

		public override void BuildHierarchy ()
		{
			QuestJournalViewModel component = gameobject.GetOrSet <QuestJournalViewModel> ();
			CanvasRenderer component1 = gameobject.GetOrSet <CanvasRenderer> ();
			RectTransform rectTransform = gameobject.GetOrSet <RectTransform> ();
			GameObject gameobject1 = new GameObject("content");
			gameobject1.layer = 0;
			gameobject1.transform.parent = gameobject.transform;
			ContentSizeFitter contentSizeFitter = gameobject1.GetOrSet <ContentSizeFitter> ();
			VerticalLayoutGroup verticalLayoutGroup = gameobject1.GetOrSet <VerticalLayoutGroup> ();
			RectTransform rectTransform1 = gameobject1.GetOrSet <RectTransform> ();
			// Set before CallPostAwake so the view model already has its container.
			component.content = gameobject1;
			component1.isMask = false;
			// Pivot and anchors sit at the top-left. The later sizeDelta and anchoredPosition
			// assignments win, leaving a box 500 wide and 0 tall whose top edge is 292 units below
			// the parent's top.
			rectTransform.pivot = new Vector2(0f, 1f);
			rectTransform.anchorMax = new Vector2(0f, 1f);
			rectTransform.anchorMin = new Vector2(0f, 1f);
			rectTransform.offsetMax = new Vector2(500f, -292f);
			rectTransform.offsetMin = new Vector2(0f, -292f);
			rectTransform.sizeDelta = new Vector2(500f, 0f);
			rectTransform.anchoredPosition = new Vector2(0f, -292f);
			rectTransform.anchoredPosition3D = new Vector3(0f, -292f, 0f);
			rectTransform.localScale = new Vector3(1f, 1f, 1f);
			contentSizeFitter.horizontalFit = ContentSizeFitter.FitMode.Unconstrained;
			// Height follows the children's preferred size, so the content grows as entries are
			// added.
			contentSizeFitter.verticalFit = ContentSizeFitter.FitMode.PreferredSize;
			contentSizeFitter.useGUILayout = true;
			// Each entry is separated by 60 units.
			verticalLayoutGroup.spacing = 60f;
			verticalLayoutGroup.childForceExpandWidth = true;
			verticalLayoutGroup.childForceExpandHeight = true;
			verticalLayoutGroup.padding = new RectOffset(0, 0, 0, 0);
			verticalLayoutGroup.childAlignment = TextAnchor.UpperLeft;
			verticalLayoutGroup.useGUILayout = true;
			// A pivot at the top makes height changes from the fitter extend downward.
			rectTransform1.pivot = new Vector2(0f, 1f);
			rectTransform1.anchorMax = new Vector2(1f, 0f);
			rectTransform1.anchorMin = new Vector2(0f, 1f);
			rectTransform1.offsetMax = new Vector2(0f, 0f);
			rectTransform1.offsetMin = new Vector2(0f, 0f);
			rectTransform1.sizeDelta = new Vector2(0f, 0f);
			rectTransform1.anchoredPosition = new Vector2(0f, 0f);
			rectTransform1.anchoredPosition3D = new Vector3(0f, 0f, 0f);
			rectTransform1.localScale = new Vector3(1f, 1f, 1f);

			// Runs last, after the content link and layout are configured.
			component.CallPostAwake ();
		}

    } 
}
