/*
 * Reads one contact action row from an AMF associative array. Deserialize copies id, title and the
 * contact number, then decodes the action and visible script trees, each in its own try block. A
 * failure in one tree is logged with the id and does not stop the other from being read. The
 * Contact reference is not set here and stays null.
 */
using System;

using Interlace.Amf;
using TalriTec.FancyAmf;

namespace Zallanex.DataLayer.GeneratedAmf
{
    public class ContactActions
    {
        public int id; // UID
        public string title;
        public int contact;
		public Optional<JsTreeMethod> action;
		public Optional<JsTreeMethod> visible;
		public Contacts Contact;
		
		public ContactActions(AmfArray amf)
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
			if (amf.AssociativeElements.TryGetValue("contact", out buffer))
				this.contact = Convert.ToInt32(buffer);
			if (amf.AssociativeElements.TryGetValue("action", out buffer))
			{
				try
				{
					this.action = (Optional<JsTreeMethod>)FancyAmf.DeserializeJsTreeMethod((AmfArray)buffer);
				}
				catch (Exception e)
				{
					Logger.AddRecord("["+this.id+"] ContactActions.action: "+e.Message, Logger.LoggerLevel.ERROR);
				}
			}
			// This is read after action, so a logged failure in action still lets visible be
			// decoded.
			if (amf.AssociativeElements.TryGetValue("visible", out buffer))
			{
				try
				{
					this.visible = (Optional<JsTreeMethod>)FancyAmf.DeserializeJsTreeMethod((AmfArray)buffer);
				}
				catch (Exception e)
				{
					Logger.AddRecord("["+this.id+"] ContactActions.visible: "+e.Message, Logger.LoggerLevel.ERROR);
				}
			}
        }
    }
}
