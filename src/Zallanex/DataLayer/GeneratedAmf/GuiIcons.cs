/*
 * Row of the GUI icon table, marked Serializable and built from an AMF associative array.
 * Deserialize reads id, the icon group code, image, title and code; missing strings become empty
 * and a missing id stays 0. The IconGroup reference and the relation sets are not filled here.
 */
using System;
using System.Collections.Generic;
using Interlace.Amf;

namespace Zallanex.DataLayer.GeneratedAmf
{
	[Serializable]
	public class GuiIcons
		{
		/// <summary>
		/// Unlike the readonly constants in the other type tables, Talk is a plain static field and
		/// can be reassigned.
		/// </summary>
		public static String Talk = "talk";
		public int id;
		/// <summary>
		/// Group code as text, read separately from the IconGroup reference, which Deserialize
		/// leaves null.
		/// </summary>
		public string iconGroupCode;
		public string image;
		public string title;
		public string code;
		public GuiIconGroups IconGroup;
		public HashSet<StatIcons> StatIconsDialogIcon = new HashSet<StatIcons> ();
		public HashSet<StatIcons> StatIconsGuiIcon = new HashSet<StatIcons> ();
		public HashSet<DialogAnswers> DialogAnswersIcon = new HashSet<DialogAnswers> ();
		public HashSet<PhoneApps> PhoneAppsIcon = new HashSet<PhoneApps> ();
		public HashSet<Works> WorksIcon = new HashSet<Works> ();
		public HashSet<Quests> QuestsIcon = new HashSet<Quests> ();
		public HashSet<StatIcons> StatIconsMinigameLargeIcon = new HashSet<StatIcons> ();
		public HashSet<StatIcons> StatIconsMinigameSmallIcon = new HashSet<StatIcons> ();
		public HashSet<StarTypes> StarTypesPicture = new HashSet<StarTypes> ();
		public HashSet<TalkTypes> TalkTypesPicture = new HashSet<TalkTypes> ();
		public HashSet<StatIcons> StatIconsShopIcon = new HashSet<StatIcons> ();
		public HashSet<StatIcons> StatIconsWorldIcon = new HashSet<StatIcons> ();

		

		public GuiIcons (AmfArray amf)
			{
			Deserialize (amf);
			}


			public String DisplayName
			{
			// Uses the string code: code "talk" and title "Chat" give "[talk] Chat".
			get { return string.Format ("[{0}] {1}", code, title); }
			}

		private void Deserialize (AmfArray amf)
			{
			object valueId;
			object valueIconGroupCode;
			object valueImage;
			object valueTitle;
			object valueCode;

			if (amf.AssociativeElements.TryGetValue ("id", out valueId))
				id = Convert.ToInt32 (valueId);

			if (amf.AssociativeElements.TryGetValue ("iconGroupCode", out valueIconGroupCode))
				iconGroupCode = Convert.ToString (valueIconGroupCode);
			else
				iconGroupCode = string.Empty;

			// Image is kept as whatever string the AMF holds; a missing key gives an empty string.
			if (amf.AssociativeElements.TryGetValue ("image", out valueImage))
				image = Convert.ToString (valueImage);
			else
				image = string.Empty;

			if (amf.AssociativeElements.TryGetValue ("title", out valueTitle))
				title = Convert.ToString (valueTitle);
			else
				title = string.Empty;

			if (amf.AssociativeElements.TryGetValue ("code", out valueCode))
				code = Convert.ToString (valueCode);
			else
				code = string.Empty;
			}
		}
	}
