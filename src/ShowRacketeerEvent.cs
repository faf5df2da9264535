/*
 * Event arguments that offer one or more priced currency items together with a buy-resources
 * callback, carried by ShowRacketeerEvent.
 */
using TalriTec.EventModel;
using Zallanex.DataLayer.GeneratedAmf;
using System;

public class ShowRacketeerEventArgs
{
    public ShowRacketeerEventArgs(Action onBuyResources, params RacketeerItem[] items)
    {
        this.Items = items;
        this.OnBuyAction = onBuyResources;
        this.OneOption = false;
    }

    /// <summary>
    /// Chains to the first constructor for Items and OnBuyAction, then overwrites its false
    /// OneOption default.
    /// </summary>
    public ShowRacketeerEventArgs(Action onBuyResources, bool oneOption, params RacketeerItem[] items)
        : this(onBuyResources, items)
    {
        this.OneOption = oneOption;
    }

    public RacketeerItem[] Items { get; set; }

    public Action OnBuyAction { get; private set; }

    public bool OneOption { get; private set; }
}

public class RacketeerItem
{
    public RacketeerItem(Stats currency, int price)
    {
        this.Currency = currency;
        // The price argument is stored as Amount.
        this.Amount = price;
    }

    public Stats Currency { get; set; }

    public int Amount { get; set; }
}

public class ShowRacketeerEvent : CompositeEvent<ShowRacketeerEventArgs>
{ }
