using TalriTec.EventModel;
using Zallanex.DataLayer.GeneratedAmf;
using UnityEngine;

namespace Zallanex.Events
{
    #region AreaChanged

    /// <summary>
    /// Raised with PlayfieldStateChangedEventArgs; grouped under the AreaChanged region.
    /// </summary>
    public class PlayfieldStateChangedEvent : CompositeEvent<PlayfieldStateChangedEventArgs>
    {
    }

    #endregion

    #region PlayingLogoVideoCompleted

    /// <summary>
    /// Empty payload; the event type alone tells subscribers the logo video completed.
    /// </summary>
    public class PlayingLogoVideoCompletedArgs
    {
    }

    public class PlayingLogoVideoCompleted : CompositeEvent<PlayingLogoVideoCompletedArgs>
    {
    }

    #endregion

    #region Profile

    public class ProfileOpenedEventArgs
    {
        /// <summary>
        /// Requested window state; false unless the publisher sets it, as in the example below.
        /// </summary>
        public bool IsOpen { get; set; }
    }

    /// <summary>
    /// Event to show the profile window
    /// </summary>
    /// <example>
    /// <code>
    /// Publish.Event(new ProfileOpenedEventArgs() { IsOpen = false });
    /// </code>
    /// </example>
    public class ProfileOpenedEvent : CompositeEvent<ProfileOpenedEventArgs>
    {
    }

    #endregion
}

#region PurchaseCancelled

/// <summary>
/// PurchaseCancelled
/// This event is cast when the player cancels a purchase.
/// </summary>
public class PurchaseCancelledEventArgs
{
    /// <summary>
    /// Optional message for further information.
    /// </summary>
    /// <value>The message.</value>
    public string Message { get; private set; }

    /// <summary>
    /// Creates a new instance of the <see cref="PurchaseCancelledEventArgs"/> class.
    /// </summary>
    /// <param name="message">Optional message for further information.</param>
    public PurchaseCancelledEventArgs(string message)
    {
        // Stored as given; null is allowed, since the message is optional.
        Message = message;
    }
}

/// <summary>
/// Subscribers read the optional Message from PurchaseCancelledEventArgs.
/// </summary>
public class PurchaseCancelledEvent : CompositeEvent<PurchaseCancelledEventArgs>
{
}

#endregion

#region PurchaseFailed

/// <summary>
/// PurchaseFailed
/// This event is cast when the purchase fails. B/C the player cancels the purchase or the purchase is declined.
/// </summary>
public class PurchaseFailedEventArgs
{

    /// <summary>
    /// Information message for the reasong for failure
    /// </summary>
    /// <value>The message.</value>
    public string Message { get; private set; }

    /// <summary>
    /// Creates a new instance of the <see cref="PurchaseFailedEventArgs"/> class.
    /// </summary>
    /// <param name="message">Optional message for further information.</param>
    public PurchaseFailedEventArgs(string message)
    {
        // Stored as given; null is allowed, since the message is optional.
        this.Message = message;
    }
}

/// <summary>
/// Subscribers read the failure Message from PurchaseFailedEventArgs.
/// </summary>
public class PurchaseFailedEvent : CompositeEvent<PurchaseFailedEventArgs>
{
}

#endregion

#region PurchaseSuccessful

/// <summary>
/// Purchase successful
/// This event is cast when a purchase was completed & we got the OK from the server.
/// </summary>
public class PaymentSuccessfulEventArgs
{
    /// <summary>
    /// PaymentPosition is fixed here; the private setter keeps it read-only for subscribers.
    /// </summary>
    public PaymentSuccessfulEventArgs(PaymentPositions paymentPosition)
    {
        PaymentPosition = paymentPosition;
    }

    public PaymentPositions PaymentPosition { get; private set; }

}

/// <summary>
/// Takes PaymentSuccessfulEventArgs as payload despite the Purchase prefix of the event name.
/// </summary>
public class PurchaseSuccessfulEvent : CompositeEvent<PaymentSuccessfulEventArgs>
{
}

#endregion
