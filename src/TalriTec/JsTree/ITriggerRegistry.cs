/*
 * Creates triggers on composite events whose payload is P and returns a subscription token. The
 * longer overload adds a value predicate and a callback that receives the payload.
 */
using System;
using TalriTec.EventModel;

namespace TalriTec.JsTree
{
  public interface ITriggerRegistry
  {
    SubscriptionToken CreateTrigger<E, P>(Predicate<P> predicate, Action onTrigger) where E : CompositeEvent<P>, new();

    SubscriptionToken CreateTrigger<E, P>(Predicate<P> triggerPredicate, Action onTrigger,
                                          Predicate<P> valuePredicate, Action<P> onValueChanged)
      where E : CompositeEvent<P>, new();
  }
}
