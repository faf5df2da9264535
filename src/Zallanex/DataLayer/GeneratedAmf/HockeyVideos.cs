/*
 * Builds a video record from an AMF associative array, reading its id, the numeric id of a linked
 * record and a situation code string.
 */
using System;
using TalriTec.FancyAmf;
using Interlace.Amf;

namespace Zallanex.DataLayer.GeneratedAmf
{
    public class HockeyVideos
    {
        public int id;
        public int coubId;
        public string hockeySituationCode;
        /// <summary>
        /// Deserialize does not assign these two references, so they stay null after construction.
        /// Only the raw key fields above are filled from the array.
        /// </summary>
        public Coubs Coub;
        public HockeySituations HockeySituation;

        public HockeyVideos(AmfArray amf)
        {
            Deserialize(amf);
        }

        public string DisplayName
        {
            get { return String.Format("[{0}]", id); }
        }

        void Deserialize(AmfArray amf)
        {
			object __id;
            if(amf.AssociativeElements.TryGetValue("id", out __id))
            {
                id = Convert.ToInt32(__id);
            }
			object __coubId;
            if(amf.AssociativeElements.TryGetValue("coubId", out __coubId))
            {
                coubId = Convert.ToInt32(__coubId);
            }
			object __hockeySituationCode;
            if(amf.AssociativeElements.TryGetValue("hockeySituationCode", out __hockeySituationCode))
            {
                hockeySituationCode = Convert.ToString(__hockeySituationCode);
            }
            else
            {
                // An absent code becomes an empty string rather than null, so comparisons against
                // it need no null check.
                hockeySituationCode = String.Empty;
            }
		}
	}
}
