/*
 * Describes one build configuration, serialized as fancySettings.amf, and turns an
 * underscore-separated preset name such as "android_release_multi" into settings. The preset
 * constructor runs the parameterless one for defaults, then applies tokens in a fixed order, so
 * later checks override earlier ones. Static tables hold the data server hosts, per-platform data
 * folder codes and the path template that DataPathFor fills. Equals compares the build-relevant
 * values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalriTec.FancyAmf;

namespace TalriTec.FancyTools
{
    [AmfObject("fancySettings.amf")]
    public class MhlSettings : IEquatable<MhlSettings>
    {
        /// <summary>
        /// Defaults: a single ios build, the release-candidate server, no precache override, bundle
        /// 0, stripping level 2, and split build, precache download and runtime debug info switched
        /// on.
        /// </summary>
        public MhlSettings()
        {
            this.BuildFor("ios");

            this.DataUrl = DataUrls.ReleaseCandidate;
            this.DataUrlPrecacheOverride = null;
            this.UpdateAmfs = true;
            this.UpdateData = true;
            this.BundleId = 0;
            this.StrippingLevel = 2;
            this.IncrementVersion = false;
            this.DownloadPrecache = true;
            this.OfflineBuild = false;
            this.SplitBuild = true;
            this.ScriptDebugging = false;
            this.RuntimeDebugInfo = true;
            this.OpenFolder = true;
            this.BuildAutorun = false;
        }

        public MhlSettings(string presetRaw) : this()
        {
            // Tokens are matched whole, so "bundleId1" never matches "bundleId0"; unknown tokens
            // are ignored, and an empty string yields one empty token that matches nothing.
            string[] preset = presetRaw.Split ('_');

            this.OpenFolder = false;

            // Each BuildFor call replaces Builds, so when several platform tokens appear the last
            // one checked wins: "win_ios" ends with only an ios build.
            if (preset.Contains ("win"))
                this.BuildFor ("win");
            if (preset.Contains ("mac"))
                this.BuildFor ("mac");
            if (preset.Contains ("web"))
                this.BuildFor ("web");
            if (preset.Contains ("ios"))
                this.BuildFor ("ios");
            if (preset.Contains ("android"))
                this.BuildFor ("android");
            // Runs after the plain android check and replaces its single entry with five android
            // build keys.
            if (preset.Contains ("android") && preset.Contains ("multi"))
                this.BuildFor ("android", "android_a", "android_p", "android_s", "android_d");

            if (preset.Contains ("debug"))
            {
                this.RuntimeDebugInfo = true;
                this.ScriptDebugging = true;
                this.DataUrl = DataUrls.ReleaseCandidate;
            }

            // Checked after debug, so a preset with both tokens ends with debug info off and the
            // production server.
            if (preset.Contains ("release"))
            {
                this.RuntimeDebugInfo = false;
                this.ScriptDebugging = false;
                this.DataUrl = DataUrls.Production;
            }

            // Server tokens come after debug and release, so "ios_release_admtest" keeps release
            // flags but targets the test server.
            if (preset.Contains ("admprod"))
                this.DataUrl = DataUrls.Production;
            if (preset.Contains ("admrc"))
                this.DataUrl = DataUrls.ReleaseCandidate;
            if (preset.Contains ("admtest"))
                this.DataUrl = DataUrls.Test;

            if (preset.Contains ("precacheprod"))
                this.DataUrlPrecacheOverride = DataUrls.Production;
            if (preset.Contains ("precacherc"))
                this.DataUrlPrecacheOverride = DataUrls.ReleaseCandidate;
            if (preset.Contains ("precachetest"))
                this.DataUrlPrecacheOverride = DataUrls.Test;

            // An ios release preset defaults to bundle 2; any bundleIdN token then overrides it,
            // and bundleId0 wins over the others because it is checked last.
            if (preset.Contains ("ios") && preset.Contains ("release"))
                this.BundleId = 2;
            if (preset.Contains ("bundleId1"))
                this.BundleId = 1;
            if (preset.Contains ("bundleId2"))
                this.BundleId = 2;
            if (preset.Contains ("bundleId0"))
                this.BundleId = 0;

            // Either token turns SplitBuild off, so "android_hockey_release" gets SplitBuild
            // false.
            if (preset.Contains ("noobb") || preset.Contains ("hockey"))
                this.SplitBuild = false;

            if (preset.Contains ("inc"))
                this.IncrementVersion = true;

            // Argument zero is the executable path, so only real arguments are scanned; under
            // -batchmode BuildAutorun and OpenFolder are both off, otherwise both on.
            if (System.Environment.GetCommandLineArgs ().Skip (1).Any (a => a.Trim () == "-batchmode"))
            {
                this.BuildAutorun = false;
                this.OpenFolder = false;
            }
            else
            {
                this.BuildAutorun = true;
                this.OpenFolder = true;
            }

            // Applied after the batchmode branch, so multi presets never autorun, even
            // interactively. Trace for "android_release_multi": five android builds, production
            // server, debug off, split build on, precache download on, autorun off.
            if (preset.Contains ("multi"))
            {
                this.BuildAutorun = false;
            }

            // Web presets always skip the precache download, as do presets carrying noprecache.
            if (preset.Contains ("noprecache") || preset.Contains ("web"))
                this.DownloadPrecache = false;
        }

        /// <summary>
        /// Preset names for the string constructor; since checks run in code order, the order of
        /// tokens inside a name does not change the result.
        /// </summary>
        public static string[] presets = {
            "win_debug", "win_release",
            "mac_debug", "mac_release",
            "web_debug", "web_release",
            "ios_debug", "ios_debug_noprecache", "ios_release",
            "android_debug", "android_debug_noprecache", "android_debug_inc", "android_release", "android_release_multi",
            "android_hockey_debug", "android_hockey_release"
        };

        public static class DataUrls
        {
            public static string Production = "game-prod.example";
            public static string ReleaseCandidate = "game-rc.example";
            public static string Test = "game-test.example";

            /// <summary>
            /// The three hosts in release-candidate, test, production order.
            /// </summary>
            public static string[] AvailableShards =
            {
                ReleaseCandidate, Test, Production
            };
        }

        /// <summary>
        /// Filled by DataPathFor with folder, separator and language.
        /// </summary>
        public static string DataUrlTemplate = "shared/{0}{1}{2}/";

        public static class DataFolders
        {
            public static string Editor = "ed";
            public static string Web = "web";

            public static string IosSd = "is";
            public static string IosHd = "ih2";

            public static string AndroidRgba16Sd = "aes";
            public static string AndroidRgba16Hd = "aeh";
            public static string AndroidAtcSd = "aas";
            public static string AndroidAtcHd = "aah";
            public static string AndroidPvrtcSd = "aps";
            public static string AndroidPvrtcHd = "aph";
            public static string AndroidAstcSd = "ass";
            public static string AndroidAstcHd = "ash";
            public static string AndroidDxt5Sd = "ads";
            public static string AndroidDxt5Hd = "adh";
        }

        public static class Platforms
        {
            public static string[] WebPaths = { DataFolders.Web };

            public static string[] IosPaths = { DataFolders.IosHd };

            public static string[] IosPaths2;

            public static string[] AndroidRgba16Paths = { DataFolders.AndroidRgba16Hd };
            public static string[] AndroidAtcPaths = { DataFolders.AndroidAtcHd };
            public static string[] AndroidPvrtcPaths = { DataFolders.AndroidPvrtcHd };
            public static string[] AndroidAstcPaths = { DataFolders.AndroidAstcHd };
            public static string[] AndroidDxt5Paths = { DataFolders.AndroidDxt5Hd };

            /// <summary>
            /// Maps a platform key to its data folder codes; each entry holds just the HD folder
            /// code.
            /// </summary>
            public static Dictionary<string, string[]> List = new Dictionary<string, string[]>
            {
                {"Web", WebPaths},
                {"Ios", IosPaths},
                {"AndroidRgba16", AndroidRgba16Paths},
                {"AndroidAtc", AndroidAtcPaths},
                {"AndroidPvrtc", AndroidPvrtcPaths},
                {"AndroidAstc", AndroidAstcPaths},
                {"AndroidDxt5", AndroidDxt5Paths}
            };
        }

        /// <summary>
        /// DataPathFor("ih2") gives "shared/ih2/ru/"; with lang "" the separator is dropped too,
        /// giving "shared/ih2/" rather than a double slash.
        /// </summary>
        public static string DataPathFor(string folder, string lang = "ru")
        {
            var place = lang == string.Empty ?
                string.Empty
                : "/";

            return string.Format(DataUrlTemplate, folder, place, lang);
        }

        public Optional<string> DataUrl { get; set; }

        public Optional<string> DataUrlPrecacheOverride { get; set; }

        public Optional<bool> UpdateAmfs { get; set; }

        public Optional<bool> UpdateData { get; set; }

        public Optional<string> PrecacheFolder { get; set; }

        public Optional<string> CurrentPlatform { get; set; }

        [AmfDictionary]
        public Dictionary<string, int> Builds { get; set; }

        public Optional<string> BuildFolder { get; set; }

        public Optional<int> BundleId { get; set; }

        public Optional<int> StrippingLevel { get; set; }

        public Optional<bool> IncrementVersion { get; set; }

        public Optional<bool> DownloadPrecache { get; set; }

        public Optional<bool> OfflineBuild { get; set; }

        public Optional<bool> SplitBuild { get; set; }

        public Optional<bool> ScriptDebugging { get; set; }

        public Optional<bool> RuntimeDebugInfo { get; set; }

        public Optional<bool> OpenFolder { get; set; }

        public Optional<bool> BuildAutorun { get; set; }

        /// <summary>
        /// Replaces Builds with one entry per name, each mapped to 0; a repeated name makes
        /// ToDictionary throw ArgumentException.
        /// </summary>
        private void BuildFor(params string[] names)
        {
            this.Builds = names.ToDictionary(name => name, name => 0);
        }

        /// <summary>
        /// DataUrlPrecacheOverride is read with ValueOr(null) because the constructors leave it
        /// null; the others use Value. Builds are compared by sorted, concatenated keys, so their
        /// int values are ignored, and a null Builds on either side gives false. PrecacheFolder,
        /// CurrentPlatform and BuildFolder take no part.
        /// </summary>
        public bool Equals(MhlSettings other)
        {
            return other != null
                && this.DataUrl.Value == other.DataUrl.Value
                && this.DataUrlPrecacheOverride.ValueOr(null) == other.DataUrlPrecacheOverride.ValueOr(null)
                && this.UpdateAmfs.Value == other.UpdateAmfs.Value
                && this.UpdateData.Value == other.UpdateData.Value
                && this.Builds != null && other.Builds != null
                && string.Concat(this.Builds.Keys.OrderBy(s => s).ToArray()) == string.Concat(other.Builds.Keys.OrderBy(s => s).ToArray())
                && this.BundleId.Value == other.BundleId.Value
                && this.StrippingLevel.Value == other.StrippingLevel.Value
                && this.IncrementVersion.Value == other.IncrementVersion.Value
                && this.DownloadPrecache.Value == other.DownloadPrecache.Value
                && this.OfflineBuild.Value == other.OfflineBuild.Value
                && this.SplitBuild.Value == other.SplitBuild.Value
                && this.ScriptDebugging.Value == other.ScriptDebugging.Value
                && this.RuntimeDebugInfo.Value == other.RuntimeDebugInfo.Value
                && this.OpenFolder.Value == other.OpenFolder.Value
                && this.BuildAutorun.Value == other.BuildAutorun.Value;
        }
    }
}
