/*
 * Builds a language record from an AMF associative array, including an integer code and the
 * integer id of a fallback language. DisplayName uses code, not id, so code 2 and title "English"
 * read "[2] English". Absent strings become empty and absent integers stay 0.
 */
using System;
using System.Collections.Generic;
using TalriTec.FancyAmf;
using Interlace.Amf;

namespace Zallanex.DataLayer.GeneratedAmf
{
    public class Langs
    {
        public int id;
        public string title;
        public int code;
        public string label;

        /// <summary>
        /// Only this integer is read from the array. The Fallback reference and the LangsFallback
        /// set are not assigned here, so after construction Fallback is null and the set is empty.
        /// </summary>
        public int fallback;
        public Langs Fallback;
        public HashSet<Langs> LangsFallback = new HashSet<Langs>();

        public Langs(AmfArray amf)
        {
            Deserialize(amf);
        }

        public string DisplayName
        {
            get { return String.Format("[{0}] {1}", code, title); }
        }

        void Deserialize(AmfArray amf)
        {
			object __id;
            if(amf.AssociativeElements.TryGetValue("id", out __id))
            {
                id = Convert.ToInt32(__id);
            }
			object __title;
            if(amf.AssociativeElements.TryGetValue("title", out __title))
            {
                title = Convert.ToString(__title);
            }
            else
            {
                title = String.Empty;
            }
			object __code;
            if(amf.AssociativeElements.TryGetValue("code", out __code))
            {
                code = Convert.ToInt32(__code);
            }
			object __label;
            if(amf.AssociativeElements.TryGetValue("label", out __label))
            {
                label = Convert.ToString(__label);
            }
            else
            {
                label = String.Empty;
            }
			object __fallback;
            if(amf.AssociativeElements.TryGetValue("fallback", out __fallback))
            {
                fallback = Convert.ToInt32(__fallback);
            }
		}
	}
}
