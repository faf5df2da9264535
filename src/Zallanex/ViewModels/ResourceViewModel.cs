/*
 * Base widget for one player resource: it shows an icon and a number for the statistic whose code
 * comes from the required StatisticInformationViewModel. OnPostAwake subscribes to
 * GameStartedEvent and ResourceDropped. The game-start handler loads the statistic and icon, draws
 * the value, and subscribes to that stat's changes and to actor switches. Subclasses override
 * RefreshValue and the handlers to change how the value is drawn.
 */
using UnityEngine;
using UnityEngine.UI;
using TalriTec.Mvvm;
using Zallanex.Infrastructure;
using Ninject;
using TalriTec.Infrastructure;
using TalriTec.Managers;
using Zallanex.Events;
using Zallanex.Models;

namespace Zallanex.ViewModels
{
	[RequireComponent(typeof(StatisticInformationViewModel))]
	public class ResourceViewModel: ViewModelBase
	{
		public Image icon;
		public Text value;
		protected GameStatistic attribute_;
		
		[Inject]
		protected IGameLogic GameLogic { get; set; }
		[Inject]
		protected IAssetManager AssetManager { get; set; }
		[Inject]
		protected IGuiIconsService GuiIcons { get; set; }
		
		/// <summary>
		/// Looked up with GetComponent on every access, as is StatisticInformation below.
		/// </summary>
		protected Animator Animator_ {
			get {
				return GetComponent<Animator>();
			}
		}
		
		protected StatisticInformationViewModel StatisticInformation {
			get {
				return GetComponent<StatisticInformationViewModel>();
			}
		}

		public GameStatistic Attribute {
			get { return attribute_; }
			set { attribute_ = value; }
		}

		public string ResourceCode {
			get {
				return StatisticInformation.statisticCode;
			}
		}
		
		protected override void OnPostAwake()
		{
			AddSubscription(EventAggregator.GetEvent<GameStartedEvent>().Subscribe(OnGameStarted));
			AddSubscription(EventAggregator.GetEvent<ResourceDropped>().Subscribe(OnResourceDropped));
		}
		
		private void OnResourceDropped(ResourceDroppedArgs obj)
		{
			// Only a dropped resource whose stat code matches this widget's ResourceCode is handed
			// this widget.
			if(obj.resourceSpentViewModel.Stat.code == ResourceCode)
			{
				obj.resourceSpentViewModel.MarryMeNow(this);
			}
		}

		protected virtual void RefreshValue()
		{
			value.text = attribute_.Value.ToString();
			// Each refresh fires the "adding" animator trigger.
			Animator_.SetTrigger("adding");
		}

		protected virtual void OnAttributeChanged(PlayerStatChangedEventArgs args)
		{
			RefreshValue();
		}

		protected virtual void OnActorPlayerChanged(PlayerActorChangedEventArgs obj)
		{
			attribute_ = GameLogic.GetStatistic (ResourceCode);
			RefreshValue();		
		}

		protected virtual void OnGameStarted(GameStartedEventArgs args)
		{
			// Registered before attribute_ is assigned below; only changes to this widget's stat
			// are delivered, on the UI thread.
			AddSubscription(EventAggregator.GetEvent<PlayerStatChangedEvent>().Subscribe(OnAttributeChanged, TalriTec.EventModel.ThreadOption.UIThread,
			                                                                        psargs => psargs.Attribute.Code == ResourceCode));
			
			attribute_ = GameLogic.GetStatistic (ResourceCode);
			
			//Получаем иконку ресурса.
			GuiIcons.InitializeImage(ref icon, attribute_.Statistic.StatIcon.GuiIcon.image, true);
			
			RefreshValue();
			// Subscribed after the first value is drawn; an actor switch re-fetches the statistic
			// for the new actor before redrawing.
			AddSubscription(EventAggregator.GetEvent<PlayerActorChanged>().Subscribe(OnActorPlayerChanged));
		}
	}
}
