/*
 * Reads one phone app record from an AMF associative array: id, title, ordering, time lock, page,
 * icon and sound values, plus optional impact and visibility script trees. Missing text keys
 * become empty strings, and script trees that fail to parse are logged with the app id and left
 * unset.
 */
using System;
using TalriTec.FancyAmf;
using Interlace.Amf;
using Zallanex.Utils;

namespace Zallanex.DataLayer.GeneratedAmf
{
    public class PhoneApps
    {
        #region Declare fields

        public int id;
        public string title;
        public Optional<JsTreeMethod> impact;
        public Optional<JsTreeMethod> visibility;
        public int order;
        public int lockByTime;
        public string page;
        public int icon;
        public string sound;

        /// <summary>
        /// pageMain is the empty string, which is also what Deserialize stores when the page key is
        /// absent, so a record without a page equals pageMain.
        /// </summary>
        public static readonly string pageMain = string.Empty;
        public static readonly string pageSettings = "settings";
        public static readonly string pageTelbezo = "telbezo";
        public static readonly string pageContacts = "contacts";

        #endregion

        #region Declare sreferences

        /// <summary>
        /// Not set anywhere in this class; icon and sound hold the raw values read from AMF.
        /// </summary>
        public GuiIcons Icon;
        public Sounds Sound;

        #endregion

        public PhoneApps(AmfArray amf)
        {
            this.Deserialize(amf);
        }

        public string DisplayName
        {
            get { return string.Format("[{0}] {1}", id, title); }
        }

        private void Deserialize(AmfArray amf)
        {
            object tmp;
            if (amf.AssociativeElements.TryGetValue("id", out tmp))
                this.id = Convert.ToInt32(tmp);

            if (amf.AssociativeElements.TryGetValue("title", out tmp))
                this.title = Convert.ToString(tmp);
            else
                this.title = string.Empty;

            if (amf.AssociativeElements.TryGetValue("impact", out tmp))
            {
                // Cast and parse failures are caught and logged at ERROR level, so one bad tree
                // does not abort loading the rest of the record.
                try
                {
                    this.impact = TalriTec.FancyAmf.FancyAmf.DeserializeJsTreeMethod((AmfArray)tmp);
                }
                catch (Exception ex)
                {
                    Logger.AddRecord("[" + this.id + "] " + "PhoneApps.impact: " + ex.Message, Logger.LoggerLevel.ERROR);
                }
            }

            if (amf.AssociativeElements.TryGetValue("visibility", out tmp))
            {
                try
                {
                    this.visibility = TalriTec.FancyAmf.FancyAmf.DeserializeJsTreeMethod((AmfArray)tmp);
                }
                catch (Exception ex)
                {
                    Logger.AddRecord("[" + this.id + "] " + "PhoneApps.visibility: " + ex.Message, Logger.LoggerLevel.ERROR);
                }
            }

            // Missing numeric keys leave order, lockByTime and icon at 0.
            if (amf.AssociativeElements.TryGetValue("order", out tmp))
                this.order = Convert.ToInt32(tmp);

            if (amf.AssociativeElements.TryGetValue("lockByTime", out tmp))
                this.lockByTime = Convert.ToInt32(tmp);

            if (amf.AssociativeElements.TryGetValue("page", out tmp))
                this.page = Convert.ToString(tmp);
            else
                this.page = string.Empty;

            if (amf.AssociativeElements.TryGetValue("icon", out tmp))
                this.icon = Convert.ToInt32(tmp);

            // Unlike icon, sound is read as text.
            if (amf.AssociativeElements.TryGetValue("sound", out tmp))
                this.sound = Convert.ToString(tmp);
            else
                this.sound = string.Empty;
        }
    }
}
