using System;

namespace TalriTec.EventModel
{
    /// <summary>
    /// Defines a subscription to a specific event.
    /// </summary>
    public interface IEventSubscription
    {
        /// <summary>
        /// Gets or sets the token returned to the client when subscribing.        
        /// </summary>
        SubscriptionToken SubscriptionToken { get; set; }

        /// <summary>
        /// Returns an execution strategy depending on the filter and thread option defined in the subscription.
        /// </summary>
        Action<object[]> GetExecutionStrategy();
    }
}
