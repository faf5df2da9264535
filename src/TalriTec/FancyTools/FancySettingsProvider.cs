/*
 * Lazily loads the shared settings object from an AmfAsset under Resources. The first read of
 * Settings triggers the load. The asset path comes from the AmfObjectAttribute on MhlSettings. The
 * setter only replaces the cached instance.
 */
using TalriTec.Assets;
using TalriTec.FancyAmf;
using Zallanex.Utils;
using System;
using System.ComponentModel;
using UnityEngine;

using Object = UnityEngine.Object;

namespace TalriTec.FancyTools
{
    public static class FancySettingsProvider
    {
        private static AmfAsset amfAsset_;

        private static readonly string baseSettingsFolder_ = "Assets/Resources/amf";

        private static string settingsPath_;

        private static MhlSettings settings_;

        private static void LoadSettings_()
        {
            // Resources.Load takes a path relative to a Resources folder, hence the "amf/" prefix;
            // a missing asset throws instead of leaving settings null.
            amfAsset_ = Resources.Load<AmfAsset>(SettingsPath);
            if (amfAsset_ == null)
                throw new InvalidOperationException(String.Format("Settings doesn't exist, cannot procede, please make sure that [{0}] exists and is readable", SettingsPath));
            settings_ = amfAsset_.Get<MhlSettings>();
        }

        public static void SaveSettings()
        {
        }

        /// <summary>
        /// Computed once and cached; a FileName of "x" gives "amf/x".
        /// </summary>
        public static string SettingsPath {
            get {
                if (settingsPath_.IsNullOrEmpty())
                {
                    var attrColl = TypeDescriptor.GetAttributes(typeof(MhlSettings));
                    var attr = attrColl[typeof(AmfObjectAttribute)] as AmfObjectAttribute;
                    settingsPath_ = "amf/" + attr.FileName;
                }
                return settingsPath_;
            }
        }

        public static MhlSettings Settings {
            get {
                if (settings_ == null)
                    LoadSettings_();
                return settings_;
            }
            set {
                settings_ = value;
            }
        }
    }
}
