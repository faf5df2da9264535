/*
 * Checks whether a collection of work costs or a single stat amount is affordable, taking a
 * callback for buying what is missing. It spends a stat amount against a bought object id. One
 * overload adds a Single offer multiplier, and playSound defaults to true.
 */
using System;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Models;

namespace Zallanex.Infrastructure
{
  public interface IContextSalesHelper
  {
    Boolean CheckResources(WorkCostsCollector costs, Action onBuyAction);

    Boolean CheckResources(WorkCostsCollector costs, Single offerMultiplier, Action onBuyAction);

    Boolean CheckResource(Stats stat, Int32 value, Action onBuyResources);

    Boolean SpendResource(Stats spendStat, Int32 spentAmount, Int32 boughtObjectId, Int32 boughtAmount = 1, Boolean playSound = true);
  }
}
