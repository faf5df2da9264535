/*
 * Event carrying the payment position and transaction id of a validated payment, shaped the same
 * as the rejected-payment arguments.
 */
using TalriTec.EventModel;
using Zallanex.DataLayer.GeneratedAmf;

public class PaymentValidatedEventArgs
{
    public PaymentValidatedEventArgs(PaymentPositions paymentPosition, string transactionId)
    {
        PaymentPosition = paymentPosition;
        TransactionId = transactionId;
    }

    public PaymentPositions PaymentPosition { get; set; }
    public string TransactionId { get; set; }
}

public class PaymentValidatedEvent : CompositeEvent<PaymentValidatedEventArgs>
{
    }
