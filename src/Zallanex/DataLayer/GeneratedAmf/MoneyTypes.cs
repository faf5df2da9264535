/*
 * Builds a money-type record from an AMF associative array: an integer id and code, and eight
 * string fields read by key, each falling back to an empty string when absent. DisplayName uses
 * the integer code, so code 1 and title "Gold" show "[1] Gold". The ItemType and Stat references
 * stay null and PaymentPositionsMoneyType stays empty here; only the stat and itemType strings
 * come from the array.
 */
using System;
using System.Collections.Generic;
using TalriTec.FancyAmf;
using Interlace.Amf;

namespace Zallanex.DataLayer.GeneratedAmf
{
    public class MoneyTypes
    {
        public int id;
        public string title;
        /// <summary>
        /// code is read with Convert.ToInt32, so a string "3" in the array becomes 3, while a
        /// non-numeric string throws FormatException out of the constructor.
        /// </summary>
        public int code;
        public string label;
        public string stat;
        public string itemType;
        public string metric;
        public string ico;
        public string adminIcon;
        public string zendeskLabel;

        public ItemTypes ItemType;
        public Stats Stat;
        /// <summary>
        /// Starts empty and nothing in this class adds to it.
        /// </summary>
        public HashSet<PaymentPositions> PaymentPositionsMoneyType = new HashSet<PaymentPositions>();

        public MoneyTypes(AmfArray amf)
        {
            Deserialize(amf);
        }

        public string DisplayName
        {
            get { return String.Format("[{0}] {1}", code, title); }
        }

        /// <summary>
        /// Keys are looked up one by one with TryGetValue, so extra keys in the array are ignored
        /// and missing ones never throw.
        /// </summary>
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
                code = Convert.ToInt32(__code);
            }
			object __label;
            if(amf.AssociativeElements.TryGetValue("label", out __label))
            {
                label = Convert.ToString(__label);
            }
            else
            {
                label = String.Empty;
            }
			object __stat;
            if(amf.AssociativeElements.TryGetValue("stat", out __stat))
            {
                stat = Convert.ToString(__stat);
            }
            else
            {
                stat = String.Empty;
            }
			object __itemType;
            if(amf.AssociativeElements.TryGetValue("itemType", out __itemType))
            {
                itemType = Convert.ToString(__itemType);
            }
            else
            {
                itemType = String.Empty;
            }
			// The remaining string fields follow the same pattern: present values go through
			// Convert.ToString, and absent keys yield an empty string.
			object __metric;
            if(amf.AssociativeElements.TryGetValue("metric", out __metric))
            {
                metric = Convert.ToString(__metric);
            }
            else
            {
                metric = String.Empty;
            }
			object __ico;
            if(amf.AssociativeElements.TryGetValue("ico", out __ico))
            {
                ico = Convert.ToString(__ico);
            }
            else
            {
                ico = String.Empty;
            }
			object __adminIcon;
            if(amf.AssociativeElements.TryGetValue("adminIcon", out __adminIcon))
            {
                adminIcon = Convert.ToString(__adminIcon);
            }
            else
            {
                adminIcon = String.Empty;
            }
			object __zendeskLabel;
            if(amf.AssociativeElements.TryGetValue("zendeskLabel", out __zendeskLabel))
            {
                zendeskLabel = Convert.ToString(__zendeskLabel);
            }
            else
            {
                zendeskLabel = String.Empty;
            }
		}
	}
}
