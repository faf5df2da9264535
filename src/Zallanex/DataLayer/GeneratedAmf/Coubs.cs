/*
 * Builds a Coubs record from an AMF associative array: the constructor calls Deserialize, which
 * reads each known key into its field. An absent key leaves an int at 0 and a string empty.
 * finishImpact is parsed as a tree method, and a failure there is only logged. CoubType and
 * HockeyVideosCoub are never filled by this class.
 */
using System;
using Interlace.Amf;
using TalriTec.FancyAmf;
using System.Collections.Generic;

namespace Zallanex.DataLayer.GeneratedAmf
{
	public class Coubs
	{
		public int id;
		public string title;
		public string file;
		public int coubTypeId;
		public Optional<JsTreeMethod> finishImpact;

		public CoubTypes CoubType;
		public HashSet<HockeyVideos> HockeyVideosCoub = new HashSet<HockeyVideos>();

		public Coubs(AmfArray amf)
		{
			Deserialize(amf);
		}

		public string DisplayName
		{
			get
			{
				// With id 12 and title "Goal" this yields "[12] Goal".
				return string.Format("[{0}] {1}", id, title);
			}
		}

		private void Deserialize(AmfArray amf)
		{
			object value;
			// Read first so the finishImpact error log can carry the id; Convert.ToInt32 throws on
			// a non-numeric string, and that exception leaves the constructor.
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
			if (amf.AssociativeElements.TryGetValue("file", out value))
			{
				this.file = Convert.ToString(value);
			}
			else
			{
				this.file = string.Empty;
			}
			if (amf.AssociativeElements.TryGetValue("coubTypeId", out value))
			{
				this.coubTypeId = Convert.ToInt32(value);
			}
			if (amf.AssociativeElements.TryGetValue("finishImpact", out value))
			{
				try
				{
					this.finishImpact = FancyAmf.DeserializeJsTreeMethod((AmfArray)value);
				}
				catch (Exception e)
				{
					Logger.AddRecord("[" + this.id + "] Coubs.finishImpact: " + e.Message, Logger.LoggerLevel.ERROR);
				}
			}
		}
	}
}
