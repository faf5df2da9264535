/*
 * Builds a payment-position record from an AMF associative array. It reads a bundle id string,
 * integer platform, money type, amount and order, a double price, a background image string, and
 * an impact parsed by FancyAmf.DeserializeJsTreeMethod. The platform and moneyType integers are
 * stored as read, while the Platform and MoneyType references are not set here and stay null after
 * construction.
 */
using System;
using TalriTec.FancyAmf;
using Interlace.Amf;

namespace Zallanex.DataLayer.GeneratedAmf
{
    public class PaymentPositions
    {
        public int id;
        public string bundleId;
        public int platform;
        /// <summary>
        /// price is a double, so 4.99 stays 4.99. amount goes through Convert.ToInt32, so a value
        /// of 2.5 would become 2.
        /// </summary>
        public double price;
        public int moneyType;
        public int amount;
        public string imageBg;
        public Optional<JsTreeMethod> impact;
        public int order;

        public MoneyTypes MoneyType;
        public Platforms Platform;

        public PaymentPositions(AmfArray amf)
        {
            Deserialize(amf);
        }

        public string DisplayName
        {
            // Shows only the id, so id 8 gives "[8]".
            get { return String.Format("[{0}]", id); }
        }

        void Deserialize(AmfArray amf)
        {
			object __id;
            if(amf.AssociativeElements.TryGetValue("id", out __id))
            {
                id = Convert.ToInt32(__id);
            }
			object __bundleId;
            if(amf.AssociativeElements.TryGetValue("bundleId", out __bundleId))
            {
                bundleId = Convert.ToString(__bundleId);
            }
            else
            {
                bundleId = String.Empty;
            }
			object __platform;
            if(amf.AssociativeElements.TryGetValue("platform", out __platform))
            {
                platform = Convert.ToInt32(__platform);
            }
			object __price;
            if(amf.AssociativeElements.TryGetValue("price", out __price))
            {
                price = Convert.ToDouble(__price);
            }
			object __moneyType;
            if(amf.AssociativeElements.TryGetValue("moneyType", out __moneyType))
            {
                moneyType = Convert.ToInt32(__moneyType);
            }
			object __amount;
            if(amf.AssociativeElements.TryGetValue("amount", out __amount))
            {
                amount = Convert.ToInt32(__amount);
            }
			object __imageBg;
            if(amf.AssociativeElements.TryGetValue("imageBg", out __imageBg))
            {
                imageBg = Convert.ToString(__imageBg);
            }
            else
            {
                imageBg = String.Empty;
            }
			// A bad impact value is caught and logged with the id, so order, which comes after it,
			// is still read.
			object __impact;
            if(amf.AssociativeElements.TryGetValue("impact", out __impact))
            {
            try{
                impact = FancyAmf.DeserializeJsTreeMethod((AmfArray)__impact);
			    }
				catch(Exception e)
				{
					Logger.AddRecord("[" + id + "] PaymentPositions.impact: " + e.Message, Logger.LoggerLevel.ERROR);
				}
            }
			// An absent order leaves 0, so records that lack it all share the same order value.
			object __order;
            if(amf.AssociativeElements.TryGetValue("order", out __order))
            {
                order = Convert.ToInt32(__order);
            }
		}
	}
}
