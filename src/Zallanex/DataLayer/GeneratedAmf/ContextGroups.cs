/*
 * Reads one context group row from an AMF associative array. Deserialize copies id, title, a
 * numeric code, label and icon, setting each absent string to empty and leaving each absent number
 * at 0. The ContextsGroup set starts empty, and Deserialize adds nothing to it.
 */
using System.Collections.Generic;
using System;

using Interlace.Amf;
using TalriTec.FancyAmf;

namespace Zallanex.DataLayer.GeneratedAmf
{
    public class ContextGroups
    {
        public int id; // UID
        public string title;
        public int code;
        public string label;
        public string icon;
		public HashSet<Contexts> ContextsGroup = new HashSet<Contexts>();
		
		public ContextGroups(AmfArray amf)
        {
			Deserialize(amf);
        }
		
		public string DisplayName
		{
			get
			{	
				// Labels by code, not id, so code 2 with title Menus gives [2] Menus.
				return string.Format("[{0}] {1}",code,title);
			}
		}

        private void Deserialize(AmfArray amf)
        {
            object buffer;
			
			if (amf.AssociativeElements.TryGetValue("id", out buffer))
				this.id = Convert.ToInt32(buffer);
			if (amf.AssociativeElements.TryGetValue("title", out buffer))
				this.title = Convert.ToString(buffer);
			else
				this.title = string.Empty;
			if (amf.AssociativeElements.TryGetValue("code", out buffer))
				this.code = Convert.ToInt32(buffer);
			if (amf.AssociativeElements.TryGetValue("label", out buffer))
				this.label = Convert.ToString(buffer);
			else
				this.label = string.Empty;
			if (amf.AssociativeElements.TryGetValue("icon", out buffer))
				this.icon = Convert.ToString(buffer);
			else
				this.icon = string.Empty;
        }
    }
}
