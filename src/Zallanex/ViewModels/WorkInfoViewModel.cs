/*
 * Shows the costs of a work item as a row of ResourceSpentViewModel children and scales their
 * amounts by the stages left. Setting CostsCollector rebuilds the row from its cost list.
 * StagesLeft then looks up each child's cost by stat id, so a collector must be set first.
 */
using UnityEngine;
using UnityEngine.UI;
using TalriTec.JsTree;
using TalriTec.Mvvm;
using Zallanex.Extensions;
using Services.GUIGenClass.Prefabs;
using System.Collections.Generic;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Models;

namespace Zallanex.ViewModels {
	public class WorkInfoViewModel : ViewModelBase {

		private int stagesLeft_;

		public GameObject content;

		// appearence
		public Image tabBackground;
		public Text textMesh;

		//Costs
		public GameObject costs;
		
		// values
		public float padding;
		public float iconPadding;

		// Text
		public float textOffset;

		protected override void OnAwake() {
			CostViewModels = new List<ResourceSpentViewModel>();
		}

		protected override void OnDestruction() {
			if (CostViewModels != null) {
				foreach (var cvm in CostViewModels) {
					Destroy(cvm.gameObject);
				}
			}
		}

		public	int	StagesLeft {
			get {
				return stagesLeft_;
			}
			set {
				stagesLeft_ = value;
				foreach (var cvm in CostViewModels) {					
					// The amount is the per-stage value times the stages left: 5 per stage with 3
					// stages left shows 15.
					var ci = CostsCollector.Costs.Find(ci1 => ci1.Statistic.id == cvm.Stat.id);
					cvm.Amount = ci.Value * stagesLeft_;
				}
			}
		}

		public WorkCostsCollector	CostsCollector {
			get {
				return costsCollector_;
			}
			set {
				if (costsCollector_ ==value)
					return;
				costsCollector_ = value;
				CreateCosts_();
			}
		}

		public List< ResourceSpentViewModel> CostViewModels { get; private set; }


		private void CreateCosts_() {
			
			foreach (var cvm in CostViewModels) {
				// Old children are destroyed immediately rather than at the end of the frame, so
				// they are gone before the new row is built under the same parent.
				Object.DestroyImmediate(cvm.gameObject);
			}
			CostViewModels.Clear();
			
			foreach (var costInfo in costsCollector_.Costs) {
				var go = GenClassTextPrefab.CreateIn<GenClassResourceSpent, ResourceSpentViewModel>();
				CostViewModels.Add(go);
				go.Stat = costInfo.Statistic;
				go.Amount = costInfo.Value;
			}
			foreach (var cvm in CostViewModels) {
				// Passing false for worldPositionStays keeps each child's local layout values
				// instead of preserving its world position.
				cvm.transform.SetParent(costs.transform, false);
			}
			content.SetActive(true);
			content.SetActive(false);
		}

		private WorkCostsCollector costsCollector_;
		
		public bool Visible {
			get {
				return content.activeSelf;
			}
			set {
				content.SetActive(value);
			}
		}

		// flip	text
		private bool flipX_ = false;
		public	bool FlipX {
			get {
    			return flipX_;
			}
  			set {
				if( FlipX==value) return;
				flipX_ = value;
			}
		}
	}

}
