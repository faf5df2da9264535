/*
 * Event carrying the payment position and transaction id of a rejected payment; both are
 * constructor inputs kept in publicly settable properties.
 */
using TalriTec.EventModel;
using Zallanex.DataLayer.GeneratedAmf;

public class PaymentRejectedEventArgs
{
    public PaymentRejectedEventArgs(PaymentPositions paymentPosition, string transactionId)
    {
        PaymentPosition = paymentPosition;
        TransactionId = transactionId;
    }

    public PaymentPositions PaymentPosition { get; set; }
    public string TransactionId { get; set; }
}
public class PaymentRejectedEvent : CompositeEvent<PaymentRejectedEventArgs>
{
}
