/*
 * Ties a button to one game statistic. Initialize looks up the statistic by code and picks the
 * click handler, and each handler publishes a StatPopupEvent. For energy and home the popup also
 * gets a bank action, which opens the racketeer or the furniture shop.
 */
using System;
using TalriTec.Mvvm;
using TalriTec.Utils;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Events;
using Zallanex.Infrastructure;
using Zallanex.Models;
using Ninject;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace Zallanex.ViewModels
{
	[RequireComponent(typeof(UnityEngine.UI.Button))]
	public class StatisticInformationViewModel : ViewModelBase
	{
		#region private fields
		GameStatistic statistic_;
		public string statisticCode;
		#endregion

		#region public methods

		[Inject]
		private MhlAmfTestDataContext DataContext{ get; set;}
		[Inject]
		private IGameLogic GameLogic { get; set; }

		public Button Button 
		{
			get
			{
				return this.GetOrSet<Button>();
			}
		}

		/// <summary>
		/// A code set in the inspector wires the button here; otherwise a caller has to call
		/// Initialize before the button does anything.
		/// </summary>
		protected override void OnPostAwake()
		{
			if (!string.IsNullOrEmpty(this.statisticCode)) Initialize (this.statisticCode);
		}

		public void Initialize(string stat)
		{
			this.statistic_ = GameLogic.GetStatistic(stat);
            // energy and home get purchase handlers; every other code only shows resource info.
            switch (stat)
            {
                case "energy":
                    this.Button.onClick.AddListener(this.OnBuyEnergy);
                    break;
                case "home":
                    this.Button.onClick.AddListener(this.OnBuyFurniture);
                    break;
                default:
                    this.Button.onClick.AddListener(this.OnShowResourceInfo);
                    break;

            }
		}

		public void OnShowResourceInfo()
		{	
			EventAggregator.GetEvent<StatPopupEvent>().Publish(
				new StatPopupEventArgs
				{
					Stat = this.statistic_.Statistic,
					Bank = true
				});
		}

		public void OnBuyFurniture()
		{
			Action action = () => {
				EventAggregator.GetEvent<ShowShopEvent>().Publish (new ShowShopEventArgs(Shops.Furniture));
			};
			EventAggregator.GetEvent<StatPopupEvent>().Publish(
				new StatPopupEventArgs
				{
					Stat = this.statistic_.Statistic,
					Bank = true,
					ButtonBankAction = action
				});
		}

		public void OnBuyEnergy()
		{

			var home = GameLogic.GetStatistic("home");

			// The action offers exactly the missing amount up to the home value: energy 30 with
			// home 50 publishes one item of 20, and at or above home it does nothing.
			Action action = () => 
			{
				if(this.statistic_.Value < home.Value)
				{

					int count = home.Value - statistic_.Value;
					 var items = new List<RacketeerItem>();
					items.Add(new RacketeerItem(statistic_.Statistic, count));

					EventAggregator.GetEvent<ShowRacketeerEvent>().Publish( 
						new ShowRacketeerEventArgs(null, true, items.ToArray()));
				}
			};

			EventAggregator.GetEvent<StatPopupEvent>().Publish(
				new StatPopupEventArgs
				{
					Stat = this.statistic_.Statistic,
					Bank = true,
					ButtonBankAction = action
				});
		}

		#endregion

	}
}
