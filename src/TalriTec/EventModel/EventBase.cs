/*
 * Keeps an event's subscriptions in one locked list. Subscribing hands out a token whose disposal
 * calls Unsubscribe. Publishing asks each subscription for an execution strategy, drops those that
 * give none, and runs the rest in subscription order once the lock is released. EventSubscription
 * builds each strategy from an action and an optional filter, both held through delegate
 * references: the filter is checked, then the action runs on the thread its option picks.
 */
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
            // The token is set before the subscription enters the list, so Unsubscribe and
            // Contains, which match on it, can already find it. Tokens match by reference, and
            // each subscription has its own.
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
                // a subscription whose subscriber was collected gives no strategy and ends
                for (int i = subscriptions_.Count - 1; i >= 0; i--)
                {
                    // Walking backwards lets RemoveAt drop an entry without shifting the ones
                    // still to visit, and Insert(0) restores the list's order: with A, B
                    // (collected) and C, the loop gives [C], drops B, then gives [A, C].
                    Action<object[]> strategy = subscriptions_[i].GetExecutionStrategy();
                    if (strategy == null)
                    {
                        subscriptions_.RemoveAt(i);
                    }
                    else
                    {
                        strategies.Insert(0, strategy);
                    }
                }
            }
            // Strategies run after the lock is released, so a handler may subscribe or unsubscribe
            // without changing this pass; a subscription added now waits for the next publish.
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
                // Removes every entry holding this token; an unknown or already removed token
                // changes nothing.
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
                // Clearing the callback after the first call makes a second Dispose do nothing.
                unsubscribe_(this);
                unsubscribe_ = null;
            }
        }
    }

    /// <summary>
    /// A subscriber's action with its filter, run on the thread its option names; none once the subscriber is gone.
    /// </summary>
    internal class EventSubscription : IEventSubscription
    {
        public EventSubscription(IDelegateReference action, ThreadOption threadOption, IDelegateReference filter,
            Action<Delegate, object[]> invoke, Func<Delegate, object[], bool> check)
        {
            action_ = action;
            threadOption_ = threadOption;
            filter_ = filter;
            invoke_ = invoke;
            check_ = check;
        }

        public Delegate Action
        {
            get { return action_.Target; }
        }

        public SubscriptionToken SubscriptionToken { get; set; }

        public Action<object[]> GetExecutionStrategy()
        {
            // Targets are resolved once per publish and captured by the returned strategy, so a
            // weakly held subscriber stays alive until the strategy has run. A filter that was
            // given but whose target is gone ends the subscription just as a collected action
            // does.
            Delegate action = action_.Target;
            Delegate filter = filter_ == null ? null : filter_.Target;
            if (action == null || (filter_ != null && filter == null))
            {
                return null;
            }
            return arguments =>
            {
                // The filter is checked on the publisher's thread before any hand-off, so a
                // rejected payload is never queued.
                if (filter != null && !check_(filter, arguments))
                {
                    return;
                }
                switch (threadOption_)
                {
                    case ThreadOption.UIThread:
                        // On the main thread this runs at once; from another thread it waits for
                        // the dispatcher's next Update.
                        Threading.Dispatcher.Current.InvokeOnMainThread(() => invoke_(action, arguments));
                        break;
                    case ThreadOption.BackgroundThread:
                        Threading.Dispatcher.Current.PostBackgroundTask(() => invoke_(action, arguments));
                        break;
                    // PublisherThread, and any other option, invokes synchronously inside
                    // InternalPublish.
                    default:
                        invoke_(action, arguments);
                        break;
                }
            };
        }

        private readonly IDelegateReference action_;
        private readonly ThreadOption threadOption_;
        private readonly IDelegateReference filter_;
        private readonly Action<Delegate, object[]> invoke_;
        private readonly Func<Delegate, object[], bool> check_;
    }
}
