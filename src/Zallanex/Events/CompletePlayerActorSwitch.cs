/*
 * Event carrying the old and new actor ids of a player actor switch, both fixed at construction.
 */
using TalriTec.EventModel;

namespace Zallanex.Events
{
    public class CompletePlayerActorSwitchEventArgs
    {
        public CompletePlayerActorSwitchEventArgs(int oldActorId, int newActorId)
        {
            // Argument order matters: the first constructor value is the old id and the second is
            // the new one.
            OldActorId = oldActorId;
            NewActorId = newActorId;
        }

        public int OldActorId
        {
            get;
            private set;
        }

        public int NewActorId
        {
            get;
            private set;
        }
    }

    public class CompletePlayerActorSwitchEvent : CompositeEvent<CompletePlayerActorSwitchEventArgs>
    {
    }
}
