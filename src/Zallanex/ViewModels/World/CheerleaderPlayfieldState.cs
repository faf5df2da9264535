/*
 * Acts as the playfield state of the Cheerleader type. Its constructor stores the playfield id,
 * publishes a CheerleaderStateEvent through the event aggregator resolved from NiftyInsert, and
 * then hides the splash screen. CameraController is never assigned here, so it stays null, and
 * Dispose does nothing.
 */
namespace Zallanex.ViewModels.World
{
    using System;

    using Zallanex.Infrastructure;
    using Zallanex.Events;
    using TalriTec.EventModel;

    public sealed class CheerleaderPlayfieldState : IDisposable, IPlayfieldState
    {
        private IEventAggregator eventAggregator;

        public CheerleaderPlayfieldState(int playfieldId)
        {
            this.PlayfieldId = playfieldId;

            this.eventAggregator = NiftyInsert.Get<IEventAggregator>();
            this.eventAggregator.GetEvent<CheerleaderStateEvent>().Publish();

            var loading = NiftyInsert.Get<ISplashScreen>();
            loading.Hide();
        }

        #region IPlayfieldState Members
        
        public ICameraController CameraController { get; private set; }

        public PlayfieldStateType Type { get { return PlayfieldStateType.Cheerleader; } }

        public int PlayfieldId { get; set; }

        public void Dispose()
        {
        }
        #endregion
    }
}
