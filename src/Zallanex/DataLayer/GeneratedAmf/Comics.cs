/*
 * Reads one comic row from an AMF associative array. Deserialize copies id and title, then decodes
 * the onComplete script tree in a try block, so a malformed tree is logged with the id and
 * onComplete is left unassigned. The ComicStripComics set starts empty and is not filled here.
 */
using System.Collections.Generic;
using System;

using Interlace.Amf;
using TalriTec.FancyAmf;

namespace Zallanex.DataLayer.GeneratedAmf
{
    public class Comics
    {
        public int id; // UID
        public string title;
		public Optional<JsTreeMethod> onComplete;
		public HashSet<ComicStrip> ComicStripComics = new HashSet<ComicStrip>();
		
		public Comics(AmfArray amf)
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
			if (amf.AssociativeElements.TryGetValue("onComplete", out buffer))
			{
				try
				{
					this.onComplete = (Optional<JsTreeMethod>)FancyAmf.DeserializeJsTreeMethod((AmfArray)buffer);
				}
				catch (Exception e)
				{
					Logger.AddRecord("["+this.id+"] Comics.onComplete: "+e.Message, Logger.LoggerLevel.ERROR);
				}
			}
        }
    }
}
