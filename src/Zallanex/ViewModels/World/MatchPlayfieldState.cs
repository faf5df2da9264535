/*
 * Playfield state for a match: its constructor records the id, publishes MatchStateEvent with an
 * empty object as payload and hides the splash screen.
 */
using System;
using TalriTec.EventModel;
using Zallanex.Events;
using Zallanex.Infrastructure;

namespace Zallanex.ViewModels.World	{
	public sealed class MatchPlayfieldState : IDisposable, IPlayfieldState {

		private IEventAggregator eventAggregator;

		public MatchPlayfieldState	(int comicsId) {

			PlayfieldId = comicsId;
			
			
			eventAggregator = NiftyInsert.Get<IEventAggregator>();
			eventAggregator.GetEvent<MatchStateEvent>().Publish(new object() );

			var splashScreen = NiftyInsert.Get<ISplashScreen>();
			splashScreen.Hide();
		}

		/// <summary>
		/// Never assigned here, so it stays null.
		/// </summary>
		public	ICameraController CameraController {
			get; private set;
		}

		public void Dispose() {
		}
		public PlayfieldStateType Type { get { return PlayfieldStateType.Match; } }
		
		public int PlayfieldId { get; set; }
	}
}
