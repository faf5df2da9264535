/*
 * Event arguments for a single priced RacketeerItem plus the callback to run on purchase, carried
 * by ShowRookEvent.
 */
using TalriTec.EventModel;
using System;

public class ShowRookEventArgs
{
    public ShowRookEventArgs(RacketeerItem item, Action onBuyAction)
    {
        Item = item;
        OnBuyAction = onBuyAction;
    }

    public RacketeerItem Item { get; set; }

    public Action OnBuyAction { get; private set; }
}

public class ShowRookEvent : CompositeEvent<ShowRookEventArgs>
{ }
