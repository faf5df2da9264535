/*
 * Builds one stat-level record from an AMF associative array. The constructor passes the array to
 * Deserialize, which looks up each field by its key and converts it. A missing string key becomes
 * String.Empty, a missing number stays 0, and impact stays unset when its key is absent. A bad
 * scalar value throws out of the constructor, while a failure on impact is only logged. The Stat
 * navigation field is never set here.
 */
using Interlace.Amf;
using System;
using System.ComponentModel;
using System.Linq;
using TalriTec.Collections;
using TalriTec.Collections.Persistence;
using TalriTec.Extensions;
using TalriTec.Utils;

namespace Zallanex.DataLayer.GeneratedAmf
{
    public class StatLevels
    {
        public int id;
        public string statCode;
        public int maxValue;
        public System.Optional<TalriTec.FancyAmf.JsTreeMethod> impact;
        public string title;

        // Navigation Properties
        public Stats Stat;
                
        public StatLevels (Interlace.Amf.AmfArray amf)
        {
            Deserialize(amf);
        }

        /// <summary>
        /// Puts the id in brackets before the title, so id 7 with title "Basic" gives "[7] Basic".
        /// </summary>
        public string DisplayName 
        { get { return string.Format("[{0}] {1}", id, title); } }

        private void Deserialize(AmfArray amf)
        {
            object val;
            object dVal;

            if(amf.AssociativeElements.TryGetValue("id", out val))
            {
                dVal = Convert.ToInt32(val);
                id = (int)dVal;
            }

            if (amf.AssociativeElements.TryGetValue("statCode", out val))
            {
                dVal = Convert.ToString(val);
                statCode = (string)dVal;
            }
            else
                statCode = String.Empty;

            if(amf.AssociativeElements.TryGetValue("maxValue", out val))
            {
                dVal = Convert.ToInt32(val);
                maxValue = (int)dVal;
            }

            if(amf.AssociativeElements.TryGetValue("impact", out val))
            {
                try
                {
                    // The cast to AmfArray is inside the try, so a value of any other type is
                    // logged rather than thrown. The id is read before this point, so the log line
                    // carries the real id.
                    impact = (System.Optional<TalriTec.FancyAmf.JsTreeMethod>)TalriTec.FancyAmf.FancyAmf.DeserializeJsTreeMethod((Interlace.Amf.AmfArray)val);
                }
                catch(Exception ex)
                {
                    Logger.AddRecord(String.Concat( "[", id, "] StatLevels.impact: ", ex.Message), Logger.LoggerLevel.ERROR);
                }
            }

            if (amf.AssociativeElements.TryGetValue("title", out val))
            {
                dVal = Convert.ToString(val);
                title = (string)dVal;
            }
            else
                title = String.Empty;

            
        }  
    }
}
