/*
 * Records a purchase as the stat and amount spent and the bought object's id and amount, all fixed
 * at construction.
 */
namespace Zallanex.Events
{
    using TalriTec.EventModel;
    using Zallanex.DataLayer.GeneratedAmf;
    using UnityEngine;

    public class StatisticSpentEventArgs
    {
        /// <summary>
        /// Mind the order: spent stat, spent amount, then bought object id and bought amount; the
        /// compiler cannot catch swapped ints.
        /// </summary>
        public StatisticSpentEventArgs(Stats spentStat, int spentAmount, int boughtObjectId, int boughtAmount)
        {
            this.SpentStatistic = spentStat;
            this.SpentAmount = spentAmount;
            this.BoughtObjectId = boughtObjectId;
            this.BoughtAmount = boughtAmount;
        }

        public Stats SpentStatistic { get; private set; }
        public int SpentAmount { get; private set; }

        public int BoughtObjectId { get; private set; }
        public int BoughtAmount { get; private set; }
    }

    public class StatisticSpentEvent : CompositeEvent<StatisticSpentEventArgs>
    {
    }
}
