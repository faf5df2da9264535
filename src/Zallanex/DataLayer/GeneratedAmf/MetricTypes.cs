/*
 * Builds a metric-type record from an AMF associative array: id, title and code, plus five boolean
 * flags cnt, avg, inOut, avgIn and total. Each flag is read on its own and stays false when its
 * key is absent, so any combination can result. DisplayName is keyed by the string code, and a
 * missing code or title becomes an empty string.
 */
using System;
using System.Collections.Generic;
using TalriTec.FancyAmf;
using Interlace.Amf;

namespace Zallanex.DataLayer.GeneratedAmf
{
    public class MetricTypes
    {
        public int id;
        public string title;
        public string code;
        public bool cnt;
        public bool avg;
        public bool inOut;
        public bool avgIn;
        public bool total;
        /// <summary>
        /// Starts empty and nothing in this class adds to it.
        /// </summary>
        public HashSet<Actors> ActorsMetrics = new HashSet<Actors>();

        public MetricTypes(AmfArray amf)
        {
            Deserialize(amf);
        }

        public string DisplayName
        {
            // With code "m1" and title "Logins" this returns "[m1] Logins". With code absent it
            // returns "[] Logins".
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
			object __cnt;
            if(amf.AssociativeElements.TryGetValue("cnt", out __cnt))
            {
                // Convert.ToBoolean maps any nonzero number to true, so a value of 2 still sets
                // the flag.
                cnt = Convert.ToBoolean(__cnt);
            }
			object __avg;
            if(amf.AssociativeElements.TryGetValue("avg", out __avg))
            {
                avg = Convert.ToBoolean(__avg);
            }
			object __inOut;
            if(amf.AssociativeElements.TryGetValue("inOut", out __inOut))
            {
                inOut = Convert.ToBoolean(__inOut);
            }
			object __avgIn;
            if(amf.AssociativeElements.TryGetValue("avgIn", out __avgIn))
            {
                avgIn = Convert.ToBoolean(__avgIn);
            }
			object __total;
            if(amf.AssociativeElements.TryGetValue("total", out __total))
            {
                total = Convert.ToBoolean(__total);
            }
		}
	}
}
