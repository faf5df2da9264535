/*
 * Payload of RoomTitleClickedEvent carrying the clicked room's Rooms data, fixed by its
 * constructor.
 */
namespace Zallanex.Events {
    using TalriTec.EventModel;
    using Zallanex.DataLayer.GeneratedAmf;

    public class RoomTitleClickedEventArgs {
        public RoomTitleClickedEventArgs(Rooms room) {
            this.Room = room;
        }
        public Rooms Room { get; private set; }
    }

    public class RoomTitleClickedEvent : CompositeEvent<RoomTitleClickedEventArgs> { }
}
