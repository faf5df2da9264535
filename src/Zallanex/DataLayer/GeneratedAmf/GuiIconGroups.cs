/*
 * Turns an AMF associative array into an icon-group record. Deserialize reads id, title and code
 * by key. A missing title or code becomes an empty string, and a missing id stays 0.
 */
using System;
using System.Collections.Generic;
using TalriTec.FancyAmf;
using Interlace.Amf;

namespace Zallanex.DataLayer.GeneratedAmf
{
    public class GuiIconGroups
    {
        public int id;
        public string title;
        public string code;
        /// <summary>
        /// Starts empty and this class never adds to it.
        /// </summary>
        public HashSet<GuiIcons> GuiIconsIconGroup = new HashSet<GuiIcons>();

        public GuiIconGroups(AmfArray amf)
        {
            Deserialize(amf);
        }

        /// <summary>
        /// The label uses code, not id, so code "ui" and title "Main" give "[ui] Main".
        /// </summary>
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
                code = Convert.ToString(__code);
            }
            else
            {
                code = String.Empty;
            }
		}
	}
}
