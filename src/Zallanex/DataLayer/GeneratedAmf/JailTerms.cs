/*
 * Reads a jail-term record of three integers (id, count and time) from an AMF associative array.
 * Each absent key leaves its field at 0.
 */
using System;
using TalriTec.FancyAmf;
using Interlace.Amf;

namespace Zallanex.DataLayer.GeneratedAmf
{
    public class JailTerms
    {
        public int id;
        public int count;
        public int time;

        public JailTerms(AmfArray amf)
        {
            Deserialize(amf);
        }

        public string DisplayName
        {
            // Shows only the id, so an entry with id 5 renders as "[5]" whatever its count and
            // time.
            get { return String.Format("[{0}]", id); }
        }

        void Deserialize(AmfArray amf)
        {
			object __id;
            if(amf.AssociativeElements.TryGetValue("id", out __id))
            {
                id = Convert.ToInt32(__id);
            }
			object __count;
            if(amf.AssociativeElements.TryGetValue("count", out __count))
            {
                count = Convert.ToInt32(__count);
            }
			object __time;
            if(amf.AssociativeElements.TryGetValue("time", out __time))
            {
                time = Convert.ToInt32(__time);
            }
		}
	}
}
