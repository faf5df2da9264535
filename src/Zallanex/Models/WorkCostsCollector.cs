/*
 * Resource origin that records each requested spend as a cost entry instead of applying it. Loot
 * drops are ignored.
 */
using System;
using System.Collections.Generic;
using TalriTec.JsTree;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.DataLayer.JsTree;
using UnityEngine;
using Ninject;
using TalriTec.Utils;
using TalriTec.FancyAmf;

namespace Zallanex.Models
{
  public class WorkCostsCollector : IResourceOrigin
  {
    private readonly MhlAmfTestDataContext dataContext_;

    public List<CostInfo> Costs { get; private set;}

    /// <summary>
    /// Ninject injects the data context used to look up stats by code.
    /// </summary>
    [Inject]
    public WorkCostsCollector(MhlAmfTestDataContext dataContext)
    {
      dataContext_ = dataContext;
      Costs = new List<CostInfo>();
    }

    public void SpendResource(string statCode, int amount)
    {
      // The lookup runs inside Exceptions.TryLogOnError. Add comes after the lookup, so it is
      // skipped if the lookup throws.
      Exceptions.TryLogOnError( () =>
      {
        var stat = dataContext_.stats[statCode];
        Costs.Add(new CostInfo(stat, amount));
      });
    }

    public void DropLoot(string statCode, int amount)
    {
    }


    /// <summary>
    /// Immutable pair of the looked-up stat and the spent amount.
    /// </summary>
    public struct CostInfo
    {
      public CostInfo(Stats stat, int val) : this()
      {
        Statistic = stat;
        Value = val;
      }
      
      public Stats Statistic { get; private set; }
      public int Value { get; private set; }
    }
  }
}
