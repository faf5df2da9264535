/*
 * Fills an icon-set record from an AMF associative array. The constructor calls Deserialize once,
 * and it looks up id, title, iconsBundle and bundleName by key. A missing string key yields an
 * empty string rather than null, and a missing id stays 0.
 */
using System;
using TalriTec.FancyAmf;
using Interlace.Amf;

namespace Zallanex.DataLayer.GeneratedAmf
{
    public class GuiIconSets
    {
        public int id;
        public string title;
        public string iconsBundle;
        public string bundleName;


        public GuiIconSets(AmfArray amf)
        {
            Deserialize(amf);
        }

        /// <summary>
        /// For id 3 and title "Default" this returns "[3] Default". An id missing from the array
        /// shows as "[0]".
        /// </summary>
        public string DisplayName
        {
            get { return String.Format("[{0}] {1}", id, title); }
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
			object __iconsBundle;
            if(amf.AssociativeElements.TryGetValue("iconsBundle", out __iconsBundle))
            {
                iconsBundle = Convert.ToString(__iconsBundle);
            }
            else
            {
                iconsBundle = String.Empty;
            }
			object __bundleName;
            if(amf.AssociativeElements.TryGetValue("bundleName", out __bundleName))
            {
                bundleName = Convert.ToString(__bundleName);
            }
            else
            {
                bundleName = String.Empty;
            }
		}
	}
}
