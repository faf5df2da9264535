/*
 * Builds one video-type record from an AMF associative array, holding id, title, an int code and
 * label. Missing strings become String.Empty and missing ints stay 0. The ContextsVideoType set
 * starts empty and Deserialize never adds to it, so it is filled only by code outside this class.
 */
using Interlace.Amf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using TalriTec.Collections;
using TalriTec.Collections.Persistence;
using TalriTec.Extensions;
using TalriTec.Utils;

namespace Zallanex.DataLayer.GeneratedAmf
{
    public class VideoTypes
    {
        public int id;
        public string title;
        public int code;
        public string label;

        // Navigation Properties
        public HashSet<Contexts> ContextsVideoType = new HashSet<Contexts>();
                
        public VideoTypes (Interlace.Amf.AmfArray amf)
        {
            Deserialize(amf);
        }

        /// <summary>
        /// Shows the int code rather than id: code 4 with title "Intro" gives "[4] Intro".
        /// </summary>
        public string DisplayName 
        { get { return string.Format("[{0}] {1}", code, title); } }

        private void Deserialize(AmfArray amf)
        {
            object val;
            object dVal;

            if(amf.AssociativeElements.TryGetValue("id", out val))
            {
                dVal = Convert.ToInt32(val);
                id = (int)dVal;
            }

            if (amf.AssociativeElements.TryGetValue("title", out val))
            {
                dVal = Convert.ToString(val);
                title = (string)dVal;
            }
            else
                title = String.Empty;

            // Read with Convert.ToInt32, so a string such as "4" converts, while "abc" throws
            // FormatException out of the constructor.
            if(amf.AssociativeElements.TryGetValue("code", out val))
            {
                dVal = Convert.ToInt32(val);
                code = (int)dVal;
            }

            if (amf.AssociativeElements.TryGetValue("label", out val))
            {
                dVal = Convert.ToString(val);
                label = (string)dVal;
            }
            else
                label = String.Empty;

            
        }  
    }
}
