using System;
using System.Collections.Generic;

namespace TalriTec.EventModel
{
    /// <summary>
    /// Keeps one instance of each event type.
    /// </summary>
    public class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, EventBase> events_ = new Dictionary<Type, EventBase>();

        public T GetEvent<T>() where T : EventBase, new()
        {
            // The lock makes two threads asking at once get the same instance.
            lock (events_)
            {
                EventBase existing;
                if (!events_.TryGetValue(typeof(T), out existing))
                {
                    existing = new T();
                    events_[typeof(T)] = existing;
                }
                return (T)existing;
            }
        }
    }

    /// <summary>
    /// The framework's own events (network, log, main update), shared by everything that runs.
    /// </summary>
    public static class GlobalEvents
    {
        /// <summary>
        /// One aggregator for the whole process, so every scene shares these events.
        /// </summary>
        private static readonly EventAggregator aggregator_ = new EventAggregator();

        public static T GetEvent<T>() where T : EventBase, new()
        {
            return aggregator_.GetEvent<T>();
        }
    }
}
