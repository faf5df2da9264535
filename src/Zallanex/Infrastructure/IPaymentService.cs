/*
 * Payment contract with a settable product dictionary keyed by string. Its purchase call takes a
 * payment position and a quantity that defaults to one. An event carries a received Product.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Zallanex.Models;
using Object = UnityEngine.Object;
using Zallanex.DataLayer.Amf;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.DataLayer.JsTree;
using TalriTec.Infrastructure;

namespace Zallanex.Infrastructure
{	
  public interface IPaymentService
  {
    event Action<Product> OnProductReceived;

    IDictionary<string, Product> Products
    {
      get;
      set;
    }

    void PurchaseProduct(PaymentPositions paymentPosition, Int32 quantity = 1);

  }
}
