// Stand-in for Flurry's FlurryAgent (sends nothing, see README).
public class FlurryAgent
{
    static readonly FlurryAgent instance = new FlurryAgent();

    public static FlurryAgent Instance
    {
        get { return instance; }
    }

    public void onStartSession(string apiKey)
    {
    }

    public void onEndSession()
    {
    }

    public void logEvent(string eventName)
    {
    }
}
