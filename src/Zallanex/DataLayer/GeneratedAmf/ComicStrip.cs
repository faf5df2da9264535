/*
 * Reads one comic strip row from an AMF associative array. Deserialize copies the comicsId and
 * sequence numbers and four strings for text, picture, bundle and bundleName, setting each string
 * to empty when its key is absent. The Comics reference is not assigned here and stays null, so
 * after construction only comicsId links the strip to its comic.
 */
using System;

using Interlace.Amf;
using TalriTec.FancyAmf;

namespace Zallanex.DataLayer.GeneratedAmf
{
    public class ComicStrip
    {
        public int id; // UID
        public string title;
        public int comicsId;
        public int sequence;
        public string text;
        public string picture;
        public string bundle;
        public string bundleName;
		public Comics Comics;
		
		public ComicStrip(AmfArray amf)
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
			if (amf.AssociativeElements.TryGetValue("comicsId", out buffer))
				this.comicsId = Convert.ToInt32(buffer);
			// sequence is stored as read, and an absent key leaves 0. Nothing here orders strips
			// or checks for duplicate sequence numbers.
			if (amf.AssociativeElements.TryGetValue("sequence", out buffer))
				this.sequence = Convert.ToInt32(buffer);
			if (amf.AssociativeElements.TryGetValue("text", out buffer))
				this.text = Convert.ToString(buffer);
			else
				this.text = string.Empty;
			if (amf.AssociativeElements.TryGetValue("picture", out buffer))
				this.picture = Convert.ToString(buffer);
			else
				this.picture = string.Empty;
			if (amf.AssociativeElements.TryGetValue("bundle", out buffer))
				this.bundle = Convert.ToString(buffer);
			else
				this.bundle = string.Empty;
			if (amf.AssociativeElements.TryGetValue("bundleName", out buffer))
				this.bundleName = Convert.ToString(buffer);
			else
				this.bundleName = string.Empty;
        }
    }
}
