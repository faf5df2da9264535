/*
 * Two minigame screens built on MinigameBase. MinigameEntry shows rewards and requirements and
 * collects the requirements into a WorkCostsCollector. On next it checks and spends those costs,
 * invokes the start impact with itself, then publishes a close event. Its JsTree methods let
 * impact scripts start a dialog, a cheerleader or a hockey match by id. MinigameFinish shows
 * rewards on victory or defeat text otherwise; on next it credits rewards, runs its callback and
 * publishes completion, and a cheerleader minigame then returns to the last room.
 */
using System;
using System.Linq;
using TalriTec.EventModel;
using TalriTec.JsTree;
using TalriTec.Mvvm;
using Ninject;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Events;
using Zallanex.Infrastructure;
using Zallanex.Models;

namespace Zallanex.ViewModels
{
	[JsTreeClass("impact")]
	public class MinigameEntry : MinigameBase
	{
		public HorizontalLayoutGroup bottomLayout;
		public Text description;
		public Text requiredHeaderText;
		public Button back;
		
		/// <summary>
		/// When unset, the next button only closes the screen without spending anything.
		/// </summary>
		private Optional<TalriTec.FancyAmf.JsTreeMethod> nextImpact_;
		private WorkCostsCollector workCostsCollector_;

		[Inject]
		protected IContextSalesHelper SalesHelper_ { get; set; }

		public void Initialize(Minigames minigame)
		{
			Initialize_(minigame);
			
			// Rewards use the small resource prefab in the bottom row, and requirements use the
			// large prefab in the center.
			SetResource_<global::Services.GUIGenClass.Prefabs.GenClassSmallResource>(minigame.rewards, false, bottomLayout.transform);
			SetResource_<global::Services.GUIGenClass.Prefabs.GenClassLargeResource>(minigame.required, true, centerLayout.transform);

			description.text = minigame.description ?? string.Empty;
			requiredHeaderText.text = minigame.headerRequired;
			nextImpact_ = minigame.impactStart;
			
			// A fresh collector is built on each Initialize, and every required statistic is added
			// with its amount.
			workCostsCollector_ = new WorkCostsCollector(DataContext_);
			foreach (var statistic in minigame.required)
				workCostsCollector_.SpendResource(statistic.Key, statistic.Value);
		}

		protected override void InitializeDate_()
		{
			base.InitializeDate_();

			// Each Initialize*_ override adds the same back handler after the base call; back
			// closes the screen without spending.
			back.onClick.AddListener(() => EventAggregator.GetEvent<MinigameEntryCloseEvent>().Publish());
		}

		protected override void InitializeMatch_()
		{
			base.InitializeMatch_();

			back.onClick.AddListener(() => EventAggregator.GetEvent<MinigameEntryCloseEvent>().Publish());
		}

		protected override void InitializeCheerleader_()
		{
			base.InitializeCheerleader_();

			back.onClick.AddListener(() => EventAggregator.GetEvent<MinigameEntryCloseEvent>().Publish());
		}

		[Inject]
		private IContextSalesHelper ContextSalesHelper { get; set; }

		protected override void NextClickHandle_()
		{
			// Spending happens only when both an impact and a collector exist; otherwise the close
			// below still runs.
			if (nextImpact_.IsSet && workCostsCollector_ != null)
			{
				// The method passes itself as the callback; on a failed check it returns early and
				// leaves the screen open.
				if (!SalesHelper_.CheckResources(workCostsCollector_, () => NextClickHandle_()))
					return;
				
				foreach (var cost in workCostsCollector_.Costs)
				{
					ContextSalesHelper.SpendResource(cost.Statistic, cost.Value, Minigame.id);
					// Floaters show the negated cost, so a cost of 5 appears as -5. The check uses
					// SalesHelper_ while spending uses ContextSalesHelper, and both are injected
					// IContextSalesHelper.
					FloatersService_.CreateResourceSpent(transform.position, cost.Statistic, -cost.Value);
				}

				// The impact receives this entry, so it can call the JsTree methods below.
				nextImpact_.Value.Invoke(this);
			}

			EventAggregator.GetEvent<MinigameEntryCloseEvent>().Publish();
		}
		
		[JsTreeMethod("startDialogMinigame")]
		public void StartDialogMinigame(int dialogId)
		{
			try
			{
				// A failed lookup or publish is logged as a warning and not propagated.
				EventAggregator.GetEvent<DialogMinigameStartEvent>()
					.Publish(new DialogMinigameStartEventArgs(DataContext_.dialogs[dialogId], Minigame));
			}
			catch (Exception ex)
			{
				Logger.AddRecord($"Unable to start dialog {dialogId}:\n{ex.FullMessage()}",
					Logger.LoggerLevel.WARNING);
			}
		}

		[JsTreeMethod("startCheerleader")]
		public void StartCheerleader(int cheerleaderId)
		{
			// Performs the same lookup and publish as the dialog starter, wrapped in
			// TryFilterCatch with the NotFatal filter; the handler logs the id and message.
			System.Exceptions.TryFilterCatch(() =>
			{
				var cheerleader = DataContext_.cheerleaderSettings[cheerleaderId];
				EventAggregator.GetEvent<CheerleaderStartEvent>()
					.Publish(new CheerleaderStartEventArgs(cheerleader, Minigame));
			}, System.Exceptions.NotFatal, (ex) =>
			{
				Log.Error("Unable to start cheerleader [{0}]:\n{1}", cheerleaderId, ex.FullMessage());
			});
		}

		[JsTreeMethod("startHockey")]
		public void StartHockey(int idMatchTemplate)
		{
			try
			{
				var match = DataContext_.matchTemplates[idMatchTemplate];
				EventAggregator.GetEvent<MatchStartEvent>()
					.Publish(new MatchStartEventArgs(match, Minigame));
			}
			catch (Exception ex)
			{
				Log.Error("Unable to start hockey match {0}:\n{1}", idMatchTemplate, ex.FullMessage());
			}
		}
	}

	public class MinigameFinish : MinigameBase
	{
		public Text rewardText;
		public Text defeatText;
		private Action action_;

		public void Initialize(Minigames minigame, bool isVictory, Action action)
		{
			Initialize_(minigame);

			IsVictory = isVictory;
			action_ = action;

			if (isVictory)
			{
				rewardText.gameObject.SetActive(true);
				defeatText.gameObject.SetActive(false);
				
				// Each reward amount becomes display text with a plus sign, so 25 gives "+25".
				var rewardTexts = minigame.rewards.ToDictionary(k => k.Key, k => string.Format("+{0}", k.Value.ToString()));

				SetResource_<global::Services.GUIGenClass.Prefabs.GenClassLargeResource>(rewardTexts, true, centerLayout.transform, true);
			}
			else
			{
				rewardText.gameObject.SetActive(false);
				defeatText.gameObject.SetActive(true);
			}
		}

		protected override void NextClickHandle_()
		{
			if (IsVictory)
			{
				// Victory adds each reward directly to its statistic and shows a positive floater.
				foreach (var res in Minigame.rewards)
				{
					var stat = GameLogic_.GetStatistic(res.Key);
					stat.Value += res.Value;
					FloatersService_.CreateResourceSpent(transform.position, stat.Statistic, res.Value);
				}
			}

			// The callback runs before the completion event is published.
			if (action_ != null)
				action_();

			EventAggregator.GetEvent<MinigameCompleteEvent>().Publish(new MinigameCompleteEventArgs(Minigame));

			// Only cheerleader minigames navigate, to the room id stored in persistence, after
			// completion is published.
			if (Minigame.MinigameType.code == "cheerleader")
			{
				var persistence = NiftyInsert.Get<IPersistenceService>();
				GlobalCommands.ShowRoom.Execute(persistence.Data.LastRoomId);
			}
			
		}

		public bool IsVictory { get; set; }
	}
}
