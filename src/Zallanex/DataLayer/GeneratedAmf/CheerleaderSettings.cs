/*
 * Reads one cheerleader settings row from an AMF associative array. The constructor calls
 * Deserialize, which copies a time, a click cap, a base speed, three tiers of multiplier, price
 * and speed, and a completion point into public fields. Absent keys leave their field at 0 or 0.0,
 * and only title falls back to an empty string. A value that Convert cannot turn into a number
 * throws out of the constructor.
 */
using System.Collections.Generic;
using System;

using Interlace.Amf;
using TalriTec.FancyAmf;

namespace Zallanex.DataLayer.GeneratedAmf
{
    public class CheerleaderSettings
    {
        public int id; // UID
        public string title;
        public int time;
        public int maxClick;
        public double speed;
        public int mult1;
        public int mult1Price;
        public double mult1Speed;
        public int mult2;
        public int mult2Price;
        public double mult2Speed;
        public int mult3;
        public int mult3Price;
        public double mult3Speed;
        public int completePoint;
		/// <summary>
		/// Deserialize leaves this set empty, and nothing in this class adds to it.
		/// </summary>
		public HashSet<MatchTemplates> MatchTemplatesCheerleaderSettings = new HashSet<MatchTemplates>();
		
		public CheerleaderSettings(AmfArray amf)
        {
			Deserialize(amf);
        }
		
		public string DisplayName
		{
			get
			{	
				return string.Format("[{0}] {1}",id,title);
			}
		}

        private void Deserialize(AmfArray amf)
        {
            object buffer;
			
			if (amf.AssociativeElements.TryGetValue("id", out buffer))
				this.id = Convert.ToInt32(buffer);
			if (amf.AssociativeElements.TryGetValue("title", out buffer))
				this.title = Convert.ToString(buffer);
			else
				this.title = string.Empty;
			if (amf.AssociativeElements.TryGetValue("time", out buffer))
				this.time = Convert.ToInt32(buffer);
			if (amf.AssociativeElements.TryGetValue("maxClick", out buffer))
				this.maxClick = Convert.ToInt32(buffer);
			if (amf.AssociativeElements.TryGetValue("speed", out buffer))
				this.speed = Convert.ToDouble(buffer);
			// The three tiers are read independently, so a row can carry mult1 without mult2 or
			// mult3, which then stay 0.
			if (amf.AssociativeElements.TryGetValue("mult1", out buffer))
				this.mult1 = Convert.ToInt32(buffer);
			if (amf.AssociativeElements.TryGetValue("mult1Price", out buffer))
				this.mult1Price = Convert.ToInt32(buffer);
			if (amf.AssociativeElements.TryGetValue("mult1Speed", out buffer))
				this.mult1Speed = Convert.ToDouble(buffer);
			if (amf.AssociativeElements.TryGetValue("mult2", out buffer))
				this.mult2 = Convert.ToInt32(buffer);
			if (amf.AssociativeElements.TryGetValue("mult2Price", out buffer))
				this.mult2Price = Convert.ToInt32(buffer);
			if (amf.AssociativeElements.TryGetValue("mult2Speed", out buffer))
				this.mult2Speed = Convert.ToDouble(buffer);
			if (amf.AssociativeElements.TryGetValue("mult3", out buffer))
				this.mult3 = Convert.ToInt32(buffer);
			if (amf.AssociativeElements.TryGetValue("mult3Price", out buffer))
				this.mult3Price = Convert.ToInt32(buffer);
			if (amf.AssociativeElements.TryGetValue("mult3Speed", out buffer))
				this.mult3Speed = Convert.ToDouble(buffer);
			if (amf.AssociativeElements.TryGetValue("completePoint", out buffer))
				this.completePoint = Convert.ToInt32(buffer);
        }
    }
}
