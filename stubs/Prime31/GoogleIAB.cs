// Stand-in for Prime31's Google IAB plugin (GoogleIAB, GoogleIABManager; no Play billing, see README).
// Nothing is ever paid: init reports billing supported, queryInventory answers the asked SKUs with no price ("?")
// and only the purchases owned here, purchaseProduct raises purchaseFailedEvent.
// For tests only: GoogleIAB.StandInPurchaseNextWith(purchase) makes the NEXT purchaseProduct succeed with that purchase
// (it is then owned until consumeProduct consumes it). Events are raised synchronously, inside the call.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class GoogleIAB
{
    const int BillingUnavailable = 3;

    static bool ready, logging;
    static GooglePurchase next;
    static readonly List<GooglePurchase> owned = new List<GooglePurchase>();

    public static void StandInPurchaseNextWith(GooglePurchase purchase)
    {
        next = purchase;
    }

    public static void enableLogging(bool shouldEnable)
    {
        logging = shouldEnable;
    }

    public static void init(string publicKey)
    {
        Trace("init");
        // The public key is ignored, so no purchase signature is checked; the Prime31 plugin uses
        // it to verify purchases.
        ready = true;
        GoogleIABManager.RaiseBillingSupported();
    }

    public static void queryInventory(string[] skus)
    {
        Trace("queryInventory " + (skus == null ? "" : string.Join(",", skus)));
        if (!ready)
        {
            GoogleIABManager.RaiseQueryInventoryFailed("billing not initialized: call init first");
            return;
        }
        var infos = new List<GoogleSkuInfo>();
        foreach (var sku in skus ?? new string[0])
        {
            // Every asked SKU is listed, even one no product has; a Google Play inventory query
            // returns details only for products that exist.
            infos.Add(new GoogleSkuInfo { productId = sku, price = "?" });
        }
        GoogleIABManager.RaiseQueryInventorySucceeded(new List<GooglePurchase>(owned), infos);
    }

    public static void purchaseProduct(string sku)
    {
        Trace("purchaseProduct " + sku);
        var p = next;
        next = null;
        if (!ready || p == null)
        {
            GoogleIABManager.RaisePurchaseFailed("stand-in: billing unavailable", BillingUnavailable);
            return;
        }
        if (string.IsNullOrEmpty(p.productId))
        {
            // The queued purchase is raised as given, apart from an empty productId, which takes
            // the asked sku; a productId that differs from sku is kept.
            p.productId = sku;
        }
        owned.Add(p);
        GoogleIABManager.RaisePurchaseSucceeded(p);
    }

    public static void consumeProduct(string sku)
    {
        Trace("consumeProduct " + sku);
        var p = owned.Find(x => x.productId == sku);
        if (p == null)
        {
            GoogleIABManager.RaiseConsumeFailed("stand-in: " + sku + " is not owned");
            return;
        }
        owned.Remove(p);
        GoogleIABManager.RaiseConsumeSucceeded(p);
    }

    static void Trace(string what)
    {
        if (logging)
        {
            Debug.Log("GoogleIAB stand-in: " + what);
        }
    }
}

public static class GoogleIABManager
{
    public static event Action billingSupportedEvent;
    public static event Action<string> billingNotSupportedEvent;
    public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
    public static event Action<string> queryInventoryFailedEvent;
    public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
    public static event Action<GooglePurchase> purchaseSucceededEvent;
    public static event Action<string, int> purchaseFailedEvent;
    public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
    public static event Action<string> consumePurchaseFailedEvent;

    internal static void RaiseBillingSupported()
    {
        billingSupportedEvent?.Invoke();
    }

    internal static void RaiseQueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
    {
        queryInventorySucceededEvent?.Invoke(purchases, skus);
    }

    internal static void RaiseQueryInventoryFailed(string error)
    {
        queryInventoryFailedEvent?.Invoke(error);
    }

    internal static void RaisePurchaseSucceeded(GooglePurchase p)
    {
        purchaseCompleteAwaitingVerificationEvent?.Invoke(p.originalJson, p.signature);
        purchaseSucceededEvent?.Invoke(p);
    }

    internal static void RaisePurchaseFailed(string error, int response)
    {
        purchaseFailedEvent?.Invoke(error, response);
    }

    internal static void RaiseConsumeSucceeded(GooglePurchase p)
    {
        consumePurchaseSucceededEvent?.Invoke(p);
    }

    internal static void RaiseConsumeFailed(string error)
    {
        consumePurchaseFailedEvent?.Invoke(error);
    }
}
