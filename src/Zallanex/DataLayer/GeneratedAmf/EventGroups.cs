/*
 * Reads an EventGroups record (id, title, minLevel, maxLevel) from an AMF associative array.
 * Absent ints stay 0 and an absent title becomes empty. Nothing checks minLevel against maxLevel,
 * and EventsEventGroup starts empty and is not filled here.
 */
using System;
using Interlace.Amf;
using TalriTec.FancyAmf;
using System.Collections.Generic;

namespace Zallanex.DataLayer.GeneratedAmf
{
	public class EventGroups
	{
		public int id;
		public string title;
		public int minLevel;
		public int maxLevel;
		public HashSet<Events> EventsEventGroup = new HashSet<Events>();

		public EventGroups(AmfArray amf)
		{
			Deserialize(amf);
		}

		public string DisplayName
		{
			get
			{
				// E.g. id 3 and title "Spring" give "[3] Spring".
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
			if (amf.AssociativeElements.TryGetValue("minLevel", out value))
			{
				this.minLevel = Convert.ToInt32(value);
			}
			if (amf.AssociativeElements.TryGetValue("maxLevel", out value))
			{
				this.maxLevel = Convert.ToInt32(value);
			}
		}
	}
}
