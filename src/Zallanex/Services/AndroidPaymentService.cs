/*
 * Handles Android in-app purchases over Google IAB. Nothing is wired until the first
 * GameStartedEvent. Its handler unsubscribes itself, hooks the billing callbacks and initialises
 * billing with the configured public key. Once billing is confirmed, an inventory query fills
 * Products, raises OnProductReceived and consumes purchases already owned. A purchase is consumed
 * right after it succeeds. Only a successful consume hands payment details to the payment handler.
 * Purchase failures are republished as PurchaseFailedEvent.
 */
namespace Zallanex.Services {
  using System;
  using System.Collections.Generic;
  using JetBrains.Annotations;
  using TalriTec.FancyAmf;
  using Models;
  using Ninject;
  using TalriTec.Infrastructure;
  using Zallanex.Infrastructure;

  using TalriTec.EventModel;
  using Zallanex.Events;
  /*
   * http://developer.android.com/training/in-app-billing/preparing-iab-app.html?utm_campaign=iab-announce-121014&utm_source=dac&utm_medium=blog&utm_content=pubapp
   */
  [UsedImplicitly]
  public sealed class AndroidPaymentService : IPaymentService {
    public AndroidPaymentService(
      IConfig config,
      IEventAggregator eventAggregator,
      IPaymentHandler paymentHandler
      ) {
      Products = new Dictionary<String, Product>();

      Config = config;
      PaymentHandler = paymentHandler;

      EventAggregator = eventAggregator;
      EventAggregator.GetEvent<GameStartedEvent>().Subscribe(OnGameStarted_);
    }

    private IConfig Config { get; set; }

    private IEventAggregator EventAggregator { get; set; }

    private IPaymentHandler PaymentHandler { get; set; }

    public IDictionary<String, Product> Products { get; set; }
    public event Action<Product> OnProductReceived;

    public void PurchaseProduct(Zallanex.DataLayer.GeneratedAmf.PaymentPositions paymentPosition, int quantity = 1) {
      // Starts a Google purchase for the position's bundleId. The outcome arrives through the IAB
      // callbacks hooked in OnGameStarted_.
      GoogleIAB.purchaseProduct(paymentPosition.bundleId);
    }

    private void OnGameStarted_(GameStartedEventArgs args) {
      // Unsubscribing first means the IAB callbacks are added only once, even if GameStartedEvent
      // fires again.
      EventAggregator.GetEvent<GameStartedEvent>().Unsubscribe(OnGameStarted_);

      GoogleIABManager.billingSupportedEvent += BillingSupportedEvent_;
      GoogleIABManager.billingNotSupportedEvent += BillingNotSupportedEvent_;
      GoogleIABManager.queryInventorySucceededEvent += QueryInventorySucceededEvent_;
      GoogleIABManager.queryInventoryFailedEvent += QueryInventoryFailedEvent_;
      GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += PurchaseCompleteAwaitingVerificationEvent_;
      GoogleIABManager.purchaseSucceededEvent += PurchaseSucceededEvent_;
      GoogleIABManager.purchaseFailedEvent += PurchaseFailedEvent_;
      GoogleIABManager.consumePurchaseSucceededEvent += ConsumePurchaseSucceededEvent_;
      GoogleIABManager.consumePurchaseFailedEvent += ConsumePurchaseFailedEvent_;

      GoogleIAB.init(Config.AndroidPublicKey);
      // Extra IAB logging is enabled only in debug builds.
      if (UnityEngine.Debug.isDebugBuild) {
        GoogleIAB.enableLogging(true);
      }
    }

    private void BillingSupportedEvent_() {
      Logger.AddRecord("Billing Supported", Logger.LoggerLevel.SPECIAL);
      // Inventory is requested only after billing is confirmed, for the identifiers that the
      // payment handler lists.
      GoogleIAB.queryInventory(PaymentHandler.ProductIdentifiers);
    }

    private void BillingNotSupportedEvent_(string msg) {
      Logger.AddRecord("Billing Not Supported: " + msg, Logger.LoggerLevel.ERROR);
    }

    private void QueryInventoryFailedEvent_(string msg) {
      Logger.AddRecord("QueryInventoryFailedEvent: " + msg, Logger.LoggerLevel.ERROR);
    }

    private void PurchaseCompleteAwaitingVerificationEvent_(string arg1, string arg2) {
      Logger.AddRecordFormat(Logger.LoggerLevel.WARNING, "PurchaseCompleteAwaitingVerificationEvent: {0}, {1}", arg1, arg2);
    }

    private void PurchaseFailedEvent_(string arg1, int arg2) {
      Logger.AddRecordFormat(Logger.LoggerLevel.ERROR, "PurchaseFailedEvent: {0}, {1}", arg1, arg2.ToString());

      EventAggregator.GetEvent<PurchaseFailedEvent>()
        .Publish(
          new PurchaseFailedEventArgs(
            String.Format("{0} - {1}", arg1, arg2.ToString())
            )
          );
    }

    private void ConsumePurchaseFailedEvent_(string obj) {
      Logger.AddRecord("ConsumePurchaseFailedEvent: " + obj, Logger.LoggerLevel.ERROR);
    }


    /// <summary>
    /// A later query overwrites Products entries by productId. Owned purchases are consumed here,
    /// so ConsumePurchaseSucceededEvent_ still passes them to the handler.
    /// </summary>
    private void QueryInventorySucceededEvent_(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) {
      Logger.AddRecord("QueryInventorySucceededEvent", Logger.LoggerLevel.SERVER_EVENT);
      Prime31.Utils.logObject(purchases);
      Prime31.Utils.logObject(skus);

      foreach (var skuInfo in skus) {
        var product = new Product(skuInfo.price, skuInfo.productId);
        Products[skuInfo.productId] = product;
        // The event delegate is copied to a local before the null check, so an unsubscribe between
        // the check and the call cannot leave it null.
        var p = OnProductReceived;
        if (p != null) {
          p(product);
        }
      }

      foreach (var purchase in purchases) {
        GoogleIAB.consumeProduct(purchase.productId);
      }
    }

    private void PurchaseSucceededEvent_(GooglePurchase purchase) {
      Logger.AddRecord("PurchaseSucceededEvent", Logger.LoggerLevel.SPECIAL);
      // Success alone grants nothing; the product reaches the handler only from the consume
      // callback.
      GoogleIAB.consumeProduct(purchase.productId);
    }

    private void ConsumePurchaseSucceededEvent_(GooglePurchase purchase) {
      Logger.AddRecord("ConsumePurchaseSucceededEvent", Logger.LoggerLevel.SPECIAL);

      PaymentInfo paymentInfo;
      var signature = purchase.signature;
      // Passes the product and order ids, the original JSON, its signature and the platform tag
      // android.
      paymentInfo = new PaymentInfo(purchase.productId, purchase.orderId, purchase.originalJson, "android", signature);
      PaymentHandler.PurchaseSuccessful(paymentInfo);
    }
  }

}
