/*
 * Payload of RoomCameraEvent holding one FollowingCharacter flag.
 */
namespace Zallanex.Events
{
    using TalriTec.EventModel;

    public class RoomCameraEventArgs
    {
        public bool FollowingCharacter { get; set; }
    }

    public class RoomCameraEvent : CompositeEvent<RoomCameraEventArgs>
    {
    }
}
