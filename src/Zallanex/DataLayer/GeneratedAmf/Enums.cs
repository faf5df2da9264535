/*
 * Holds a set of name-to-number lookup tables read from one AMF associative array. The constructor
 * calls Deserialize, which takes id and then, for each of nine keys, hands FancyAmf a new empty
 * Dictionary<string, int> with the nested AMF array and stores what it returns. An absent key
 * leaves its dictionary null. A value that is not an AmfArray throws InvalidCastException out of
 * the constructor, since none of these steps is guarded.
 */
using System;
using Interlace.Amf;
using TalriTec.FancyAmf;
using System.Collections.Generic;

namespace Zallanex.DataLayer.GeneratedAmf
{
	public class Enums
	{
		public int id;
		/// <summary>
		/// Maps names to int codes as delivered under the same key in the AMF data; null if the key
		/// was missing.
		/// </summary>
		public Dictionary<string, int> audioTypes;
		public Dictionary<string, int> bundleTypes;
		public Dictionary<string, int> contextGroups;
		public Dictionary<string, int> contextResolutions;
		public Dictionary<string, int> langs;
		public Dictionary<string, int> platforms;
		public Dictionary<string, int> sexes;
		public Dictionary<string, int> userAccess;
		public Dictionary<string, int> videoTypes;

		public Enums(AmfArray amf)
		{
			Deserialize(amf);
		}

		public string DisplayName
		{
			get
			{
				// Only the id is shown, e.g. "[1]", because the class has no title.
				return string.Format("[{0}]", id);
			}
		}

		private void Deserialize(AmfArray amf)
		{
			object value;
			if (amf.AssociativeElements.TryGetValue("id", out value))
			{
				this.id = Convert.ToInt32(value);
			}
			// Each table is read on its own: a missing "audioTypes" key does not stop the keys
			// after it from being read.
			if (amf.AssociativeElements.TryGetValue("audioTypes", out value))
			{
				this.audioTypes = FancyAmf.DeserializeDictionary<string, int>(new Dictionary<string, int>(), (AmfArray)value);
			}
			if (amf.AssociativeElements.TryGetValue("bundleTypes", out value))
			{
				this.bundleTypes = FancyAmf.DeserializeDictionary<string, int>(new Dictionary<string, int>(), (AmfArray)value);
			}
			if (amf.AssociativeElements.TryGetValue("contextGroups", out value))
			{
				this.contextGroups = FancyAmf.DeserializeDictionary<string, int>(new Dictionary<string, int>(), (AmfArray)value);
			}
			if (amf.AssociativeElements.TryGetValue("contextResolutions", out value))
			{
				this.contextResolutions = FancyAmf.DeserializeDictionary<string, int>(new Dictionary<string, int>(), (AmfArray)value);
			}
			if (amf.AssociativeElements.TryGetValue("langs", out value))
			{
				this.langs = FancyAmf.DeserializeDictionary<string, int>(new Dictionary<string, int>(), (AmfArray)value);
			}
			if (amf.AssociativeElements.TryGetValue("platforms", out value))
			{
				this.platforms = FancyAmf.DeserializeDictionary<string, int>(new Dictionary<string, int>(), (AmfArray)value);
			}
			if (amf.AssociativeElements.TryGetValue("sexes", out value))
			{
				this.sexes = FancyAmf.DeserializeDictionary<string, int>(new Dictionary<string, int>(), (AmfArray)value);
			}
			if (amf.AssociativeElements.TryGetValue("userAccess", out value))
			{
				this.userAccess = FancyAmf.DeserializeDictionary<string, int>(new Dictionary<string, int>(), (AmfArray)value);
			}
			if (amf.AssociativeElements.TryGetValue("videoTypes", out value))
			{
				this.videoTypes = FancyAmf.DeserializeDictionary<string, int>(new Dictionary<string, int>(), (AmfArray)value);
			}
		}
	}
}
