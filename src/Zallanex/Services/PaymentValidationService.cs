/*
 * Stores purchase records and sends each one to the server's payment.php for validation. From the
 * reply it raises OnPaymentValidated or OnPaymentRejected. Stored payments seed a queue at
 * construction, and a self-rescheduling command queue takes one payment per pass with a 1-second
 * wait between passes. ValidatePayment checks the fields, stores and flushes a new order, and
 * re-queues the payment if the user is not logged in. Otherwise it posts the receipt, the auth
 * cookies and the client data. TRY_LATER replies are re-queued, and every other status deletes the
 * stored record.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TalriTec;
using TalriTec.Extensions;
using TalriTec.FancyAmf;
using TalriTec.Managers;
using Interlace.Amf;
using Zallanex.Infrastructure;
using Zallanex.Managers;
using UnityEngine;
using Ninject;
using UnityEngine.UI;

namespace Zallanex.Services
{
	public class PaymentValidationService
	{
		/// <summary>
		/// Drives the one-payment-per-second loop for the service's lifetime.
		/// </summary>
		private CommandQueue valuedatePayemntsQueue_;
		/// <summary>
		/// Pending payments. Persisted records fill it at start, and logged-out attempts and
		/// TRY_LATER replies add to it.
		/// </summary>
		private Queue<PaymentInfo> paymentsQueue_;
		public event Action<PaymentInfo> OnPaymentValidated;
		public event Action<PaymentInfo> OnPaymentRejected;

		public PaymentValidationService(IConfig config, IAuthentication auth, IPersistenceService persistenceService)
		{
			Config = config;
			Authentication = auth;
			PersistenceService = persistenceService;
			// Seeding from the persisted store means payments saved in an earlier run are retried.
			// The loop starts here, so the persistence data must already be readable.
			paymentsQueue_ = new Queue<PaymentInfo>(Payments.Values);
			valuedatePayemntsQueue_ = CommandManager.AddNewQueue();
			StartValidatePayments_();
		}

		private IConfig Config { get; set; }
		private IAuthentication Authentication { get; set; }
		private IPersistenceService PersistenceService { get; set; }

		private IDictionary<string, PaymentInfo> Payments
		{
			get
			{
				return PersistenceService.Data.PaymentsData;
			}
		}
		/// <summary>
		/// Each pass validates at most one payment, then queues a 1-second wait and itself again.
		/// Example: three pending payments take about three passes.
		/// </summary>
		void StartValidatePayments_()
		{
			if (!paymentsQueue_.IsEmpty())
			{
				ValidatePayment(paymentsQueue_.Dequeue());
			}

			valuedatePayemntsQueue_.Add(new TalriTec.Commands.WaitCmd(1.0f));
			valuedatePayemntsQueue_.Add(StartValidatePayments_);
		}

		public void ValidatePayment(PaymentInfo payment)
		{
			if (!CheckPaymentInfo_(payment))
			{
				return;
			}
			// Only a new order ID is stored. An already stored payment is not rewritten.
			if (!Payments.ContainsKey(payment.OrderId))
			{
				Payments[payment.OrderId] = payment;
				// save now in case we'll crash
				PersistenceService.Flush();
			}
			if (!Authentication.IsLoggedIn)
			{
				// Without a login the payment goes back to the queue, and the loop retries it on a
				// later pass.
				paymentsQueue_.Enqueue(payment);
				return;
			}
			var requestData = new WWWForm();
			requestData.AddField("seq", payment.OrderId);
			requestData.AddField("receipt", payment.Receipt);
			requestData.AddField("signature", payment.Signature);
			requestData.AddField("drakoPlatform", payment.Platform);

			// Asks for an AMF reply, which ProcessResponse_ parses.
			requestData.AddField("output", "amf");

			foreach (var c in Authentication.Cookies)
			{
				// A cookie whose value is null is logged and left out of the form. Client data
				// below is handled the same way.
				if (c.Value == null)
				{
					Debug.LogError(c.Key + " is null!");
				}
				else
				{
					requestData.AddField(c.Key, c.Value);
				}			
			}
			var client = MhlUtils.GetClientData();

			foreach (var d in client)
			{
				if (d.Value == null)
				{
					Debug.LogError(d.Key + " is null!");
				}
				else
				{
					requestData.AddField(d.Key, d.Value);
				}
			}
			TaskManager.Shared.PostTask(PaymentRequest_(requestData));
		}

		IEnumerator PaymentRequest_(WWWForm requestData)
		{
			// DataUrl is concatenated directly, so it must end with the path separator.
			var request = new WWW(Config.DataUrl + "payment.php", requestData);
			yield return request;
			OnPaymentResponse_(ProcessResponse_(request));
		}

		void OnPaymentResponse_(Result<string, AmfArray> response)
		{
			// Any error value is logged and ends handling, so Ok is read only when there is no
			// error.
			foreach (var err in response.Err)
			{
				Debug.LogError("[OnPaymentResponse] " + err);
				return;
			}
			var amf = response.Ok.Value;
			// The "as int?" check accepts only a boxed int. Any other type gives null and the
			// reply is discarded.
			var status = amf["status"] as int?;
			if (!status.HasValue)
			{
				Debug.LogError("[OnPaymentResponse] status must be an integer");
				return;
			}
			var orderId = amf["seq"] as string;
			if (string.IsNullOrEmpty(orderId))
			{
				Debug.LogError("[OnPaymentResponse] missing seq!]");
				return;
			}
			// A reply for an order no longer stored, such as one already answered, is logged and
			// ignored.
			if (!Payments.ContainsKey(orderId))
			{
				Debug.LogError("[OnPaymentResponse] unable to find payment by orderId = " + orderId);
				return;
			}
			var payment = Payments[orderId];
			PaymentStatus paymentStatus = (PaymentStatus)status.Value;
			// TRY_LATER keeps the stored record and re-queues the payment. Every other status,
			// including values the switch doesn't name, deletes the record and flushes.
			if (paymentStatus == PaymentStatus.TRY_LATER)
			{
				paymentsQueue_.Enqueue(payment);
			}
			else
			{
				Payments.Remove(orderId);
				PersistenceService.Flush();
			}
			// OK and ALREADY_PROCESSED raise OnPaymentValidated, and INVALID raises
			// OnPaymentRejected. Other values raise no event.
			switch (paymentStatus)
			{
				case PaymentStatus.OK:
				case PaymentStatus.ALREADY_PROCESSED:
					if (OnPaymentValidated != null)
					{
						OnPaymentValidated(payment);
					}
					break;
				case PaymentStatus.INVALID:
					if (OnPaymentRejected != null)
					{
						OnPaymentRejected(payment);
					}
					break;
				case PaymentStatus.TRY_LATER:
					Debug.LogWarning("[OnPaymentResponse] try later they said");
					break;
			}
		}

		/// <summary>
		/// Order, product, receipt and platform are always required. A signature is required only
		/// when the platform is "android".
		/// </summary>
		bool CheckPaymentInfo_(PaymentInfo payment)
		{
			if (string.IsNullOrEmpty(payment.OrderId))
			{
				Debug.LogError("[CheckPaymentInfo] missing field `orderId`");
				return false;
			}
			if (string.IsNullOrEmpty(payment.ProductId))
			{
				Debug.LogError("[CheckPaymentInfo] missing field `productId`");
				return false;
			}
			if (string.IsNullOrEmpty(payment.Receipt))
			{
				Debug.LogError("[CheckPaymentInfo] missing field `receipt`");
				return false;
			}
			if (string.IsNullOrEmpty(payment.Platform))
			{
				Debug.LogError("[CheckPaymentInfo] missing field `platform`");
				return false;
			}
			if (string.IsNullOrEmpty(payment.Signature) && payment.Platform == "android")
			{
				Debug.LogError("[CheckPaymentInfo] missing field `signature` for platform `android`");
				return false;
			}
			// A stored entry found for this order ID that differs from the given payment causes a
			// rejection.
			foreach (var data in Payments.Find(payment.OrderId))
			{
				if (data != payment)
				{
					Debug.LogError("[CheckPaymentInfo] attempt to validate different payments with similar orderId");
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// A WWW error string becomes the error result directly. A failure while reading or casting
		/// the AMF becomes an error prefixed with "Unable to parse response:".
		/// </summary>
		Result<string, AmfArray> ProcessResponse_(WWW response)
		{
			if (!string.IsNullOrEmpty(response.error))
			{
				return response.error;
			}
			return Try.Invoke(() => (AmfArray)AmfReader.Read(response.bytes)).Map(
				ex => "Unable to parse response: " + ex.Message,
				amf => amf
			);
		}

	}
}
