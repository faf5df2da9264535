/*
 * Reads one colour row from an AMF associative array. Deserialize copies id and the title and
 * color strings, setting either string to empty when its key is absent.
 */
using System;

using Interlace.Amf;
using TalriTec.FancyAmf;

namespace Zallanex.DataLayer.GeneratedAmf
{
    public class Colors
    {
        public int id; // UID
        public string title;
        public string color;
		
		public Colors(AmfArray amf)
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
			// color is kept as the raw string from the array; nothing here parses it.
			if (amf.AssociativeElements.TryGetValue("color", out buffer))
				this.color = Convert.ToString(buffer);
			else
				this.color = string.Empty;
        }
    }
}
