/*
 * Gathers static helpers for the client. It reads version and bundle metadata from a version-info
 * prefab and caches it lazily, maps downloaded asset URLs to local cache paths, converts Base64
 * and checks screen density and device class. It also collects device and platform details into a
 * key/value map. Version, BundleIndentifier, DataContextName and Context share one loader,
 * UpdateBundleInfo_, which fills all four together the first time any of them is read while null
 * or empty. The device checks cache their first answer in static flags, so later screen changes
 * are not seen. FillClientData draws on several of these helpers, so calling it can trigger the
 * prefab load and fix the density answer.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Infrastructure;
using Zallanex.Managers;
using Zallanex.Services;
using Zallanex.ViewModels;
using UnityEngine;
using Debug = UnityEngine.Debug;
using Exception = System.Exception;
using Event = UnityEngine.Event;
using Input = UnityEngine.Input;
using KeyCode = UnityEngine.KeyCode;
using Object = UnityEngine.Object;
using Thread = System.Threading.Thread;
using System.Linq;
using TalriTec.FancyTools;
using TalriTec.FancyAmf;
using TalriTec.Assets;
using Zallanex.Utils;


public static class MhlUtils
{
    static string version_;
    static string contentTimestamp;
    static string bundleIndentifier_;
	static string context_;

    /// <summary>
    /// Creates one handle for each listed asset type, including a bundle-object handle built with
    /// null, and discards them all; the result is always true.
    /// </summary>
    public static bool CompilerHints()
    {
        new Zallanex.Managers.AssetHandle<AssetBundle>();
        new Zallanex.Managers.AssetHandle<Texture2D>();
        new Zallanex.Managers.AssetHandle<AudioClip>();
        new Zallanex.Managers.AssetHandle<BinaryAsset>();
        new Zallanex.Managers.AssetHandle<TextAsset>();
        new Zallanex.Managers.BundleObjectAssetHandle<tk2dSpriteCollectionData>(null);

        bool foo = true;
        return foo;
    }

	/// <summary>
	/// Read afresh from the settings provider on every access, with false as the fallback value.
	/// </summary>
	public static bool ShowRuntimeDebuggingTools
	{
		get
		{
			return FancySettingsProvider.Settings.RuntimeDebugInfo.ValueOr(false);
        }
	}

    public static bool IsDevelopmentBuild
    {
        get 
        { 
            return FancySettingsProvider.Settings.ScriptDebugging.ValueOr(false); 
        }
    }

    /// <summary>
    /// Worked cases: "a/contextConfig.amf?ux=5" becomes "a/contextConfig.amf.bytes",
    /// "c/song.mp3?ux=2" becomes "c/song.mp3_2.mp3", and "b/clip.mp4?ux=3" becomes
    /// streamingAssetsPath plus "_video_clip.mp4_3.mp4".
    /// </summary>
    public static string FixLocalAssetPath(string savePath)
    {
        // For the context config file, everything from "?ux=" onward is dropped, so every variant
        // maps to one local name.
        if (savePath.Contains("contextConfig.amf?ux="))
        {
            savePath = savePath.Split(new string[] { "?ux=" }, StringSplitOptions.None)[0];
        }
        // Any other "?ux=" query is kept in the file name by turning the separator into an
        // underscore.
        savePath = savePath.Replace("?ux=", "_");

        var videoExtensions = new string[] { ".mp4", ".ogv", ".ogg" };
        // Matches the extension anywhere in the path, not only at the end, and takes the first hit
        // in the listed order.
        var videoExtension = videoExtensions.FirstOrDefault(savePath.Contains);
        if (videoExtension != null)
        {
            var fileName = System.IO.Path.GetFileName(savePath);
            fileName = string.Format("_video_{0}", fileName);
            savePath = System.IO.Path.Combine(Application.streamingAssetsPath, fileName);
            // Restores a usable extension when a query suffix now follows it, as in "clip.mp4_3".
            if (!savePath.EndsWith(videoExtension, StringComparison.Ordinal))
            {
                savePath += videoExtension;
            }
        }
        else
        {
            // An ".mp3" that is not at the end gets ".mp3" re-appended; every other path,
            // including one already ending in ".mp3", gets ".bytes".
            var format = savePath.Contains(".mp3") && !savePath.EndsWith(".mp3", StringComparison.Ordinal) ? "{0}.mp3" : "{0}.bytes";
            savePath = string.Format(format, savePath);
        }
        return savePath;
    }

    #region Data context

    static string dataContextName_ = null;

    #endregion

    #region Version
    public static string DataContextName
    {
        get
        {
            // Null and empty both count as not loaded, so a prefab value that is empty makes every
            // read reload the prefab.
            if (dataContextName_.IsNullOrEmpty())
            {
                UpdateBundleInfo_();
            }
            return dataContextName_;
        }
    }
    public static string Version
    {
        get{
            if (version_.IsNullOrEmpty())
            {
                UpdateBundleInfo_();
            }
            return version_;
        }
    }
    public static string ContentTimestamp
    {
        get
        {
            if (contentTimestamp.IsNullOrEmpty())
            {
              var context =  NiftyInsert.Get<MhlAmfTestDataContext>();
                // The Unix epoch converted to local time; ContextTimestamp is added to it as an
                // offset, and the result is cached as formatted text.
                var localTimeTicks = new DateTime(1970, 1, 1, 0, 0, 0, 0).ToLocalTime();
                contentTimestamp = localTimeTicks.Add(context.ContextTimestamp).ToString("MM/dd/yy HH:mm:ss");
            }
            return contentTimestamp;
        }
    }

    public static string BundleIndentifier
    {
        get
        {
            if (bundleIndentifier_.IsNullOrEmpty())
            {
                UpdateBundleInfo_();
            }
            return bundleIndentifier_;
        }
        private set { bundleIndentifier_ = value; }
    }

	public static string Context
	{
		get
		{
			if (context_.IsNullOrEmpty())
			{
				UpdateBundleInfo_();
			}
			return context_;
		}
		private set { context_ = value; }
	}

    private static void UpdateBundleInfo_()
    {
        // Loads the version-info prefab on every call; all four cached values come from this
        // single component.
        var go = Resources.Load<GameObject>(Prefabs.Versioninfo).GetComponent<VersionInfoViewModel>();
        version_ = go.VersionFull;
        BundleIndentifier = go.bundleIdentifier;
        dataContextName_ = go.DataContextName;
		Context = go.context;
		// Context is checked after assignment, so an empty value is logged here and still stored.
		if (string.IsNullOrEmpty(Context))
		{
			System.Log.Error("Context cannot be empty");
		}
		// Runs after the values have been copied into the static fields, releasing the loaded
		// prefab.
		Resources.UnloadUnusedAssets();
    }

	public static ClientVersion GetClientVersion()
	{
		return ClientVersion.Parse(Version).Ok.ValueOrDefault();
	}
	#endregion

	/// <summary>
	/// Temporary for live reload methods
	/// </summary>
	public static string Translate(string text)
    {
        return text;
    }
    
    public static string Base64Encode(string plainText)
    {
        var plainTextBytes = System.Text.Encoding.UTF8.GetBytes(plainText);
        return System.Convert.ToBase64String(plainTextBytes);
    }

    public static string Base64Decode(string base64EncodedData)
    {
        var base64EncodedBytes = System.Convert.FromBase64String(base64EncodedData);
        return System.Text.Encoding.UTF8.GetString(base64EncodedBytes);
    }

    public static bool IsRetina
    {
        get
        {   
            // Retina is simply the inverse of the cached SD check below.
            var sd = IsSdDevice();
            return !sd;
        }
    }

    // do not use this method. it is deprecated
	public static bool IsIosPhone()
	{
	    System.Log.Error( "Dont use IsIosPhone on non IOS platforms" );
	    return false;
	}

    static private bool slowDeviceDefined = false;
    static private bool isSlowDevice_ = false;
    public static bool isSlowDevice()
    {
        if (slowDeviceDefined)
            return isSlowDevice_;

        String model = SystemInfo.deviceModel;
        // The flag is set before the model is matched, so the first result is returned on every
        // later call.
        slowDeviceDefined = true;
        switch (model) {
            case "iPad3,1":
            case "iPad3,2":
            case "iPad3,3":

            case "iPad2,1":
            case "iPad2,2":
            case "iPad2,3":
            case "iPad2,4":
            case "iPad2,5":
            case "iPad2,6":
            case "iPad2,7":

            case "iPhone3,1":
            case "iPhone3,3":

            case "iPhone4,1":

            case "iPod1,1":
            case "iPod2,1":
            case "iPod3,1":
            case "iPod4,1":

            case "samsung GT-P5110":
                isSlowDevice_ = true;
                break;
            default:
                isSlowDevice_ = true;
                break;
        }
        Debug.Log("MhlUtils::isSlowDevice device = " + model + " isSlow = " + isSlowDevice_);
        return isSlowDevice_;
    }

    public static bool IsSdDevice()
    {
        if (sdDeviceDefined)
        {
            return isSdDevice_;
        }
        sdDeviceDefined = true;
        // A dpi of 0 means the platform reports no density, so the screen width is used instead.
        // For example, dpi 160 gives SD, dpi 326 gives not SD, and dpi 0 with a width of 1280
        // gives SD.
        if (Screen.dpi != 0)
        {
            isSdDevice_ = Screen.dpi < 200;
        }
        else
        {
            // Screen.width at the first call decides the cached result, so orientation at that
            // moment matters.
            isSdDevice_ = Screen.width < 1920;
        }
        Debug.Log("MhlUtils::isSdDevice device = " + SystemInfo.deviceModel + " isSd = " + isSdDevice_ + " dpi = " +
                  Screen.dpi);
        return isSdDevice_;
    }

    static private bool sdDeviceDefined = false;
    static private bool isSdDevice_ = false;

	private static AndroidJavaObject mWiFiManager = null;
	public static string GetMacAddress()
	{
		string macAddress = string.Empty;
		// The wifi service object is fetched once and kept for later calls; the activity reference
		// is disposed by the using block.
		if (mWiFiManager == null)
		{
			using(var mainActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer")
				.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				if(mainActivity != null)
				{
					mWiFiManager = mainActivity.Call<AndroidJavaObject>("getSystemService","wifi");
				}
				else
				{
					Debug.LogError("MhlUtils::GetMacAddress Error, cant find main activity");
				}
			}
		}

		if(mWiFiManager != null)
		{
			macAddress = mWiFiManager.Call<AndroidJavaObject>("getConnectionInfo")
				.Call<string>("getMacAddress");
		}
		else
		{
			Debug.LogError("MhlUtils::GetMacAddress Error, mWiFiManager = " + mWiFiManager);
		}
		// Colons are stripped, so "aa:bb:cc" becomes "aabbcc"; when no wifi service was found the
		// result is an empty string.
		return macAddress.Replace(":", string.Empty);			
	}

    public static string GetAdvertisingIDAndroid()
    {
        // Stays null when ad tracking is limited or when any step of the Java calls throws,
        // because the catch swallows every exception.
        string advertisingId = null;
        try
        {
            AndroidJavaClass cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject act = cls.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaClass jcAdClient = new AndroidJavaClass("com.google.android.gms.ads.identifier.AdvertisingIdClient"); 
            AndroidJavaObject oAdInfo = jcAdClient.CallStatic<AndroidJavaObject>("getAdvertisingIdInfo",act);
            if(!oAdInfo.Call<bool>("isLimitAdTrackingEnabled"))
            {
                advertisingId = oAdInfo.Call<string>("getId").ToString();
            }
        }
        catch
        {
            
        }
        return advertisingId;
    }

	public static IDictionary<string, string> GetClientData()
	{
		var result = new Dictionary<string, string>();
		FillClientData(result);
		return result;
	}

    #region TrackedDaltariaData
    
    /// <summary>
    /// Writes into the caller's map, overwriting any existing entries under these "clientData[...]"
    /// keys.
    /// </summary>
    public static void FillClientData(IDictionary<string, string> data)
    {
        // Reading IsRetina fixes the cached SD answer if it was not computed yet.
        data["clientData[resolution]"] = IsRetina ? "hd" : "sd";
        data["clientData[deviceModel]"] = SystemInfo.deviceModel;
        data["clientData[platform]"] = TalriTec.Utils.PlatformUtility.GetPlatformName();
        data["clientData[deviceId]"] = SystemInfo.deviceUniqueIdentifier;
        data["clientData[fzudid]"] = AuthenticationService.FunzayGetUDID() ?? string.Empty;
        // May trigger the version-info prefab load if Version has not been read before.
        data["clientData[gameVersion]"] = MhlUtils.Version;
        data["clientData[deviceType]"] = SystemInfo.deviceType.ToString();
        data["clientData[deviceOs]"] = SystemInfo.operatingSystem;
        data["clientData[systemMemorySize]"] = SystemInfo.systemMemorySize.ToString();
        data["clientData[processorCount]"] = SystemInfo.processorCount.ToString();
        data["clientData[processorType]"] = SystemInfo.processorType;
        data["clientData[maxTextureSize]"] = SystemInfo.maxTextureSize.ToString();
        data["clientData[graphicsMemorySize]"] = SystemInfo.graphicsMemorySize.ToString();
        data["clientData[screenWidth]"] = Screen.width.ToString();
        data["clientData[screenHeight]"] = Screen.height.ToString();
        
		// Can store null, since the advertising id is null when tracking is limited or the lookup
		// fails.
		data["clientData[gaid]"] = GetAdvertisingIDAndroid();
        data["clientData[mac]"] = GetMacAddress();
    }

    #endregion
}
