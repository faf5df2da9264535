/*
 * A debug widget with two buttons. One flips whether the followup service is enabled and colours
 * its label green when enabled, red otherwise. The other starts a new game through the persistence
 * service and then quits the application.
 */
using TalriTec.Mvvm;
using UnityEngine;
using UnityEngine.UI;
using Ninject;

using Zallanex.Infrastructure;
using Zallanex.ViewModels.World;

namespace Zallanex.ViewModels.Development
{
	public class DebugToggler : GuiWidgetViewModel
	{
		public Button smhTogglerButton, newGameButton;

		public DebugToggler()
		{}

		[Inject]
		IFollowupService FollowupService_ { get; set; }

		[Inject]
		IPersistenceService PersistentData_ { get; set; }

		protected override void OnPostAwake()
		{
			smhTogglerButton.onClick.AddListener(smhTogglerButtonHandle_);
			newGameButton.onClick.AddListener(newGameButtonHandle_);

			// Colours the label from the service's current state before any click.
			UpdateSMH();
			base.OnPostAwake ();
		}

		void newGameButtonHandle_()
		{
			PersistentData_.NewGame();
			Application.Quit();
		}

		void smhTogglerButtonHandle_()
		{
			FollowupService_.IsEnabled = !FollowupService_.IsEnabled;
			UpdateSMH();
		}

		void UpdateSMH()
		{
			var smhLabel = smhTogglerButton.GetComponentInChildren<Text>();
			// A button without a Text child keeps its colour.
			if( smhLabel != null ){
				smhLabel.color = FollowupService_.IsEnabled ? Color.green : Color.red;
			}
		}
	}
}
