/*
 * Reads a FarmTypes record from an AMF associative array: id, title, cooldown and an impact tree
 * method. Absent keys give 0 or empty. A failure while parsing impact is caught and logged with
 * the id, so impact is not assigned but the record is still built. FarmsFarmType starts empty and
 * is not filled here.
 */
using System;
using Interlace.Amf;
using TalriTec.FancyAmf;
using System.Collections.Generic;

namespace Zallanex.DataLayer.GeneratedAmf
{
	public class FarmTypes
	{
		public int id;
		public string title;
		public int cooldown;
		public Optional<JsTreeMethod> impact;
		public HashSet<Farms> FarmsFarmType = new HashSet<Farms>();

		public FarmTypes(AmfArray amf)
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
			// Read first so the impact error message shows the right id.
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
			if (amf.AssociativeElements.TryGetValue("cooldown", out value))
			{
				this.cooldown = Convert.ToInt32(value);
			}
			if (amf.AssociativeElements.TryGetValue("impact", out value))
			{
				try
				{
					this.impact = FancyAmf.DeserializeJsTreeMethod((AmfArray)value);
				}
				catch (Exception e)
				{
					Logger.AddRecord("[" + this.id + "] FarmTypes.impact: " + e.Message, Logger.LoggerLevel.ERROR);
				}
			}
		}
	}
}
