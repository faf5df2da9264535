/*
 * Builds a hint record, holding an id and hint text, from an AMF associative array. The text
 * becomes an empty string when its key is absent.
 */
using System;
using TalriTec.FancyAmf;
using Interlace.Amf;

namespace Zallanex.DataLayer.GeneratedAmf
{
    public class Hints
    {
        public int id;
        public string hint;

        public Hints(AmfArray amf)
        {
            Deserialize(amf);
        }

        public string DisplayName
        {
            // Shows only the id, for example "[12]", because the record has no title.
            get { return String.Format("[{0}]", id); }
        }

        void Deserialize(AmfArray amf)
        {
			object __id;
            if(amf.AssociativeElements.TryGetValue("id", out __id))
            {
                id = Convert.ToInt32(__id);
            }
			object __hint;
            if(amf.AssociativeElements.TryGetValue("hint", out __hint))
            {
                hint = Convert.ToString(__hint);
            }
            else
            {
                hint = String.Empty;
            }
		}
	}
}
