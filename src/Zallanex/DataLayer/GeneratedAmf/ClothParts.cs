/*
 * Reads one cloth part row from an AMF associative array through Deserialize, which stores the
 * clothId and skeletonSlotId numbers, a texture name and a hideSkinSlot flag. The Cloth and
 * SkeletonSlot references are not set here and stay null.
 */
using System;

using Interlace.Amf;
using TalriTec.FancyAmf;

namespace Zallanex.DataLayer.GeneratedAmf
{
    public class ClothParts
    {
        public int id; // UID
        public string title;
        public int clothId;
        public int skeletonSlotId;
        public string texture;
        public bool hideSkinSlot;
		public Clothes Cloth;
		public SkeletonSlots SkeletonSlot;
		
		public ClothParts(AmfArray amf)
        {
			Deserialize(amf);
        }
		
		public string DisplayName
		{
			get
			{	
				return string.Format("[{0}] {1}",id,title);
			}
		}

        private void Deserialize(AmfArray amf)
        {
            object buffer;
			
			if (amf.AssociativeElements.TryGetValue("id", out buffer))
				this.id = Convert.ToInt32(buffer);
			if (amf.AssociativeElements.TryGetValue("title", out buffer))
				this.title = Convert.ToString(buffer);
			else
				this.title = string.Empty;
			if (amf.AssociativeElements.TryGetValue("clothId", out buffer))
				this.clothId = Convert.ToInt32(buffer);
			if (amf.AssociativeElements.TryGetValue("skeletonSlotId", out buffer))
				this.skeletonSlotId = Convert.ToInt32(buffer);
			if (amf.AssociativeElements.TryGetValue("texture", out buffer))
				this.texture = Convert.ToString(buffer);
			else
				this.texture = string.Empty;
			// Convert.ToBoolean gives false for zero and true for any other number, accepts the
			// strings "True" and "False", and throws on other strings. An absent key leaves the
			// flag false.
			if (amf.AssociativeElements.TryGetValue("hideSkinSlot", out buffer))
				this.hideSkinSlot = Convert.ToBoolean(buffer);
        }
    }
}
