/*
 * Bank toggle arguments carrying either a buy callback or an item type code; each constructor sets
 * at most one, leaving the other null.
 */
using System;

public class ToggleBankEventArgs
{
    public ToggleBankEventArgs(Action onBuyAction)
    {
        OnBuyAction = onBuyAction;
    }

    public ToggleBankEventArgs()
    {
        OnBuyAction = null;
    }

    public ToggleBankEventArgs(string code)
    {
        ItemTypeCode = code;
    }

    public Action OnBuyAction { get; private set; }

    public string ItemTypeCode { get; private set; }
}
