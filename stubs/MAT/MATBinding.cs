// Stand-in for MobileAppTracking's MATBinding (tracks nothing, see README).
public static class MATBinding
{
    public static void Init(string advertiserId, string conversionKey)
    {
    }

    public static void SetDelegate(bool enable)
    {
    }

    public static void MeasureSession()
    {
    }

    public static void MeasureAction(string eventName)
    {
    }
}
