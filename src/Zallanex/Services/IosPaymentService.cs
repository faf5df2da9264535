/*
 * Payment service for iOS. It keeps a product dictionary that starts empty and stores the payment
 * handler it is given. Purchase failures and cancellations are relayed as aggregator events that
 * carry the store message. It listens for GameStartedEvent and drops that subscription on the
 * first delivery.
 */
using System;
using System.Collections.Generic;
using TalriTec.Utils;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Events;
using Zallanex.Infrastructure;
using UnityEngine;
using TalriTec.EventModel;

namespace Zallanex.Services
{
    public sealed class IosPaymentService : IPaymentService
    {
        public event Action<Models.Product> OnProductReceived;

        public IosPaymentService(IEventAggregator eventAggregator, IPaymentHandler paymentHandler)
        {
            Products = new Dictionary<string, Models.Product>();
            PaymentHandler = paymentHandler;
            EventAggregator = eventAggregator;

            EventAggregator.GetEvent<GameStartedEvent>().Subscribe(OnGameStarted_);
        }

        private IEventAggregator EventAggregator { get; set; }

        private IPaymentHandler PaymentHandler { get; set; }

        public IDictionary<string, Models.Product> Products { get; set; }

        public void PurchaseProduct(PaymentPositions paymentPosition, int quantity = 1)
        {
           
        }

        private void OnGameStarted_(GameStartedEventArgs args)
        {
            // Removing the handler inside itself limits it to the first game start.
            EventAggregator.GetEvent<GameStartedEvent>().Unsubscribe(OnGameStarted_);
        }

        /// <summary>
        /// Wraps the message in PurchaseFailedEventArgs, so subscribers receive it through the
        /// aggregator instead of from this class.
        /// </summary>
        private void OnPurchaseFailedEvent_(string msg)
        {
            EventAggregator.GetEvent<PurchaseFailedEvent>().Publish(new PurchaseFailedEventArgs(msg));
        }

        private void OnPurchaseCancelledEvent_(string msg)
        {
            EventAggregator.GetEvent<PurchaseCancelledEvent>().Publish(new PurchaseCancelledEventArgs(msg));
        }
    }
}
