/*
 * Event carrying goal and catch counts in public fields that default to zero.
 */
using TalriTec.EventModel;

namespace Zallanex.Events
{
    public class GoalkeeperCompleteEventArgs
    {
        public int Goals;
        public int Catches;
    }

    public class GoalkeeperCompleteEvent : CompositeEvent<GoalkeeperCompleteEventArgs> { }
}
