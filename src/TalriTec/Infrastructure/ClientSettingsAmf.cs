/*
 * Plain holder for client version bounds and two store links, with no logic of its own.
 */
using Interlace.Amf;

using UnityEngine;

namespace TalriTec.Infrastructure
{
    public class ClientSettingsAmf
    {
        public string minContentVersion { get; set; }
        public string minClientVersion { get; set; }
        public string maxClientVersion { get; set; }

        public string urlGooglePlay { get; set; }
        public string urlItunesStore { get; set; }
    }
}
