// Stand-in for the AppsFlyer Unity plugin (tracks nothing, see README).
public static class AppsFlyer
{
    public static void setAppsFlyerKey(string key)
    {
    }

    public static void setAppID(string appId)
    {
    }

    public static void trackAppLaunch()
    {
    }

    public static void trackEvent(string eventName, string eventValue)
    {
    }
}
