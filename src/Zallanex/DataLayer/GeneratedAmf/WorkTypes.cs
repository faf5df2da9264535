/*
 * Builds one work-type record from an AMF associative array, holding id, title and a disabled
 * flag. A missing title becomes String.Empty, a missing id stays 0 and a missing flag stays false.
 * The WorksWorkType set starts empty and is not filled here.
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
    public class WorkTypes
    {
        public int id;
        public string title;
        public bool disabled;

        // Navigation Properties
        public HashSet<Works> WorksWorkType = new HashSet<Works>();
                
        public WorkTypes (Interlace.Amf.AmfArray amf)
        {
            Deserialize(amf);
        }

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

            if (amf.AssociativeElements.TryGetValue("title", out val))
            {
                dVal = Convert.ToString(val);
                title = (string)dVal;
            }
            else
                title = String.Empty;

            // Convert.ToBoolean accepts a bool, a number (nonzero gives true) or the strings
            // "True"/"False". A string such as "1" throws FormatException out of the constructor.
            if (amf.AssociativeElements.TryGetValue("disabled", out val))
            {
                dVal = Convert.ToBoolean(val);
                disabled = (bool)dVal;
            }
        }  
    }
}
