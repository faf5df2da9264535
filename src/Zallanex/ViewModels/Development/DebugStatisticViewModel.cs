/*
 * Shows one GameStatistic in a debug row. Setting Statistic renames the object, fills the title
 * and value fields, and subscribes to player stat changes for that statistic's code. The add and
 * subtract buttons and the value field write Statistic.Value directly, and OnAwake wires those
 * listeners.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Zallanex.Events;
using Zallanex.Infrastructure;
using Zallanex.Models;
using TalriTec.EventModel;
using TalriTec.Mvvm;


namespace Zallanex.ViewModels.Development
{

	public class DebugStatisticViewModel : ViewModelBase
	{
		public InputField value;
		public Text title;
		public Button addButton;
		public Button substractButton;

		private GameStatistic statistic_;
		private SubscriptionToken eventSub_;

		public DebugStatisticViewModel()
		{

		}

		public GameStatistic Statistic
		{
			get
			{
				return statistic_;
			}
			set
			{
				statistic_ = value;
				if (eventSub_ != null)
				{
					eventSub_.Dispose();
					eventSub_ = null;
				}
				if (value == null) { return;}
				// For a statistic with id 7 titled Speed, name becomes "[7] Speed".
				name = string.Format("[{0}] {1}", statistic_.Statistic.id, statistic_.Statistic.title);
				NiftyInsert.Get<IEventAggregator>().GetEvent<PlayerStatChangedEvent>().Subscribe(OnPlayerStatChanged_, (args) =>
				{
					// Only changes whose attribute code matches the bound statistic reach the
					// handler, and the lambda reads statistic_ when it runs.
					return args.Attribute.Code == statistic_.Code;
				});
				title.text = statistic_.Statistic.title;
				this.value.text = statistic_.Value.ToString();
			}
		}

		private void OnPlayerStatChanged_(PlayerStatChangedEventArgs obj)
		{
			value.text = statistic_.Value.ToString();
		}

		protected override void OnAwake()
		{
			addButton.onClick.AddListener(OnAdd_);
			substractButton.onClick.AddListener(OnSub_);
			this.value.onEndEdit.AddListener(OnValueSubmit_);
		}

		private void OnValueSubmit_(string newValue)
		{
			// Convert.ToInt32 throws a FormatException on non-numeric text such as "abc".
			Statistic.Value = Convert.ToInt32(newValue);
		}

		private void OnAdd_()
		{
			if (Statistic == null) { return; }
			Statistic.Value += 1;
		}

		private void OnSub_()
		{
			if (Statistic == null) { return; }
			Statistic.Value -= 1;
		}
	}
}
