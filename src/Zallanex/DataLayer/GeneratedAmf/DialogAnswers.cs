/*
 * Turns one AMF associative array into a DialogAnswers record: the constructor calls Deserialize,
 * which looks up each key by name and converts it to the field's type. Absent keys leave ints at
 * 0, strings empty and answerCost null. Parsing the impact tree method is the only step wrapped in
 * a try, so its failure is logged with the id and the remaining keys are still read. DialogPhrase,
 * EmoteType and Icon are never assigned here.
 */
using System;
using Interlace.Amf;
using TalriTec.FancyAmf;
using System.Collections.Generic;

namespace Zallanex.DataLayer.GeneratedAmf
{
	public class DialogAnswers
	{
		public int id;
		public int dialogPhrase;
		public int emoteTypeCode;
		public string shortScript;
		public string script;
		public string title;
		public Optional<JsTreeMethod> impact;
		public int icon;
		/// <summary>
		/// Null when the "answerCost" key is absent, so readers must check it before use.
		/// </summary>
		public Dictionary<string, int> answerCost;
		public int points;

		public DialogNpcPhrases DialogPhrase;
		public ActorEmoteTypes EmoteType;
		public GuiIcons Icon;

		public DialogAnswers(AmfArray amf)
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
			// Must come before impact is parsed, because the error log line embeds this.id; if the
			// key is absent the log shows [0].
			if (amf.AssociativeElements.TryGetValue("id", out value))
			{
				this.id = Convert.ToInt32(value);
			}
			if (amf.AssociativeElements.TryGetValue("dialogPhrase", out value))
			{
				this.dialogPhrase = Convert.ToInt32(value);
			}
			if (amf.AssociativeElements.TryGetValue("emoteTypeCode", out value))
			{
				this.emoteTypeCode = Convert.ToInt32(value);
			}
			if (amf.AssociativeElements.TryGetValue("shortScript", out value))
			{
				this.shortScript = Convert.ToString(value);
			}
			else
			{
				this.shortScript = string.Empty;
			}
			if (amf.AssociativeElements.TryGetValue("script", out value))
			{
				this.script = Convert.ToString(value);
			}
			else
			{
				this.script = string.Empty;
			}
			if (amf.AssociativeElements.TryGetValue("title", out value))
			{
				this.title = Convert.ToString(value);
			}
			else
			{
				this.title = string.Empty;
			}
			if (amf.AssociativeElements.TryGetValue("impact", out value))
			{
				try
				{
					this.impact = FancyAmf.DeserializeJsTreeMethod((AmfArray)value);
				}
				catch (Exception e)
				{
					Logger.AddRecord("[" + this.id + "] DialogAnswers.impact: " + e.Message, Logger.LoggerLevel.ERROR);
				}
			}
			if (amf.AssociativeElements.TryGetValue("icon", out value))
			{
				this.icon = Convert.ToInt32(value);
			}
			if (amf.AssociativeElements.TryGetValue("answerCost", out value))
			{
				// The cast throws InvalidCastException if the value is not an AmfArray, and that
				// exception is not caught.
				this.answerCost = FancyAmf.DeserializeDictionary<string, int>(new Dictionary<string, int>(), (AmfArray)value);
			}
			if (amf.AssociativeElements.TryGetValue("points", out value))
			{
				this.points = Convert.ToInt32(value);
			}
		}
	}
}
