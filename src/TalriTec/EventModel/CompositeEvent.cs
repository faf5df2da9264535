/*
 * Two event classes over EventBase: one whose subscribers take a payload, one whose subscribers
 * take nothing. Each shorter Subscribe overload fills in defaults (publisher thread,
 * keepSubscriberReferenceAlive false, no filter) and calls the full overload. The full overload
 * wraps the action and any filter in DelegateReference objects inside an EventSubscription, with
 * lambdas that cast the stored delegate back and call it. Publish hands the payload to
 * InternalPublish. Unsubscribe and Contains look for a subscription whose Action equals the given
 * delegate.
 */
using System;

namespace TalriTec.EventModel
{
    /// <summary>
    /// An event with a payload.
    /// </summary>
    public class CompositeEvent<TPayload> : EventBase
    {
        public SubscriptionToken Subscribe(Action<TPayload> action)
        {
            return Subscribe(action, ThreadOption.PublisherThread, false, null);
        }

        public SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption)
        {
            return Subscribe(action, threadOption, false, null);
        }

        public SubscriptionToken Subscribe(Action<TPayload> action, bool keepSubscriberReferenceAlive)
        {
            return Subscribe(action, ThreadOption.PublisherThread, keepSubscriberReferenceAlive, null);
        }

        public SubscriptionToken Subscribe(Action<TPayload> action, Predicate<TPayload> filter)
        {
            return Subscribe(action, ThreadOption.PublisherThread, false, filter);
        }

        public SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption, Predicate<TPayload> filter)
        {
            return Subscribe(action, threadOption, false, filter);
        }

        public SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption, bool keepSubscriberReferenceAlive)
        {
            return Subscribe(action, threadOption, keepSubscriberReferenceAlive, null);
        }

        /// <summary>
        /// Every shorter payload overload ends here, so an override of this method covers them all.
        /// </summary>
        public virtual SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption, bool keepSubscriberReferenceAlive, Predicate<TPayload> filter)
        {
            // A null action fails at once with ArgumentNullException instead of at publish time.
            if (action == null)
            {
                throw new ArgumentNullException("action");
            }
            // keepSubscriberReferenceAlive applies to the filter too; a null filter stays null, so
            // no filter reference is made. The lambdas read the payload as the first published
            // argument, which is how Publish passes it.
            return InternalSubscribe(new EventSubscription(new DelegateReference(action, keepSubscriberReferenceAlive), threadOption,
                filter == null ? null : new DelegateReference(filter, keepSubscriberReferenceAlive),
                (a, args) => ((Action<TPayload>)a)((TPayload)args[0]),
                (f, args) => ((Predicate<TPayload>)f)((TPayload)args[0])));
        }

        public virtual void Publish(TPayload payload)
        {
            InternalPublish(payload);
        }

        /// <summary>
        /// Delegate equality compares target and method, so a new delegate to the same method and
        /// instance matches. Each call removes the one subscription found, so an action subscribed
        /// twice needs two calls; an unknown action is ignored.
        /// </summary>
        public virtual void Unsubscribe(Action<TPayload> subscriber)
        {
            IEventSubscription subscription = Find(s => Equals(((EventSubscription)s).Action, subscriber));
            if (subscription != null)
            {
                Unsubscribe(subscription.SubscriptionToken);
            }
        }

        public virtual bool Contains(Action<TPayload> subscriber)
        {
            return Find(s => Equals(((EventSubscription)s).Action, subscriber)) != null;
        }
    }

    /// <summary>
    /// An event without a payload.
    /// </summary>
    public class CompositeEvent : EventBase
    {
        public SubscriptionToken Subscribe(Action action)
        {
            return Subscribe(action, ThreadOption.PublisherThread, false);
        }

        public SubscriptionToken Subscribe(Action action, ThreadOption threadOption)
        {
            return Subscribe(action, threadOption, false);
        }

        /// <summary>
        /// A payload-free event has no filter; its invoker ignores the published arguments.
        /// </summary>
        public virtual SubscriptionToken Subscribe(Action action, ThreadOption threadOption, bool keepSubscriberReferenceAlive)
        {
            if (action == null)
            {
                throw new ArgumentNullException("action");
            }
            return InternalSubscribe(new EventSubscription(new DelegateReference(action, keepSubscriberReferenceAlive), threadOption, null,
                (a, args) => ((Action)a)(), null));
        }

        public virtual void Publish()
        {
            InternalPublish();
        }

        /// <summary>
        /// Matches by delegate equality like the payload version; each call removes one
        /// subscription, and an unknown action is ignored.
        /// </summary>
        public virtual void Unsubscribe(Action subscriber)
        {
            IEventSubscription subscription = Find(s => Equals(((EventSubscription)s).Action, subscriber));
            if (subscription != null)
            {
                Unsubscribe(subscription.SubscriptionToken);
            }
        }

        public virtual bool Contains(Action subscriber)
        {
            return Find(s => Equals(((EventSubscription)s).Action, subscriber)) != null;
        }
    }
}
