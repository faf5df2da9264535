// Stand-in for the Facebook Unity SDK 6.x (FB, FBResult, FBSettings, AppEventName; no sign-in, see README).
// Init calls back at once; nobody is ever logged in: Login calls back with a "cancelled" result.
using UnityEngine;

public delegate void InitDelegate();
public delegate void HideUnityDelegate(bool isUnityShown);
public delegate void FacebookDelegate(FBResult result);

public class FBResult
{
    public FBResult(string text, string error)
    {
        Text = text;
        Error = error;
    }

    public string Text { get; private set; }
    public string Error { get; private set; }
}

public static class FBSettings
{
    public static string AppId
    {
        // An empty app ID here; the SDK gives the one set in the project's Facebook settings.
        get { return ""; }
    }
}

public static class AppEventName
{
    public const string AchievedLevel = "fb_mobile_level_achieved";
    public const string CompletedTutorial = "fb_mobile_tutorial_completion";
}

public static class FB
{
    public static bool IsLoggedIn
    {
        get { return false; }
    }

    public static string AccessToken
    {
        get { return ""; }
    }

    public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null)
    {
        Init(onInitComplete, FBSettings.AppId, true, true, true, false, true, onHideUnity, null);
    }

    public static void Init(InitDelegate onInitComplete, string appId, bool cookie, bool logging, bool status, bool xfbml,
        bool frictionlessRequests, HideUnityDelegate onHideUnity, string authResponse)
    {
        Debug.Log("FB stand-in: Init (no Facebook in this build)");
        if (onInitComplete != null)
        {
            onInitComplete();
        }
    }

    public static void Login(string scope, FacebookDelegate callback)
    {
        if (callback != null)
        {
            callback(new FBResult("{\"is_logged_in\":false}", "stand-in: no Facebook sign-in, login cancelled"));
        }
    }

    public static void Logout()
    {
    }

    public static void ActivateApp()
    {
    }

    /// <summary>
    /// Both methods drop what they get; the SDK sends events and purchases to Facebook's app
    /// events.
    /// </summary>
    public static class AppEvents
    {
        public static void LogEvent(string logEvent, float? valueToSum = null)
        {
        }

        public static void LogPurchase(float logPurchase, string currency)
        {
        }
    }
}
