/*
 * Displays one player statistic, chosen by the statisticCode of the required
 * StatisticInformationViewModel. Its content is shown only while the player is in their own room.
 * The statistic is fetched once in OnPostAwake and its value written to the text, and later
 * matching stat-change events re-read that same cached object. Entering a map hides the content.
 */
using TalriTec.Mvvm;
using UnityEngine;
using Zallanex.Events;
using Zallanex.Models;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Infrastructure;
using Ninject;
using UnityEngine.UI;

namespace Zallanex.ViewModels 
{
	[RequireComponent(typeof(StatisticInformationViewModel))]
	public class HomeInfoViewModel : ViewModelBase
	{
		public GameObject content;
		public Text value;
		
		GameStatistic statistic_;
		
		[Inject]
		private IGameLogic GameLogic { get; set; }
		
		private StatisticInformationViewModel StatisticInformation {
			get {
				return GetComponent<StatisticInformationViewModel>();
			}
		}
		
		protected override void OnPostAwake() 
		{
			AddSubscription(EventAggregator.GetEvent<RoomEnteredEvent>().Subscribe(RoomEnteredHandler_));
			AddSubscription(EventAggregator.GetEvent<PlayerStatChangedEvent>().Subscribe(ChangeAttr_, 
				(PlayerStatChangedEventArgs m) => (m.Attribute.Code == StatisticInformation.statisticCode)));
			AddSubscription(EventAggregator.GetEvent<MapEnteredEvent>().Subscribe((MapEnteredEventArgs m) => {
				content.SetActive(false);
				return;
			}));

			statistic_ = GameLogic.GetStatistic(StatisticInformation.statisticCode);
			value.text = statistic_.Value.ToString ();
		}
		private void RoomEnteredHandler_(RoomEnteredEventArgs args) 
		{
			// Content is shown when the entered room's id equals the current actor's actorRoomId
			// and hidden for any other room.
			if (GameLogic.CurrentPlayerCharacter.Actor.actorRoomId == args.Room.id) 
			{
				content.SetActive(true);
			} 
			else 
			{
				content.SetActive(false);
			}
		}
		
		private void ChangeAttr_(PlayerStatChangedEventArgs args) {
			// Reads the cached statistic_ rather than the event arguments, so the shown value is
			// whatever that object holds at this moment.
			value.text = statistic_.Value.ToString ();
		}
	}
}
