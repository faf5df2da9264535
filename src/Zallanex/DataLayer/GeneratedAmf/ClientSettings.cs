/*
 * Reads the client settings row from an AMF associative array. The constructor calls Deserialize,
 * which copies three version strings and two store URL strings, setting each to empty when its key
 * is absent, and then decodes two script trees. Each tree is decoded in its own try block. A
 * malformed tree, or a value that is not an AmfArray, is written to Logger as an error tagged with
 * the id; that field is left unassigned while the rest of the object is still built.
 */
using System;

using Interlace.Amf;
using TalriTec.FancyAmf;

namespace Zallanex.DataLayer.GeneratedAmf
{
    public class ClientSettings
    {
        public int id; // UID
        public string maxClientVersion;
        public string minContentVersion;
        public string minClientVersion;
        public string urlGooglePlay;
        public string urlItunesStore;
		public Optional<JsTreeMethod> clientUpdateImpact;
		public Optional<JsTreeMethod> contentUpdateImpact;
		
		public ClientSettings(AmfArray amf)
        {
			Deserialize(amf);
        }
		
		public string DisplayName
		{
			get
			{	
				// Shows only the id, because this row has no title, so id 1 gives [1].
				return string.Format("[{0}]",id);
			}
		}

        private void Deserialize(AmfArray amf)
        {
            object buffer;
			
			if (amf.AssociativeElements.TryGetValue("id", out buffer))
				this.id = Convert.ToInt32(buffer);
			// The version strings are stored as given; nothing here parses or compares them.
			if (amf.AssociativeElements.TryGetValue("maxClientVersion", out buffer))
				this.maxClientVersion = Convert.ToString(buffer);
			else
				this.maxClientVersion = string.Empty;
			if (amf.AssociativeElements.TryGetValue("minContentVersion", out buffer))
				this.minContentVersion = Convert.ToString(buffer);
			else
				this.minContentVersion = string.Empty;
			if (amf.AssociativeElements.TryGetValue("minClientVersion", out buffer))
				this.minClientVersion = Convert.ToString(buffer);
			else
				this.minClientVersion = string.Empty;
			if (amf.AssociativeElements.TryGetValue("urlGooglePlay", out buffer))
				this.urlGooglePlay = Convert.ToString(buffer);
			else
				this.urlGooglePlay = string.Empty;
			if (amf.AssociativeElements.TryGetValue("urlItunesStore", out buffer))
				this.urlItunesStore = Convert.ToString(buffer);
			else
				this.urlItunesStore = string.Empty;
			// The cast to AmfArray sits inside the try, so a value of the wrong type is caught and
			// logged like a decoding failure.
			if (amf.AssociativeElements.TryGetValue("clientUpdateImpact", out buffer))
			{
				try
				{
					this.clientUpdateImpact = (Optional<JsTreeMethod>)FancyAmf.DeserializeJsTreeMethod((AmfArray)buffer);
				}
				catch (Exception e)
				{
					Logger.AddRecord("["+this.id+"] ClientSettings.clientUpdateImpact: "+e.Message, Logger.LoggerLevel.ERROR);
				}
			}
			if (amf.AssociativeElements.TryGetValue("contentUpdateImpact", out buffer))
			{
				try
				{
					this.contentUpdateImpact = (Optional<JsTreeMethod>)FancyAmf.DeserializeJsTreeMethod((AmfArray)buffer);
				}
				catch (Exception e)
				{
					Logger.AddRecord("["+this.id+"] ClientSettings.contentUpdateImpact: "+e.Message, Logger.LoggerLevel.ERROR);
				}
			}
        }
    }
}
