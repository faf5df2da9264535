/*
 * Checks whether the player has enough of one or more statistics and spends them. On a shortfall
 * it publishes one event that carries the missing items and the caller's onBuyResources callback,
 * then returns false. SpendResource deducts from the live statistic that GameLogic returns,
 * announces the spend through StatisticSpentEvent and records it in the persisted data. All four
 * injected properties must be set before any method runs.
 */
using System;
using Ninject;
using TalriTec.EventModel;
using Zallanex.Services;
using Zallanex.Models;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Events;
using Zallanex.Infrastructure;
using System.Linq;
using TalriTec.Extensions;
using TalriTec.Utils;
using Zallanex.DataLayer.Persistence;


public class ContextSalesHelper : IContextSalesHelper
{
	[Inject]
	private IGameLogic GameLogic { get; set; }

	[Inject]
	private IEventAggregator EventAggregator { get; set; }
	
	/// <summary>
	/// Pairs each cost with the player's current statistic and keeps only those where the held
	/// value is below the cost. It scales the cost by offerMultiplier and truncates to int, then
	/// groups by whether the currency price is nonzero. For example, a cost of 50 with a multiplier
	/// of 1.5 gives an item of 75. The item holds the full scaled cost, not the difference.
	/// </summary>
	public bool CheckResources(WorkCostsCollector collector, float offerMultiplier, Action onBuyResources)
    {
        var grs = collector.Costs.Select(cost => new { cost, stat = GameLogic.GetStatistic(cost.Statistic.code) })
            .Where(a => a.stat.Value < a.cost.Value)
            .Select(a => new RacketeerItem(a.cost.Statistic, (int)(a.cost.Value*offerMultiplier)))
            .GroupBy(x => x.Currency.price != 0)
            .ToDictionary(x => x.Key, x => x.ToList());

        // Zero-price shortfalls take precedence: only the first one is shown through
        // ShowRookEvent, and priced shortfalls get no event in that case. Otherwise all priced
        // shortfalls go out together in one ShowRacketeerEvent.
        if (grs.ContainsKey(false))
        {
            EventAggregator.GetEvent<ShowRookEvent>().Publish(new ShowRookEventArgs(grs[false].First(), onBuyResources));
        }
        else if (grs.ContainsKey(true))
        {
            EventAggregator.GetEvent<ShowRacketeerEvent>().Publish(
                new ShowRacketeerEventArgs(onBuyResources, grs[true].ToArray()));

        }

        // The result is true only when no cost fell short, so an empty Costs collection also
        // yields true.
        return grs.IsEmpty();
    }

    /// <summary>
    /// With a multiplier of 1 the requested amounts equal the costs.
    /// </summary>
    public bool CheckResources(WorkCostsCollector collector, Action onBuyResources)
    {
        return CheckResources(collector, 1f, onBuyResources);
    }
    
    /// <summary>
    /// A null stat counts as already satisfied. The premium split here tests price &gt; 0, while
    /// CheckResources tests price != 0, so a negative price is routed differently by the two
    /// methods.
    /// </summary>
    public bool CheckResource(Stats stat, int value, Action onBuyResources)
    {
        if (stat == null)
        {
            return true;
        }
        var resource = GameLogic.GetStatistic(stat.code);

        bool isPremium = stat.price > 0;

        bool haveResources = resource.Value >= value;

        if (!haveResources)
        {
            // The item carries the full required value, not the shortfall.
            var item = new RacketeerItem(stat, value);
            if (isPremium)
            {
                EventAggregator.GetEvent<ShowRacketeerEvent>().Publish(
                                                                       new ShowRacketeerEventArgs(onBuyResources, new RacketeerItem[] { item }));
				
            }
            else
            {
                EventAggregator.GetEvent<ShowRookEvent>().Publish(new ShowRookEventArgs(item, onBuyResources));
            }
        }
        return haveResources;
    }

    [Inject]
    private IAudioManager AudioManager { get; set; }
   
    [Inject]
    private IPersistenceService PersistenceService { get; set; }
   
    /// <summary>
    /// A null spendStat returns true with no deduction, event or record. When the held value is
    /// below spentAmount, it returns false and changes nothing. The statistic is reduced before
    /// StatisticSpentEvent is published, so subscribers see the new value; for example, 100 held
    /// minus 30 spent leaves 70.
    /// </summary>
    public bool SpendResource(Stats spendStat, int spentAmount, int boughtObjectId, int boughtAmount, bool playSound)
    {
	
        if (spendStat == null)
        {
            return true;
        }

        var spendRes = GameLogic.GetStatistic(spendStat.code);


        var res = spendRes.Value >= spentAmount;
        if (!res)
            return false;
        spendRes.Value -= spentAmount;
        EventAggregator.GetEvent<StatisticSpentEvent>().Publish(new StatisticSpentEventArgs(spendStat, spentAmount, boughtObjectId, boughtAmount));
        if (playSound)
        {
            AudioManager.PlaySoundByCode("general_buy");
        }

		// The record keeps the spent amount with the bought object and its count, and it is stored
		// under the spent statistic's code.
		SpentData item = new SpentData();
		item.amount = spentAmount;
		item.boughtObjectAmount = boughtAmount;
		item.boughtObjectId = boughtObjectId;
        PersistenceService.Data.SaveExpense(spendStat.code, item);
        return true;
    }
	


}
