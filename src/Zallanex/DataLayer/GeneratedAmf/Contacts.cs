/*
 * Reads one contact row from an AMF associative array. Deserialize copies the title, avatar and
 * avatarBundle strings, decodes the visible and action script trees, and reads an order number.
 * Each tree sits in its own try block, so a bad tree is logged against the id and skipped, and
 * order is still read afterwards. An order value that Convert cannot make into an integer,
 * however, throws out of the constructor.
 */
using System;

using Interlace.Amf;
using TalriTec.FancyAmf;

namespace Zallanex.DataLayer.GeneratedAmf
{
    public class Contacts
    {
        public int id; // UID
        public string title;
        public string avatar;
        public string avatarBundle;
		public Optional<JsTreeMethod> visible;
		public Optional<JsTreeMethod> action;
        public int order;
		
		public Contacts(AmfArray amf)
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
			if (amf.AssociativeElements.TryGetValue("avatar", out buffer))
				this.avatar = Convert.ToString(buffer);
			else
				this.avatar = string.Empty;
			if (amf.AssociativeElements.TryGetValue("avatarBundle", out buffer))
				this.avatarBundle = Convert.ToString(buffer);
			else
				this.avatarBundle = string.Empty;
			if (amf.AssociativeElements.TryGetValue("visible", out buffer))
			{
				try
				{
					this.visible = (Optional<JsTreeMethod>)FancyAmf.DeserializeJsTreeMethod((AmfArray)buffer);
				}
				catch (Exception e)
				{
					Logger.AddRecord("["+this.id+"] Contacts.visible: "+e.Message, Logger.LoggerLevel.ERROR);
				}
			}
			if (amf.AssociativeElements.TryGetValue("action", out buffer))
			{
				try
				{
					this.action = (Optional<JsTreeMethod>)FancyAmf.DeserializeJsTreeMethod((AmfArray)buffer);
				}
				catch (Exception e)
				{
					Logger.AddRecord("["+this.id+"] Contacts.action: "+e.Message, Logger.LoggerLevel.ERROR);
				}
			}
			// order is read last and stays 0 when absent, so a contact without it ties with any
			// contact whose order is 0.
			if (amf.AssociativeElements.TryGetValue("order", out buffer))
				this.order = Convert.ToInt32(buffer);
        }
    }
}
