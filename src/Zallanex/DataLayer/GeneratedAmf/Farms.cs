/*
 * Builds a Farms record from an AMF associative array: id and title, the ids farmTypeId and
 * roomVisualId, and a posX/posY pair. An absent int stays 0 and an absent title becomes empty.
 * FarmType and RoomVisual are never assigned by this class.
 */
using System;
using Interlace.Amf;
using TalriTec.FancyAmf;

namespace Zallanex.DataLayer.GeneratedAmf
{
	public class Farms
	{
		public int id;
		public string title;
		public int farmTypeId;
		public int roomVisualId;
		public int posX;
		public int posY;

		public FarmTypes FarmType;
		public RoomVisuals RoomVisual;

		public Farms(AmfArray amf)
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
			if (amf.AssociativeElements.TryGetValue("farmTypeId", out value))
			{
				this.farmTypeId = Convert.ToInt32(value);
			}
			if (amf.AssociativeElements.TryGetValue("roomVisualId", out value))
			{
				this.roomVisualId = Convert.ToInt32(value);
			}
			// Positions go through Convert.ToInt32, so an AMF double such as 10.6 is rounded to
			// 11, not truncated.
			if (amf.AssociativeElements.TryGetValue("posX", out value))
			{
				this.posX = Convert.ToInt32(value);
			}
			if (amf.AssociativeElements.TryGetValue("posY", out value))
			{
				this.posY = Convert.ToInt32(value);
			}
		}
	}
}
