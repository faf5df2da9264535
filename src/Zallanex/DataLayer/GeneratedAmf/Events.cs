/*
 * Builds an Events record from an AMF associative array, reading eight keys in field order with
 * Convert. When its key is absent, title or description falls back to empty, an int to 0 and
 * visibleForAll to false. Nothing is wrapped in a try, so an unconvertible value throws out of the
 * constructor. EventGroup is never assigned here.
 */
using System;
using Interlace.Amf;
using TalriTec.FancyAmf;

namespace Zallanex.DataLayer.GeneratedAmf
{
	public class Events
	{
		public int id;
		public string title;
		public int eventGroupId;
		public int minLevel;
		public int maxLevel;
		public bool visibleForAll;
		/// <summary>
		/// Convert.ToInt32 rounds a fractional AMF number to the nearest integer, with ties going
		/// to the even one, so 2.5 becomes 2.
		/// </summary>
		public int validity;
		public string description;

		public EventGroups EventGroup;

		public Events(AmfArray amf)
		{
			Deserialize(amf);
		}

		public string DisplayName
		{
			get
			{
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
			if (amf.AssociativeElements.TryGetValue("eventGroupId", out value))
			{
				this.eventGroupId = Convert.ToInt32(value);
			}
			if (amf.AssociativeElements.TryGetValue("minLevel", out value))
			{
				this.minLevel = Convert.ToInt32(value);
			}
			if (amf.AssociativeElements.TryGetValue("maxLevel", out value))
			{
				this.maxLevel = Convert.ToInt32(value);
			}
			if (amf.AssociativeElements.TryGetValue("visibleForAll", out value))
			{
				this.visibleForAll = Convert.ToBoolean(value);
			}
			if (amf.AssociativeElements.TryGetValue("validity", out value))
			{
				this.validity = Convert.ToInt32(value);
			}
			if (amf.AssociativeElements.TryGetValue("description", out value))
			{
				this.description = Convert.ToString(value);
			}
			else
			{
				this.description = string.Empty;
			}
		}
	}
}
