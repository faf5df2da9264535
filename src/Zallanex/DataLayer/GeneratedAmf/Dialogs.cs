/*
 * Builds a Dialogs record from an AMF associative array. Deserialize reads id, then title (empty
 * if absent), then initImpact, then minigame. initImpact is parsed as a tree method whose error is
 * logged with the id instead of being thrown. Minigame and DialogNpcPhrasesDialog are never
 * assigned by this class.
 */
using System;
using Interlace.Amf;
using TalriTec.FancyAmf;
using System.Collections.Generic;

namespace Zallanex.DataLayer.GeneratedAmf
{
	public class Dialogs
	{
		public int id;
		public string title;
		public Optional<JsTreeMethod> initImpact;
		public int minigame;

		public DialogTemplates Minigame;
		public HashSet<DialogNpcPhrases> DialogNpcPhrasesDialog = new HashSet<DialogNpcPhrases>();

		public Dialogs(AmfArray amf)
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
			if (amf.AssociativeElements.TryGetValue("initImpact", out value))
			{
				try
				{
					this.initImpact = FancyAmf.DeserializeJsTreeMethod((AmfArray)value);
				}
				catch (Exception e)
				{
					Logger.AddRecord("[" + this.id + "] Dialogs.initImpact: " + e.Message, Logger.LoggerLevel.ERROR);
				}
			}
			if (amf.AssociativeElements.TryGetValue("minigame", out value))
			{
				// Stays 0 when the key is absent, and Deserialize does not tell that apart from a
				// real 0.
				this.minigame = Convert.ToInt32(value);
			}
		}
	}
}
