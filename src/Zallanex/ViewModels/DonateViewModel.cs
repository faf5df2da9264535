/*
 * Turns a click on the Button on this same GameObject into a published ToggleBankEvent; the
 * listener is added in OnAwake.
 */
using UnityEngine;
using TalriTec.EventModel;
using Zallanex.Events;
using Zallanex.Infrastructure;
using Ninject;
using UnityEngine.UI;
using TalriTec.Mvvm;

namespace Zallanex.ViewModels
{
	public class DonateViewModel: ViewModelBase
	{
		private Button AddCashButton_
		{
			get 
			{
				return GetComponent<Button>();
			}
		}

		protected override void OnAwake()
		{
			AddCashButton_.onClick.AddListener(HandleOnClick);
		}
		
		private void HandleOnClick()
		{
			EventAggregator.GetEvent<ToggleBankEvent>().Publish(new ToggleBankEventArgs());
		}
	}
}
