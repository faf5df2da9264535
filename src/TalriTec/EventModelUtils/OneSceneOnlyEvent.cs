using System;
using TalriTec.EventModel;

namespace TalriTec.EventModelUtils
{
    /// <summary>
    /// Published by the scene's main script once a frame.
    /// </summary>
    public class MainUpdate : CompositeEvent { }

    /// <summary>
    /// Shortcuts to the global instance of a payload-less event.
    /// </summary>
    public static class OneSceneOnlyEvent<TEvent> where TEvent : CompositeEvent, new()
    {
        public static SubscriptionToken GlobalSubscribe(Action action)
        {
            return GlobalEvents.GetEvent<TEvent>().Subscribe(action);
        }

        public static SubscriptionToken GlobalSubscribe(Action<object> action)
        {
            // The wrapping lambda is held by nothing else, so it is kept alive; a weak reference
            // would let it be collected and the subscription end.
            return GlobalEvents.GetEvent<TEvent>().Subscribe(() => action(null), ThreadOption.PublisherThread, true);
        }

        public static void GlobalUnsubscribe(Action action)
        {
            GlobalEvents.GetEvent<TEvent>().Unsubscribe(action);
        }

        public static void GlobalPublish()
        {
            GlobalEvents.GetEvent<TEvent>().Publish();
        }
    }

    /// <summary>
    /// Shortcuts to the global instance of an event with a payload.
    /// </summary>
    public static class OneSceneOnlyEvent<TEvent, TArgs> where TEvent : CompositeEvent<TArgs>, new()
    {
        public static SubscriptionToken GlobalSubscribe(Action<TArgs> action)
        {
            return GlobalEvents.GetEvent<TEvent>().Subscribe(action);
        }

        public static void GlobalUnsubscribe(Action<TArgs> action)
        {
            GlobalEvents.GetEvent<TEvent>().Unsubscribe(action);
        }
    }

    /// <summary>
    /// Subscribes to the global instance of an event for the payloads of one type only.
    /// </summary>
    public static class OneSceneOnlyEventEnumBased<TEnum, TEvent, TArgs>
        where TEnum : struct, IComparable, IConvertible, IFormattable
        where TEvent : CompositeEvent<TArgs>, new()
        where TArgs : IGlobalEventArgsWithType<TEnum>
    {
        public static SubscriptionToken GlobalSubscribe(Action<TArgs> action, TEnum type)
        {
            // Kept alive because the filter's closure, which captures type, is held only by the
            // subscription.
            return GlobalEvents.GetEvent<TEvent>().Subscribe(action, ThreadOption.PublisherThread, true, args => args.type.Equals(type));
        }
    }
}
