/*
 * Event carrying timeout and puck integers in public fields that default to zero.
 */
using TalriTec.EventModel;

namespace Zallanex.Events
{
    public class GoalkeeperStartedEventArgs
    {
        public int Timeout;
        public int Puck;
    }

    public class GoalkeeperStartedEvent : CompositeEvent<GoalkeeperStartedEventArgs> { }
}
