namespace Zallanex.Events
{
    using TalriTec.EventModel;
    using Zallanex.DataLayer.GeneratedAmf;

    /// <summary>
    /// Event args for RoomEnteredEvent
    /// </summary>
    public class RoomEnteredEventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Zallanex.Events.RoomEnteredEventArgs"/> class.
        /// </summary>
        /// <param name="room">Room.</param>
        public RoomEnteredEventArgs(Rooms room)
        {
            this.Room = room;
            // Rooms entered through this overload always count as normal, never isometric.
            this.IsIsometric = false;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Zallanex.Events.RoomEnteredEventArgs"/> class.
        /// </summary>
        /// <param name="room">Room.</param>
        /// <param name="isIsometric">Is isometric.</param>
        public RoomEnteredEventArgs(Rooms room, bool isIsometric)
        {
            // Lets the publisher choose explicitly; passing false matches the one-argument
            // overload.
            this.Room = room;
            this.IsIsometric = isIsometric;
        }

        /// <summary>
        /// The room being entered.
        /// </summary>
        /// <value>The room.</value>
        public Rooms Room { get; private set; }

        /// <summary>
        /// Whether the room is isometric or normal.
        /// </summary>
        /// <value><c>true</c> if is isometric; otherwise, <c>false</c>.</value>
        public bool IsIsometric { get; private set; }
    }

    /// <summary>
    /// Room entered event.
    /// Fire whenever you enter a room.
    /// </summary>
    public class RoomEnteredEvent : CompositeEvent<RoomEnteredEventArgs> { }
}
