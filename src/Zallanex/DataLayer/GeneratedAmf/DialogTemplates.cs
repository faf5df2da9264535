/*
 * Reads a DialogTemplates record from an AMF associative array: id, title, a progressLevels map
 * from int to int, targetPoint and typeId. Missing keys leave ints at 0, title empty and
 * progressLevels null. Type and DialogsMinigame are never set here.
 */
using System;
using Interlace.Amf;
using TalriTec.FancyAmf;
using System.Collections.Generic;

namespace Zallanex.DataLayer.GeneratedAmf
{
	public class DialogTemplates
	{
		public int id;
		public string title;
		public Dictionary<int, int> progressLevels;
		public int targetPoint;
		public int typeId;

		public DialogTemplatesTypes Type;
		public HashSet<Dialogs> DialogsMinigame = new HashSet<Dialogs>();

		public DialogTemplates(AmfArray amf)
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
			if (amf.AssociativeElements.TryGetValue("progressLevels", out value))
			{
				// FancyAmf gets a fresh empty Dictionary<int, int> and the nested array, and its
				// result is stored; a non-array value throws and is not caught.
				this.progressLevels = FancyAmf.DeserializeDictionary<int, int>(new Dictionary<int, int>(), (AmfArray)value);
			}
			if (amf.AssociativeElements.TryGetValue("targetPoint", out value))
			{
				this.targetPoint = Convert.ToInt32(value);
			}
			if (amf.AssociativeElements.TryGetValue("typeId", out value))
			{
				this.typeId = Convert.ToInt32(value);
			}
		}
	}
}
