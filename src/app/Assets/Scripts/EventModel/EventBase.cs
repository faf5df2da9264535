using System;
using System.Collections.Generic;

namespace TalriTec.EventModel
{
    /// <summary>
    /// Base of every event: keeps the subscriptions and runs them on publish.
    /// </summary>
    public abstract class EventBase
    {
        private readonly List<IEventSubscription> subscriptions_ = new List<IEventSubscription>();

        protected SubscriptionToken InternalSubscribe(IEventSubscription subscription)
        {
            subscription.SubscriptionToken = new SubscriptionToken(Unsubscribe);
            lock (subscriptions_)
            {
                subscriptions_.Add(subscription);
            }
            return subscription.SubscriptionToken;
        }

        protected void InternalPublish(params object[] arguments)
        {
            List<Action<object[]>> strategies = new List<Action<object[]>>();
            lock (subscriptions_)
            {
                foreach (IEventSubscription subscription in subscriptions_.ToArray())
                {
                    Action<object[]> strategy = subscription.GetExecutionStrategy();
                    if (strategy == null)
                    {
                        subscriptions_.Remove(subscription);
                        continue;
                    }
                    strategies.Add(strategy);
                }
            }
            foreach (Action<object[]> strategy in strategies)
            {
                strategy(arguments);
            }
        }

        protected IEventSubscription Find(Predicate<IEventSubscription> match)
        {
            lock (subscriptions_)
            {
                return subscriptions_.Find(match);
            }
        }

        public void Unsubscribe(SubscriptionToken token)
        {
            lock (subscriptions_)
            {
                subscriptions_.RemoveAll(s => s.SubscriptionToken == token);
            }
        }

        public bool Contains(SubscriptionToken token)
        {
            return Find(s => s.SubscriptionToken == token) != null;
        }
    }

    /// <summary>
    /// Returned on subscribing; disposing it ends the subscription.
    /// </summary>
    public class SubscriptionToken : IDisposable
    {
        private Action<SubscriptionToken> unsubscribe_;

        public SubscriptionToken(Action<SubscriptionToken> unsubscribe)
        {
            unsubscribe_ = unsubscribe;
        }

        public void Dispose()
        {
            if (unsubscribe_ != null)
            {
                unsubscribe_(this);
                unsubscribe_ = null;
            }
        }
    }

    /// <summary>
    /// A subscriber's action with its filter, run on the thread its option names.
    /// </summary>
    internal class EventSubscription : IEventSubscription
    {
        public EventSubscription(Delegate action, ThreadOption threadOption, Func<object[], bool> filter, Action<object[]> invoke)
        {
            Action = action;
            threadOption_ = threadOption;
            filter_ = filter;
            invoke_ = invoke;
        }

        public Delegate Action { get; private set; }

        public SubscriptionToken SubscriptionToken { get; set; }

        // None when the subscriber is a script whose object is destroyed: the subscription is dead and is dropped.
        public Action<object[]> GetExecutionStrategy()
        {
            UnityEngine.Object subscriber = Action.Target as UnityEngine.Object;
            if (!ReferenceEquals(subscriber, null) && subscriber == null)
            {
                return null;
            }
            return arguments =>
            {
                if (filter_ != null && !filter_(arguments))
                {
                    return;
                }
                switch (threadOption_)
                {
                    case ThreadOption.UIThread:
                        Threading.Dispatcher.Current.InvokeOnMainThread(() => invoke_(arguments));
                        break;
                    case ThreadOption.BackgroundThread:
                        Threading.Dispatcher.Current.PostBackgroundTask(() => invoke_(arguments));
                        break;
                    default:
                        invoke_(arguments);
                        break;
                }
            };
        }

        private readonly ThreadOption threadOption_;
        private readonly Func<object[], bool> filter_;
        private readonly Action<object[]> invoke_;
    }
}
