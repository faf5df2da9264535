/*
 * Builds a platform record from an AMF associative array. It reads an integer id and code, the
 * strings title, label, webClientPath and paymentProvider, and an int-to-int clientContext
 * dictionary from FancyAmf.DeserializeDictionary. DisplayName is keyed by code, so code 2 and
 * title "Web" give "[2] Web". Absent strings become empty strings and absent integers stay 0.
 */
using System;
using System.Collections.Generic;
using TalriTec.FancyAmf;
using Interlace.Amf;

namespace Zallanex.DataLayer.GeneratedAmf
{
    public class Platforms
    {
        public int id;
        public string title;
        public int code;
        public string label;
        public string webClientPath;

        /// <summary>
        /// Stays null when clientContext is absent. A new Dictionary is created for each record
        /// that has the key.
        /// </summary>
        public Dictionary<int, int> clientContext;
        public string paymentProvider;

        /// <summary>
        /// Starts empty and nothing in this class adds to it.
        /// </summary>
        public HashSet<PaymentPositions> PaymentPositionsPlatform = new HashSet<PaymentPositions>();

        public Platforms(AmfArray amf)
        {
            Deserialize(amf);
        }

        public string DisplayName
        {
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
			// code is an integer even though DisplayName shows it, and a string value that parses,
			// such as "2", still converts.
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
			object __webClientPath;
            if(amf.AssociativeElements.TryGetValue("webClientPath", out __webClientPath))
            {
                webClientPath = Convert.ToString(__webClientPath);
            }
            else
            {
                webClientPath = String.Empty;
            }
			// This cast to AmfArray has no try block, so a clientContext of any other type throws
			// InvalidCastException and the constructor fails before paymentProvider is read.
			object __clientContext;
            if(amf.AssociativeElements.TryGetValue("clientContext", out __clientContext))
            {
                clientContext = FancyAmf.DeserializeDictionary<int, int>(new Dictionary<int, int>(), (AmfArray)__clientContext);
            }
			object __paymentProvider;
            if(amf.AssociativeElements.TryGetValue("paymentProvider", out __paymentProvider))
            {
                paymentProvider = Convert.ToString(__paymentProvider);
            }
            else
            {
                paymentProvider = String.Empty;
            }
		}
	}
}
