/*
 * Stands in for a real store: a purchase credits the bought amount straight to the matching game
 * statistic and publishes a success event. No payment step runs, Products starts empty and
 * OnProductReceived is never raised here.
 */
#region namespaces

using System;
using System.Collections.Generic;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Infrastructure;
using TalriTec.EventModel;
using Zallanex.Models;

#endregion

namespace Zallanex.Services
{
    public class DebugPaymentService : IPaymentService
    {
        public DebugPaymentService(IGameLogic gameLogic, IEventAggregator eventAggregator)
        {
            GameLogic = gameLogic;
            EventAggregator = eventAggregator;
            Products = new Dictionary<string, Product>();
        }

        private IGameLogic GameLogic { get; set; }
        private IEventAggregator EventAggregator { get; set; }

        public IDictionary<string, Product> Products { get; set; }
        public event Action<Product> OnProductReceived;

        public void PurchaseProduct(PaymentPositions paymentPosition, int quantity = 1)
        {
            // The statistic is found through the position's money type code; amount times quantity
            // is added, so amount 50 with quantity 3 adds 150.
            var statistic = GameLogic.GetStatistic(paymentPosition.MoneyType.Stat.code);
            statistic.Value += paymentPosition.amount * quantity;

            EventAggregator.GetEvent<PurchaseSuccessfulEvent>().Publish(new PaymentSuccessfulEventArgs(paymentPosition));
        }
    }
}
