/*
 * Builds a DialogNpcPhrases record from an AMF associative array by reading named keys into public
 * fields in declaration order. A missing key leaves its int at 0 and showBack at false, and sets
 * title or script to empty. nextPhrase is parsed as a tree method inside a try, so a bad value is
 * logged instead of stopping the rest. Actor, Dialog, EmoteType and the answers set are never
 * populated here.
 */
using System;
using Interlace.Amf;
using TalriTec.FancyAmf;
using System.Collections.Generic;

namespace Zallanex.DataLayer.GeneratedAmf
{
	public class DialogNpcPhrases
	{
		public int id;
		public string title;
		public int dialog;
		public int actorId;
		public int emoteTypeCode;
		public int level;
		public string script;
		public Optional<JsTreeMethod> nextPhrase;
		public bool showBack;

		public Actors Actor;
		public Dialogs Dialog;
		public ActorEmoteTypes EmoteType;
		/// <summary>
		/// Created empty with each instance, so it is not null even though Deserialize never adds
		/// to it.
		/// </summary>
		public HashSet<DialogAnswers> DialogAnswersDialogPhrase = new HashSet<DialogAnswers>();

		public DialogNpcPhrases(AmfArray amf)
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
			if (amf.AssociativeElements.TryGetValue("dialog", out value))
			{
				this.dialog = Convert.ToInt32(value);
			}
			if (amf.AssociativeElements.TryGetValue("actorId", out value))
			{
				this.actorId = Convert.ToInt32(value);
			}
			if (amf.AssociativeElements.TryGetValue("emoteTypeCode", out value))
			{
				this.emoteTypeCode = Convert.ToInt32(value);
			}
			if (amf.AssociativeElements.TryGetValue("level", out value))
			{
				this.level = Convert.ToInt32(value);
			}
			if (amf.AssociativeElements.TryGetValue("script", out value))
			{
				this.script = Convert.ToString(value);
			}
			else
			{
				this.script = string.Empty;
			}
			if (amf.AssociativeElements.TryGetValue("nextPhrase", out value))
			{
				try
				{
					this.nextPhrase = FancyAmf.DeserializeJsTreeMethod((AmfArray)value);
				}
				catch (Exception e)
				{
					Logger.AddRecord("[" + this.id + "] DialogNpcPhrases.nextPhrase: " + e.Message, Logger.LoggerLevel.ERROR);
				}
			}
			if (amf.AssociativeElements.TryGetValue("showBack", out value))
			{
				// Convert.ToBoolean takes an AMF boolean directly and also the strings
				// "true"/"false"; a missing key leaves false.
				this.showBack = Convert.ToBoolean(value);
			}
		}
	}
}
