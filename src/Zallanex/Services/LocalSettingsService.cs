/*
 * Keeps local settings in an AMF file under Unity's persistent data path and loads them on
 * construction.
 */
using System.IO;
using TalriTec.FancyAmf;
using Zallanex.Infrastructure;
using Zallanex.Models;
using UnityEngine;

namespace Zallanex.Services
{
    public class LocalSettingsService : ISettingsService
    {
        public readonly string SettingsStoragePath = Path.Combine(Application.persistentDataPath, "settings.amf");

        public LocalSettingsService()
        {
            LoadSettings_();
        }

        public LocalSettings LocalSettings { get; private set; }

        public void SaveSettings()
        {
            var bytes = FancyAmf.Serialize(LocalSettings);
            File.WriteAllBytes(SettingsStoragePath, bytes);
        }

        /// <summary>
        /// Reloads from disk, discarding in-memory changes not yet passed to SaveSettings; it does
        /// not restore defaults when the file exists.
        /// </summary>
        public void ResetSettings()
        {
            LoadSettings_();
        }

        /// <summary>
        /// A missing file is replaced by default settings that are written at once, so later loads
        /// read the file. Example: on first run the file is absent, so defaults are created and
        /// saved; the next construction deserializes them.
        /// </summary>
        private void LoadSettings_()
        {
            if (File.Exists(SettingsStoragePath))
            {
                var bytes = File.ReadAllBytes(SettingsStoragePath);
                LocalSettings = FancyAmf.Deserialize<LocalSettings>(bytes);
            }
            else
            {
                LocalSettings = new LocalSettings();
                SaveSettings();
            }
        }
    }
}
