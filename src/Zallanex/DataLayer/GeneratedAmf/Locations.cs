/*
 * Builds a location record from an AMF associative array. It reads a map id, a title offset and an
 * enter price as numbers, a stat id and gameObject as strings, and an impact parsed by
 * FancyAmf.DeserializeJsTreeMethod. Deserialize reads id first so that an impact error log can
 * name the record. EnterPriceStat and Map stay null and RoomsLocation stays empty here; only their
 * key fields mapId and enterPriceStatId come from the array.
 */
using System;
using System.Collections.Generic;
using TalriTec.FancyAmf;
using Interlace.Amf;

namespace Zallanex.DataLayer.GeneratedAmf
{
    public class Locations
    {
        public int id;
        public string title;
        public int mapId;
        public double mapTitleOffset;
        public double enterPrice;
        public string enterPriceStatId;

        public Optional<JsTreeMethod> impact;
        public string gameObject;

        public Stats EnterPriceStat;
        public Maps Map;
        public HashSet<Rooms> RoomsLocation = new HashSet<Rooms>();

        public Locations(AmfArray amf)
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
			object __mapId;
            if(amf.AssociativeElements.TryGetValue("mapId", out __mapId))
            {
                mapId = Convert.ToInt32(__mapId);
            }
			object __mapTitleOffset;
            if(amf.AssociativeElements.TryGetValue("mapTitleOffset", out __mapTitleOffset))
            {
                mapTitleOffset = Convert.ToDouble(__mapTitleOffset);
            }
			object __enterPrice;
            if(amf.AssociativeElements.TryGetValue("enterPrice", out __enterPrice))
            {
                enterPrice = Convert.ToDouble(__enterPrice);
            }
			object __enterPriceStatId;
            if(amf.AssociativeElements.TryGetValue("enterPriceStatId", out __enterPriceStatId))
            {
                enterPriceStatId = Convert.ToString(__enterPriceStatId);
            }
            else
            {
                enterPriceStatId = String.Empty;
            }
			// A failure in parsing impact is logged at ERROR level with the id, and the rest of
			// Deserialize still runs, so gameObject is read even when impact is bad.
			object __impact;
            if(amf.AssociativeElements.TryGetValue("impact", out __impact))
            {
            try{
                impact = FancyAmf.DeserializeJsTreeMethod((AmfArray)__impact);
			    }
				catch(Exception e)
				{
					Logger.AddRecord("[" + id + "] Locations.impact: " + e.Message, Logger.LoggerLevel.ERROR);
				}
            }
			object __gameObject;
            if(amf.AssociativeElements.TryGetValue("gameObject", out __gameObject))
            {
                gameObject = Convert.ToString(__gameObject);
            }
            else
            {
                gameObject = String.Empty;
            }
		}
	}
}
