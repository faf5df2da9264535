/*
 * Payload of RoomCompleteEvent holding the completed room's id.
 */
namespace Zallanex.Events
{
    using TalriTec.EventModel;

    public class RoomCompleteEventArgs
    {
        public int RoomId { get; set; }
    }

    public class RoomCompleteEvent : CompositeEvent<RoomCompleteEventArgs> { }
}
