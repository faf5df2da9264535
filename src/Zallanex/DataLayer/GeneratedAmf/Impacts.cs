/*
 * Builds an impact record from an AMF associative array. id and title are read as plain values,
 * and the impact value is passed to FancyAmf.DeserializeJsTreeMethod. A failure in that step is
 * logged instead of thrown, so construction still completes.
 */
using System;
using TalriTec.FancyAmf;
using Interlace.Amf;

namespace Zallanex.DataLayer.GeneratedAmf
{
    public class Impacts
    {
        public int id;
        public string title;

        public Optional<JsTreeMethod> impact;

        public Impacts(AmfArray amf)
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
			// id is read before this block so the error log can name the record; a missing id logs
			// as "[0]". A value that is not an AmfArray fails the cast, lands in the catch and
			// leaves impact at its default.
			object __impact;
            if(amf.AssociativeElements.TryGetValue("impact", out __impact))
            {
            try{
                impact = FancyAmf.DeserializeJsTreeMethod((AmfArray)__impact);
			    }
				catch(Exception e)
				{
					Logger.AddRecord("[" + id + "] Impacts.impact: " + e.Message, Logger.LoggerLevel.ERROR);
				}
            }
		}
	}
}
