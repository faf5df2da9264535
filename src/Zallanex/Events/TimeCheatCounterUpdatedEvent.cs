/*
 * Carries a counter value fixed at construction; the event class adds a static Args factory that
 * builds the argument object from that counter.
 */
namespace Zallanex.Events
{
    using TalriTec.EventModel;
    using System;

    public class TimeCheatCounterUpdatedEventArgs : EventArgs
    {
        public TimeCheatCounterUpdatedEventArgs(int counter)
        {
            Counter = counter;
        }

        public int Counter { get; private set; }
    }

    public class TimeCheatCounterUpdatedEvent : CompositeEvent<TimeCheatCounterUpdatedEventArgs>
    {
        public static TimeCheatCounterUpdatedEventArgs Args(int counter)
        {
            return new TimeCheatCounterUpdatedEventArgs(counter);
        }
    }
}
