/*
 * A debug list of all minigames. Each time it is enabled, it creates one DebugMinigameViewModel
 * per minigame in the data context under the minigames container. Each time it is disabled, it
 * destroys them. Ending an edit in the filter field or pressing submit shows only the entries
 * whose title contains the filter or whose id equals it.
 */
using System;
using System.Collections.Generic;
using TalriTec.Mvvm;
using UnityEngine;
using UnityEngine.UI;
using Ninject;
using Zallanex.DataLayer.GeneratedAmf;



namespace Zallanex.ViewModels.Development
{
	public class MinigameToggler : GuiWidgetViewModel
	{
		public DebugMinigameViewModel minigamePrefab;
		public GameObject minigames;
		public Button submitButton;

		public InputField minigameFilter;
		List<DebugMinigameViewModel> minigames_;

		public MinigameToggler()
		{}

		[Inject]
		MhlAmfTestDataContext DataContext { get; set; }

		protected override void OnAwake ()
		{
			this.minigames_ = new List<DebugMinigameViewModel>();
			minigameFilter.onEndEdit.AddListener( OnFilter_  );
			submitButton.onClick.AddListener( OnSubmit_  );
		}

		void OnSubmit_()
		{
			OnFilter_(minigameFilter.text);
		}

		void OnFilter_(string filter)
		{
			foreach (var i in minigames_){
				// Matching is case-sensitive, and an empty filter matches every title.
				if( i.Minigame.title.Contains( filter) ){
					i.gameObject.SetActive(true);
				}else if( i.Minigame.id.ToString().Equals(filter) ){
					i.gameObject.SetActive(true);
				}else{
					i.gameObject.SetActive(false);
				}
			}
		}

		void OnEnable()
		{
			foreach (var e in DataContext.minigames.Values){
				GameObject goInstance = Instantiate(minigamePrefab.gameObject) as GameObject;
				var vm = goInstance.GetComponent<DebugMinigameViewModel>();
				// An instance without the view model stays in the scene but is not tracked, so
				// disabling does not destroy it.
				if( vm == null ){
					continue;
				}

				vm.Minigame = e;
				// Passing false keeps the prefab's local layout instead of its world position.
				vm.transform.SetParent(minigames.transform, false);
				this.minigames_.Add(vm);
			}
		}

		void OnDisable()
		{
			foreach (var i in minigames_){
				Destroy(i.gameObject);
			}
			this.minigames_.Clear();
		}
	}
}
