/*
 * Shows energy against a "home" maximum, with a progress fill and a countdown to the next energy
 * tick. On every refresh the maximum is recalculated from the home buffs of inventory furniture
 * and decor. The overridden RefreshValue switches Attribute to the "energy" statistic. FixedUpdate
 * polls the remaining tick time each physics step and redraws the countdown and fill.
 */
using UnityEngine;
using UnityEngine.UI;
using Zallanex.Events;
using Zallanex.Infrastructure;
using Zallanex.Models;
using Ninject;
using Zallanex.DataLayer.GeneratedAmf;

namespace Zallanex.ViewModels
{
	public class RecoveringResourceViewModel : ResourceViewModel
	{
		public Image progressFill;
		public GameObject timerPanel;
		public Text timer;
		
		GameStatistic home_;
		
		[Inject]
		private IGameLogic GameLogic_ { get; set; }
		
		protected override void OnAwake()
		{
			base.OnAwake();
			EventAggregator.GetEvent<PlayerStatChangedEvent>().Subscribe(OnMaxEnergyChanged_, (PlayerStatChangedEventArgs args) => args.Attribute.Code == "home");	
			EventAggregator.GetEvent<CompletePlayerActorSwitchEvent>().Subscribe(OnPlayerActorChanged_);
		}
		
		private void OnPlayerActorChanged_(CompletePlayerActorSwitchEventArgs obj)
		{
			RefreshValue();			
			// After the refresh, energy is set to the newly calculated home value, so a switched
			// actor starts at its maximum.
			Attribute.Value = home_.Value;
		}
		
		private void OnMaxEnergyChanged_(PlayerStatChangedEventArgs obj)
		{
 			RefreshValue();
		}
		
		[Inject]
		private MhlAmfTestDataContext DataContext { get; set; }
		
		private void UpdateValues_() 
		{
			if (timerPanel != null) {
				// The timer panel is hidden once energy has reached the home maximum and shown
				// while energy is below it.
				if (home_.Value <= attribute_.Value)
					timerPanel.SetActive(false);
				else
					timerPanel.SetActive(true);;
			}
		}
		
		/// <summary>
		/// For example, a furniture item with home 3 and a decor item with home 2 give 5; other
		/// item types and items without a Buff add nothing. The sum overwrites the value of the
		/// "home" statistic object.
		/// </summary>
		private void RecalculateHomeValue_()
		{
			home_ = GameLogic.CurrentPlayerCharacter.GetStatistic("home");
			var items = GameLogic.CurrentPlayerCharacter.GetInventory().Items;
			int value = 0;
			foreach(var item in items)
			{
				if(!(item.Item.itemTypeId == ItemTypes.Furniture || item.Item.itemTypeId == ItemTypes.Decor))
					continue;
				
				if(item.Item.Buff == null)
					continue;
				
				int statValue = 0;
				if(item.Item.Buff.stats.TryGetValue("home", out statValue))
				{
					value += statValue;
				}
				
			}
			home_.Value = value;
		}
		
		protected override void RefreshValue()
		{
			RecalculateHomeValue_();
			Attribute = GameLogic.CurrentPlayerCharacter.GetStatistic("energy");
			UpdateValues_();	
			if (home_ != null && value != null) 
			{
				value.text = attribute_.Value.ToString() + "/" + home_.Value;
			}
			Animator_.SetTrigger("adding");
		}
		
		protected override void OnGameStarted(GameStartedEventArgs args)
		{
			RefreshValue();
			// The base handler then fetches the statistic again and calls RefreshValue, which runs
			// this override and sets Attribute back to "energy".
			base.OnGameStarted(args);
		}
		
		private void FixedUpdate()
		{
			if(GameLogic_ != null)
			{
				timeUntilEnergyTick_ = GameLogic_.GetEnergyTimeLeft();
				UpdateProgress_();
			}
		}
		
		private void UpdateProgress_()
		{
			if(Attribute == null)
				return;
			
			var timespan = System.TimeSpan.FromSeconds(timeUntilEnergyTick_);
			// Only the Minutes and Seconds components are shown; for example, 125 seconds gives
			// "02:05".
			timer.text = string.Format("{0:D2}:{1:D2}", timespan.Minutes, timespan.Seconds);
			
			// Energy over maximum, clamped to 0..1; for example, 4 of 5 fills 0.8.
			progressFill.fillAmount = Mathf.Clamp((float)Attribute.Value / (float)home_.Value, 0, 1);	
		}
		
		float timeUntilEnergyTick_;
	}
}
