/*
 * Reads a TelbezoScheduler record (id, title, number, time) from an AMF associative array; absent
 * ints stay 0 and an absent title becomes empty.
 */
using System;
using Interlace.Amf;
using TalriTec.FancyAmf;

namespace Zallanex.DataLayer.GeneratedAmf
{
	public class TelbezoScheduler
	{
		public int id;
		public string title;
		public int number;
		public int time;

		public TelbezoScheduler(AmfArray amf)
		{
			Deserialize(amf);
		}

		public string DisplayName
		{
			get
			{
				// E.g. id 4 and title "Evening" give "[4] Evening".
				return string.Format("[{0}] {1}", id, title);
			}
		}

		private void Deserialize(AmfArray amf)
		{
			object value;
			if (amf.AssociativeElements.TryGetValue("id", out value))
			{
				this.id = Convert.ToInt32(value);
			}
			if (amf.AssociativeElements.TryGetValue("title", out value))
			{
				this.title = Convert.ToString(value);
			}
			else
			{
				this.title = string.Empty;
			}
			if (amf.AssociativeElements.TryGetValue("number", out value))
			{
				this.number = Convert.ToInt32(value);
			}
			if (amf.AssociativeElements.TryGetValue("time", out value))
			{
				// Stored as a plain int, with no unit or range check.
				this.time = Convert.ToInt32(value);
			}
		}
	}
}
