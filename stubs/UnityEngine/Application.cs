// Stand-in for Unity's UnityEngine.Application, Screen, SystemInfo, Security and Handheld (no engine; see README). The player's
// folders are under UnityPlayer.RunFolder; StreamingAssets ships beside the build (src/StreamingAssets), as in a Unity build.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        IPhonePlayer = 8, Android = 11, LinuxPlayer = 13
    }

    public enum NetworkReachability
    {
        NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        static List<string> levels = new List<string>();

        public static event LogCallback logMessageReceived
        {
            add { Debug.Listen(value, false, true); }
            remove { Debug.Listen(value, false, false); }
        }

        public static void RegisterLogCallback(LogCallback handler)
        {
            Debug.Listen(handler, false, true);
        }

        public static void RegisterLogCallbackThreaded(LogCallback handler)
        {
            Debug.Listen(handler, true, true);
        }

        public static string persistentDataPath { get { return UnityPlayer.Folder("persistent"); } }
        public static string temporaryCachePath { get { return UnityPlayer.Folder("cache"); } }
        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
        public static string dataPath { get { return UnityPlayer.Folder("data"); } }
        /// <summary>
        /// Fixed here: platform is always LinuxPlayer, and reachability is always a local network,
        /// whatever the machine's connection.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static bool isEditor { get { return false; } }
        public static bool isMobilePlatform { get { return false; } }
        public static int targetFrameRate { get; set; }
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
        public static string version { get { return "1.0"; } }
        public static string bundleIdentifier { get { return "com.talritec.game"; } }
        public static string unityVersion { get { return "5.0.0f4"; } }
        public static string loadedLevelName { get; private set; } = "";
        public static int loadedLevel { get; private set; }

        /// <summary>
        /// Only logs the url and opens nothing, unlike Unity, which opens it in the system browser.
        /// </summary>
        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL: " + url);
        }

        public static void Quit()
        {
            UnityPlayer.Quit();
        }

        internal static void ResetLevel()
        {
            levels.Clear();
            loadedLevelName = "";
            loadedLevel = 0;
        }

        static string Name(int index)
        {
            return index < levels.Count ? levels[index] : index.ToString();
        }

        internal static void Loaded(string name)
        {
            if (!levels.Contains(name))
            {
                levels.Add(name);
            }
            loadedLevelName = name;
            loadedLevel = levels.IndexOf(name);
        }

        static void Load(string name, bool additive)
        {
            Loaded(name);
            UnityPlayer.LoadLevel(additive);
        }

        public static void LoadLevel(string name)
        {
            Load(name, false);
        }

        /// <summary>
        /// An index is mapped to the name of the level first loaded at that position in this run,
        /// or to the index as text when no level was loaded there yet, not to the build settings'
        /// list of scenes.
        /// </summary>
        public static void LoadLevel(int index)
        {
            Load(Name(index), false);
        }

        public static void LoadLevelAdditive(string name)
        {
            Load(name, true);
        }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            return new AsyncOperation(() => Load(name, false));
        }

        public static AsyncOperation LoadLevelAsync(int index)
        {
            return LoadLevelAsync(Name(index));
        }

        public static AsyncOperation LoadLevelAdditiveAsync(string name)
        {
            return new AsyncOperation(() => Load(name, true));
        }

        public static AsyncOperation LoadLevelAdditiveAsync(int index)
        {
            return LoadLevelAdditiveAsync(Name(index));
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720 pixels and 96 dpi here, unlike Unity, which reports the real
        /// display.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
        public static float dpi { get { return 96f; } }
    }

    public enum DeviceType
    {
        Unknown, Handheld, Console, Desktop
    }

    public static class SystemInfo
    {
        /// <summary>
        /// Made up as a random value and kept in PlayerPrefs, so deleting the prefs gives a new
        /// one, unlike Unity, which derives it from the device.
        /// </summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                const string key = "UnityPlayer.deviceUniqueIdentifier";
                if (!PlayerPrefs.HasKey(key))
                {
                    PlayerPrefs.SetString(key, Guid.NewGuid().ToString("N"));
                }
                return PlayerPrefs.GetString(key);
            }
        }

        public static string deviceModel { get { return "PC"; } }
        public static DeviceType deviceType { get { return DeviceType.Desktop; } }
        public static string operatingSystem { get { return RuntimeInformation.OSDescription; } }
        public static int processorCount { get { return Environment.ProcessorCount; } }
        public static string processorType { get { return RuntimeInformation.ProcessArchitecture.ToString(); } }
        public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes >> 20); } }
        public static int graphicsMemorySize { get { return 1024; } }
        public static int maxTextureSize { get { return 8192; } }
    }

    public static class Security
    {
        public static bool PrefetchSocketPolicy(string ip, int atPort)
        {
            return true;
        }
    }

    public enum FullScreenMovieControlMode
    {
        Full, Minimal, CancelOnInput, Hidden
    }

    public enum FullScreenMovieScalingMode
    {
        None, AspectFit, AspectFill, Fill
    }

    public static class Handheld
    {
        /// <summary>
        /// Plays nothing and answers true at once, unlike Unity, which plays the movie full screen.
        /// </summary>
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
        {
            Debug.Log("PlayFullScreenMovie: " + path);
            return true;
        }
    }
}
