/*
 * Reads one premium content item from an AMF associative array: texts, url, price with its
 * currency code, preview and bundle names, and an optional condition script tree. Every string
 * field becomes an empty string when its key is missing, so none is null after construction.
 * IsVideo classifies the item by its url.
 */
using System;

using TalriTec.FancyAmf;
using Interlace.Amf;
using Zallanex.DataLayer.Amf;
using UnityEngine;

namespace Zallanex.DataLayer.GeneratedAmf
{
    [TalriTec.FancyAmf.AmfObject]
    public class PremiumContent
    {
        #region Declare fields
        
        public int id;
        public string title;
        public string url;
        public string description;
        public string text;
        public int order;
        public int price;
        public string currency;
        public string previewBundle;
        public string preview;
        public Optional<JsTreeMethod> condition;
        public string bundleName;
        #endregion

        #region Declare sreferences
        /// <summary>
        /// This class never assigns Currency; only the currency string is read here.
        /// </summary>
        public Stats Currency;

        #endregion

        public PremiumContent (AmfArray amf)
        {
            this.Deserialize(amf);
        }

        /// <summary>
        /// Matches anywhere in url and is case-sensitive: "clip.mp4?v=2" counts as video,
        /// "clip.MP4" does not. An absent url was stored as an empty string, so it returns false.
        /// </summary>
        public bool IsVideo()
        {
            if (url.Contains(".ogg") || url.Contains(".ogv") || url.Contains(".mp4"))
            {
                return true;
            }
            return false;
        }

        public string DisplayName
        {
            // Id 3 with title "Intro" gives "[3] Intro".
            get { return  string.Format("[{0}] {1}",id,title); }
        }
        
        private void Deserialize(AmfArray amf)
        {
            object tmp;
            if(amf.AssociativeElements.TryGetValue("id", out tmp))
                this.id = Convert.ToInt32(tmp);
            if(amf.AssociativeElements.TryGetValue("title", out tmp))
                this.title = Convert.ToString(tmp);
            else
                this.title = string.Empty;
            if(amf.AssociativeElements.TryGetValue("url", out tmp))
                this.url = Convert.ToString(tmp);
            else
                this.url = string.Empty;
            if(amf.AssociativeElements.TryGetValue("description", out tmp))
                this.description = Convert.ToString(tmp);
            else
                this.description = string.Empty;
            if(amf.AssociativeElements.TryGetValue("text", out tmp))
                this.text = Convert.ToString(tmp);
            else
                this.text = string.Empty;
            // Order and price stay 0 when absent; Convert throws, uncaught, on values it cannot
            // turn into an int.
            if(amf.AssociativeElements.TryGetValue("order", out tmp))
                this.order = Convert.ToInt32(tmp);
            if(amf.AssociativeElements.TryGetValue("price", out tmp))
                this.price = Convert.ToInt32(tmp);
            if(amf.AssociativeElements.TryGetValue("currency", out tmp))
                this.currency = Convert.ToString(tmp);
            else
                this.currency = string.Empty;
            if(amf.AssociativeElements.TryGetValue("previewBundle", out tmp))
                this.previewBundle = Convert.ToString(tmp);
            else
                this.previewBundle = string.Empty;
            if(amf.AssociativeElements.TryGetValue("preview", out tmp))
                this.preview = Convert.ToString(tmp);
            else
                this.preview = string.Empty;
            if(amf.AssociativeElements.TryGetValue("condition", out tmp))
            {
                // A value that is not an AmfArray, or a tree that fails to parse, is logged at
                // ERROR level with the id prefix, and condition stays unset.
                try
                {
                    this.condition = TalriTec.FancyAmf.FancyAmf.DeserializeJsTreeMethod ((AmfArray)tmp);
                }
                catch(Exception ex)
                {
                    Logger.AddRecord("[" + this.id + "] " + "PremiumContent.condition: " + ex.Message, Logger.LoggerLevel.ERROR);
                }
            }
            // Read after condition, so a logged condition failure still leaves bundleName loaded.
            if(amf.AssociativeElements.TryGetValue("bundleName", out tmp))
                this.bundleName = Convert.ToString(tmp);
            else
                this.bundleName = string.Empty;
       }
    }
}
