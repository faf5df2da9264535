using UnityEngine;

namespace TalriTec.Utils
{
    /// <summary>
    /// The platform name the servers and the data know.
    /// </summary>
    public static class PlatformUtility
    {
        public static string GetPlatformName()
        {
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    return "android";
                case RuntimePlatform.IPhonePlayer:
                    return "ios";
                // Every other platform, the editor and desktop included, reports "web".
                default:
                    return "web";
            }
        }
    }
}
