/*
 * Reads a DialogTemplatesTypes record (id, code, title) from an AMF associative array. Absent
 * strings become empty and an absent id stays 0. The DialogTemplatesType set starts empty and is
 * never filled here.
 */
using System;
using Interlace.Amf;
using TalriTec.FancyAmf;
using System.Collections.Generic;

namespace Zallanex.DataLayer.GeneratedAmf
{
	public class DialogTemplatesTypes
	{
		public int id;
		public string code;
		public string title;
		public HashSet<DialogTemplates> DialogTemplatesType = new HashSet<DialogTemplates>();

		public DialogTemplatesTypes(AmfArray amf)
		{
			Deserialize(amf);
		}

		public string DisplayName
		{
			get
			{
				// Labels by code instead of id, e.g. code "A1" and title "Main" give "[A1] Main".
				return string.Format("[{0}] {1}", code, title);
			}
		}

		private void Deserialize(AmfArray amf)
		{
			object value;
			if (amf.AssociativeElements.TryGetValue("id", out value))
			{
				this.id = Convert.ToInt32(value);
			}
			if (amf.AssociativeElements.TryGetValue("code", out value))
			{
				this.code = Convert.ToString(value);
			}
			else
			{
				this.code = string.Empty;
			}
			if (amf.AssociativeElements.TryGetValue("title", out value))
			{
				this.title = Convert.ToString(value);
			}
			else
			{
				this.title = string.Empty;
			}
		}
	}
}
