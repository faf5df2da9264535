// Stand-in for the Google Analytics Unity plugin (GoogleAnalyticsV3 and its hit builders; sends nothing, see README).
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
    public void StartSession()
    {
    }

    public void StopSession()
    {
    }

    /// <summary>
    /// Sends no hit here; the Google Analytics plugin's LogEvent builds the event and dispatches it
    /// to Analytics.
    /// </summary>
    public void LogEvent(EventHitBuilder builder)
    {
    }

    public void LogTransaction(TransactionHitBuilder builder)
    {
    }

    public void LogItem(ItemHitBuilder builder)
    {
    }
}

public class EventHitBuilder
{
    /// <summary>
    /// Discards the category here; the plugin's builder keeps it for the hit.
    /// </summary>
    public EventHitBuilder SetEventCategory(string category)
    {
        return this;
    }

    public EventHitBuilder SetEventAction(string action)
    {
        return this;
    }

    public EventHitBuilder SetEventLabel(string label)
    {
        return this;
    }

    public EventHitBuilder SetEventValue(long value)
    {
        return this;
    }
}

public class TransactionHitBuilder
{
    public TransactionHitBuilder SetTransactionID(string id)
    {
        return this;
    }

    public TransactionHitBuilder SetAffiliation(string affiliation)
    {
        return this;
    }

    public TransactionHitBuilder SetRevenue(double revenue)
    {
        return this;
    }

    public TransactionHitBuilder SetCurrencyCode(string code)
    {
        return this;
    }
}

public class ItemHitBuilder
{
    public ItemHitBuilder SetTransactionID(string id)
    {
        return this;
    }

    public ItemHitBuilder SetName(string name)
    {
        return this;
    }

    public ItemHitBuilder SetSKU(string sku)
    {
        return this;
    }

    public ItemHitBuilder SetPrice(double price)
    {
        return this;
    }

    public ItemHitBuilder SetQuantity(long quantity)
    {
        return this;
    }

    public ItemHitBuilder SetCurrencyCode(string code)
    {
        return this;
    }
}
