/*
 * Builds one translation-context record from an AMF associative array. Id and three strings are
 * read with Convert, and extractors is read with FancyAmf.DeserializeDictionary. Missing strings
 * become String.Empty and a missing id stays 0. A missing extractors key leaves that field null.
 * The ContextsTranslationContext set starts empty and is never filled here.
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
    public class TranslationContexts
    {
        public int id;
        public string title;
        public string icon;
        public string updateCmd;
        public Dictionary<string,object> extractors;

        // Navigation Properties
        public HashSet<Contexts> ContextsTranslationContext = new HashSet<Contexts>();
                
        public TranslationContexts (Interlace.Amf.AmfArray amf)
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

            if (amf.AssociativeElements.TryGetValue("icon", out val))
            {
                dVal = Convert.ToString(val);
                icon = (string)dVal;
            }
            else
                icon = String.Empty;

            // Kept as the raw string; nothing in this class runs or parses it.
            if (amf.AssociativeElements.TryGetValue("updateCmd", out val))
            {
                dVal = Convert.ToString(val);
                updateCmd = (string)dVal;
            }
            else
                updateCmd = String.Empty;

            // Values are kept as plain objects in a fresh dictionary, so callers must cast each
            // entry themselves. A non-AmfArray value throws InvalidCastException out of the
            // constructor, because there is no try here.
            if(amf.AssociativeElements.TryGetValue("extractors", out val))
            {
                Dictionary<string,object> dVar = new Dictionary<string,object>();
                dVal =  TalriTec.FancyAmf.FancyAmf.DeserializeDictionary(dVar, (Interlace.Amf.AmfArray)val);
                extractors = (Dictionary<string,object>)dVal;
            }
        }  
    }
}
