/// <summary>
/// Three purchase states; PURCHASED is zero, so it is the default value.
/// </summary>
public enum GooglePurchaseState
{
  PURCHASED,
  CANCELED,
  REFUNDED,
}
