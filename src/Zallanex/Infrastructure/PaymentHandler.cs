/*
 * Exposes the product identifiers as a string array and receives a PaymentInfo through
 * PurchaseSuccessful.
 */
using TalriTec.Runtime;
using System;
using UnityEngine;
using TalriTec.JsTree;
using TalriTec.Mvvm;
using Zallanex.DataLayer.Amf;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Infrastructure;
using Zallanex.Services;
using Object = UnityEngine.Object;

namespace Zallanex.Infrastructure
{
  public interface IPaymentHandler
  {
    String[] ProductIdentifiers { get; }

    void PurchaseSuccessful(PaymentInfo  payment);
  }
}
