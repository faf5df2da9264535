/*
 * Shows a work's popup over its room object and runs the work in stages. A click collects the
 * start costs, checks resources and publishes an interaction whose callback, StartStage_, runs a
 * coroutine that fills the progress bar over workTime and counts the stage in the saved work data.
 * When all stages are done, the count resets, the cooldown end is set and completion is published.
 * Visibility follows availability, the disabled state and the cooldown; it is recomputed on
 * activate and deactivate events, after each stage, and once the cooldown passes.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using TalriTec.JsTree;
using TalriTec.Mvvm;
using TalriTec.Utils;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.DataLayer.JsTree;
using Zallanex.DataLayer.Persistence;
using Zallanex.Events;
using Zallanex.Infrastructure;
using Zallanex.Models;
using Zallanex.ViewModels.World.IsometricRoom;
using Ninject;

namespace Zallanex.ViewModels {
	// The popup of a work over its room object: a click sends the player there to pay and work one stage;
	// when all stages are done the work completes and rests for its cooldown.
	public class WorkPopupViewModel : ViewModelBase {
		public GameObject content;
		public Button button;
		public Image icon;
		public Image ticks;
		public Slider progressBar;

		[Inject]
		private IPersistenceService PersistenceService { get; set; }

		[Inject]
		private IContextSalesHelper ContextSalesHelper { get; set; }

		[Inject]
		private IGuiIconsService IconsService { get; set; }

		[Inject]
		private ISpriteManager SpriteManager { get; set; }

		private static readonly string[] ticksSprites_ = {
			MainGuiHdAtlas.WorkTicksDuoHd, MainGuiHdAtlas.WorkTicksTrioHd, MainGuiHdAtlas.WorkTicksQuadHd,
			MainGuiHdAtlas.WorkTicksQuintHd, MainGuiHdAtlas.WorkTicksSextHd };

		private Works work_;
		private bool working_;
		private bool coolingDown_;
		private float stageProgress_;

		public Works Work {
			get { return work_; }
			set {
				work_ = value;
				if (work_.Icon != null) {
					IconsService.InitializeImage(ref icon, work_.Icon.image);
				}
				var stages = Stages_;
				// Ticks show only for 2 to 6 stages, using the sprite at index stages - 2: 4
				// sectors pick the third sprite.
				ticks.gameObject.SetActive(stages >= 2 && stages <= 6);
				if (ticks.gameObject.activeSelf) {
					ticks.sprite = SpriteManager.GetSprite(ticksSprites_[stages - 2]);
				}
				UpdateProgress_();
				UpdateVisibility_();
			}
		}

		public IsometricObject Owner { get; set; }

		public int ZOrder { get; set; }

		public bool Visible {
			get { return content.activeSelf; }
		}

		// Seconds left until the work can be done again.
		public float Cooldown {
			// Example: a completion at server time 1000 read at 970 gives 30; completion times in
			// the past give 0.
			get { return Mathf.Max(0f, (float)(Data_.CompletionTime - TimeUtils.GetCurrentTimestamp())); }
		}

		// The end of the filled part of the progress bar.
		public Vector3 ProgressPosition {
			get {
				var rectTransform = progressBar.GetComponent<RectTransform>();
				Rect rect = rectTransform.rect;
				return rectTransform.TransformPoint(new Vector3(rect.xMin + rect.width * progressBar.normalizedValue, rect.center.y, 0f));
			}
		}

		// Puts the popups over nearer objects after those over farther ones.
		public void UpdateSorting() {
			if (transform.parent == null) {
				return;
			}
			// Only direct siblings are sorted; moving each one to last in ascending ZOrder leaves
			// the highest ZOrder drawn on top.
			var popups = transform.parent.GetComponentsInChildren<WorkPopupViewModel>(true)
				.Where(p => p.transform.parent == transform.parent)
				.OrderBy(p => p.ZOrder)
				.ToList();
			foreach (var popup in popups) {
				popup.transform.SetAsLastSibling();
			}
		}

		public void ClickOnWork() {
			if (working_ || !Visible) {
				return;
			}
			var costs = Container.Get<WorkCostsCollector>();
			work_.onStart.InvokeIfSet(costs);
			// onStart fills the collector with the costs; CheckResources is given ClickOnWork as
			// its callback, and on a false result nothing more happens now.
			if (!ContextSalesHelper.CheckResources(costs, ClickOnWork)) {
				return;
			}
			EventAggregator.GetEvent<ClickToWorkEvent>().Publish(work_);
			// StartStage_ is handed over as the callback that begins the stage.
			EventAggregator.GetEvent<ObjectInteractedEvent>().Publish(
				new ObjectInteractedEventArgs(Owner.InteractionPosition, Owner.InteractionDirection, StartStage_));
		}

		protected override void OnPostAwake() {
			button.onClick.AddListener(ClickOnWork);
			AddSubscription(EventAggregator.GetEvent<ActivateWorkEvent>().Subscribe(
				args => UpdateVisibility_(), args => work_ != null && args.Work.id == work_.id));
			AddSubscription(EventAggregator.GetEvent<DeactivateWorkEvent>().Subscribe(
				args => UpdateVisibility_(), args => work_ != null && args.Work.id == work_.id));
		}

		void Update() {
			// Polls only while a cooldown was seen and no stage runs, so the popup reappears once
			// the cooldown reaches zero.
			if (coolingDown_ && !working_ && Cooldown <= 0f) {
				UpdateVisibility_();
			}
		}

		private int Stages_ {
			// Missing or non-positive sectors count as one stage.
			get { return work_.WorkStages != null && work_.WorkStages.sectors > 0 ? work_.WorkStages.sectors : 1; }
		}

		private WorkData Data_ {
			get { return PersistenceService.Data.GetWorkData(work_.id); }
		}

		private bool Disabled_ {
			get { return PersistenceService.Data.WorksData.ContainsKey(work_.id) ? Data_.Disabled : work_.disabled; }
		}

		private void UpdateVisibility_() {
			bool available = !work_.availabilityCondition.IsSet
				|| work_.availabilityCondition.Value.Invoke<bool>().Ok.ValueOrDefault();
			coolingDown_ = Cooldown > 0f;
			// A running stage keeps the popup shown even if the work becomes unavailable.
			content.SetActive(working_ || (!Disabled_ && available && !coolingDown_));
		}

		private void UpdateProgress_() {
			// Example: 1 of 3 stages done and the current stage half done gives (1 + 0.5) / 3 =
			// 0.5.
			progressBar.normalizedValue = (Data_.CompleteStages + stageProgress_) / Stages_;
		}

		private void StartStage_() {
			if (working_) {
				return;
			}
			working_ = true;
			work_.onStart.InvokeIfSet(Owner);
			StartCoroutine(DoStage_());
		}

		private IEnumerator DoStage_() {
			EventAggregator.GetEvent<WorkStageSartedEvent>().Publish(new WorkStageStartedEventArgs(work_, this));
			// Time advances by frame time, so a workTime of 0 or less completes the stage without
			// waiting a frame.
			for (float time = 0f; time < work_.workTime; time += Time.deltaTime) {
				stageProgress_ = time / work_.workTime;
				UpdateProgress_();
				yield return null;
			}
			stageProgress_ = 0f;

			var data = Data_;
			data.CompleteStages++;
			EventAggregator.GetEvent<WorkStageCompleteEvent>().Publish(new WorkStageCompleteEventArgs(work_));
			if (data.CompleteStages >= Stages_) {
				data.CompleteStages = 0;
				if (!work_.cooldownDisabled && !data.CooldownDisabled) {
					// The end time is in server-corrected seconds, the same clock that Cooldown
					// reads.
					data.CompletionTime = TimeUtils.GetCurrentTimestamp() + work_.cooldown;
				}
				work_.onComplete.InvokeIfSet(Owner);
				EventAggregator.GetEvent<WorkCompleteEvent>().Publish(new WorkCompleteEventArgs(work_));
			}
			PersistenceService.Dirty();

			working_ = false;
			UpdateProgress_();
			UpdateVisibility_();
		}
	}
}
