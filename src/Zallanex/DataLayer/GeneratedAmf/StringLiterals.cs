/*
 * Builds one string-literal record holding an int id and two strings, each read by its key from an
 * AMF associative array. Missing string keys become String.Empty, a missing id stays 0, and a
 * value that cannot be converted throws out of the constructor.
 */
using Interlace.Amf;
using System;
using System.ComponentModel;
using TalriTec.Collections;
using TalriTec.Collections.Persistence;
using TalriTec.Extensions;
using TalriTec.Utils;

namespace Zallanex.DataLayer.GeneratedAmf
{
    public class StringLiterals
    {
        public int id;
        public string code;
        public string title;

                
        public StringLiterals (Interlace.Amf.AmfArray amf)
        {
            Deserialize(amf);
        }

        /// <summary>
        /// Shows the code, not the id: code "OK" with title "Confirm" gives "[OK] Confirm".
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

            if (amf.AssociativeElements.TryGetValue("code", out val))
            {
                dVal = Convert.ToString(val);
                code = (string)dVal;
            }
            else
                code = String.Empty;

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
