/*
 * Reads a hero record (id, title, unityBundle) out of an AMF associative array through the
 * constructor's single call to Deserialize. A missing id keeps its default 0, and a missing title
 * or unityBundle becomes an empty string.
 */
using System;
using TalriTec.FancyAmf;
using Interlace.Amf;

namespace Zallanex.DataLayer.GeneratedAmf
{
    public class Heroes
    {
        public int id;
        public string title;
        public string unityBundle;

        public Heroes(AmfArray amf)
        {
            Deserialize(amf);
        }

        public string DisplayName
        {
            get { return String.Format("[{0}] {1}", id, title); }
        }

        void Deserialize(AmfArray amf)
        {
			object __id;
            if(amf.AssociativeElements.TryGetValue("id", out __id))
            {
                // Convert.ToInt32 accepts any convertible number. A double such as 4.5 rounds to
                // the even value 4, and a non-numeric string throws out of the constructor.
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
			object __unityBundle;
            if(amf.AssociativeElements.TryGetValue("unityBundle", out __unityBundle))
            {
                unityBundle = Convert.ToString(__unityBundle);
            }
            else
            {
                unityBundle = String.Empty;
            }
		}
	}
}
