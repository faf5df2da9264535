// Stand-in for the devtodev DevToDevSDK (sends nothing, see README).
using System.Collections.Generic;

public static class DevToDevSDK
{
    public static string UserUdid { get; set; }

    public static void SetActiveLog(bool isActive)
    {
    }

    public static void Initialize(string appKey, string secretKey)
    {
    }

    public static void StartSession()
    {
    }

    public static void EndSession()
    {
    }

    public static void CustomEvent(string eventName)
    {
    }

    public static void Tutorial(int step)
    {
    }

    public static void Level(int level, Dictionary<string, int> resources = null)
    {
    }

    public static void RealPayment(string transactionId, float inAppPrice, string inAppName, string currency)
    {
    }

    public static void InAppPurchase(string purchaseId, string purchaseType, int purchaseAmount, int purchasePrice, string purchaseCurrency)
    {
    }
}
