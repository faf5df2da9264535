/*
 * Maps store products to payment positions from the data context and turns purchase results into
 * game effects and events. A successful purchase publishes PurchaseSuccessfulEvent and is passed
 * to the validation service. The validated callback credits the position's amount to its money
 * stat, runs the position's impact and publishes PaymentValidatedEvent. The rejected callback
 * publishes PaymentRejectedEvent. Each path looks the product up by bundle id and does nothing
 * when no position matches.
 */
using TalriTec;

namespace Zallanex.Services
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	using TalriTec.EventModel;
	using TalriTec.Extensions;
	using TalriTec.JsTree;
	using TalriTec.Utils;

	using Zallanex.DataLayer.GeneratedAmf;
	using Zallanex.Events;
	using Zallanex.Infrastructure;

	using UnityEngine;

	public class PaymentHandler : IPaymentHandler
	{
		public PaymentHandler(IEventAggregator eventAggregator, IGameLogic gameLogic, ZallanexAmfTestDataContext dataContext, PaymentValidationService paymentValidation)
		{
            EventAggregator = eventAggregator;
			GameLogic = gameLogic;
			DataContext = dataContext;
			PaymentValidation = paymentValidation;
            PaymentValidation.OnPaymentValidated += OnPaymentValidated_;
            PaymentValidation.OnPaymentRejected += OnPaymentRejected_;
		}

		protected IGameLogic GameLogic { get; set; }

		protected IEventAggregator EventAggregator { get; set; }

		protected ZallanexAmfTestDataContext DataContext { get; set; }

		protected PaymentValidationService PaymentValidation { get; set; }

		protected IEnumerable<PaymentPositions> PaymentPositions
		{
			get
			{
				return DataContext.paymentPositions.Values;
			}
		}

		public virtual string[] ProductIdentifiers
		{
			get
			{
				var platform = PlatformUtility.GetPlatformName();
				// An unknown platform name falls back to 0, which is treated as no platform and
				// yields an empty array.
				var platformId = DataContext.enums.platforms.Find(platform).ValueOr(0);
				if (platformId == 0)
				{
					Debug.LogError("[PaymentHandler.ProductIdentifiers] unexpected platform: " + platform);
					return new string[0];
				}
				// Example: with three positions, two of them tagged with this platform id, the
				// result holds those two bundle ids.
				var identifiers = PaymentPositions.Where(position => position.platform == platformId).Select(position => position.bundleId).ToArray();
				return identifiers;
			}
		}

		public virtual void PurchaseSuccessful(PaymentInfo payment)
		{
			var position = FindPaymentPosition_(payment.ProductId).ValueOrDefault();
			if (position == null)
			{
				return;
			}
			
            // The success event is published before this method hands the payment to validation.
            EventAggregator.GetEvent<PurchaseSuccessfulEvent>().Publish(new PaymentSuccessfulEventArgs(position));
            PaymentValidation.ValidatePayment(payment);
		}

		protected virtual void OnPaymentValidated_(PaymentInfo payment)
		{
            var position = FindPaymentPosition_(payment.ProductId).ValueOrDefault();
			if (position == null)
			{
				return;
			}

			var stat = GameLogic.GetStatistic(position.MoneyType.Stat.code);
			// Example: an amount of 100 on a stat of 250 leaves 350.
			stat.Value += position.amount;

            position.impact.InvokeIfSet();

			EventAggregator.GetEvent<PaymentValidatedEvent>().Publish(new PaymentValidatedEventArgs(position, payment.OrderId));
		}

		protected virtual void OnPaymentRejected_(PaymentInfo payment)
		{
			var position = FindPaymentPosition_(payment.ProductId).ValueOrDefault();
			if (position == null)
			{
				return;
			}
			EventAggregator.GetEvent<PaymentRejectedEvent>().Publish(new PaymentRejectedEventArgs(position, payment.OrderId));
		}

		protected virtual Optional<PaymentPositions> FindPaymentPosition_(string bundleId)
		{
			// The first position whose bundle id matches is returned; callers stop when
			// ValueOrDefault gives null.
			var position = PaymentPositions.FirstOrDefault(pos => pos.bundleId == bundleId);
			if (position == null)
			{
                Debug.LogWarning("[PaymentHandler.OnPaymentRejected] unable to find payment position with bundleId = " + bundleId);
            }
            return position;
		}
	}
}
