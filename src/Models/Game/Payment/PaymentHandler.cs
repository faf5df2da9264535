using TalriTec.Runtime;
using System;
using UnityEngine;
using TalriTec.JsTree;
using TalriTec.Mvvm;
using Zallanex.DataLayer.Amf;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Infrastructure;
using Zallanex.Services;
using StaticResolutionHelper = Zallanex.Infrastructure.NotificationCenterStaticResolutionHelper;
using Object = UnityEngine.Object;
using TalriTec.Mvvm.Commands;

namespace Zallanex.Infrastructure
{
  public interface IPaymentHandler
  {
    String[] ProductIdentifiers { get; }

    void PurchaseSuccessful(PaymentInfo  payment);
  }
}
