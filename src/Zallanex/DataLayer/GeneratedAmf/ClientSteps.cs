/*
 * Reads a labelled step table from an AMF associative array. Deserialize copies id and label and,
 * when the steps key is present, decodes it into a new int-to-int dictionary. Otherwise steps
 * stays null, so callers must check it before reading.
 */
using System.Collections.Generic;
using System;

using Interlace.Amf;
using TalriTec.FancyAmf;

namespace Zallanex.DataLayer.GeneratedAmf
{
    public class ClientSteps
    {
        public int id; // UID
        public string label;
		public Dictionary<int, int> steps;
		
		public ClientSteps(AmfArray amf)
        {
			Deserialize(amf);
        }
		
		public string DisplayName
		{
			get
			{	
				// Shows only the id, for example [4].
				return string.Format("[{0}]",id);
			}
		}

        private void Deserialize(AmfArray amf)
        {
            object buffer;
			
			if (amf.AssociativeElements.TryGetValue("id", out buffer))
				this.id = Convert.ToInt32(buffer);
			if (amf.AssociativeElements.TryGetValue("label", out buffer))
				this.label = Convert.ToString(buffer);
			else
				this.label = string.Empty;
			if (amf.AssociativeElements.TryGetValue("steps", out buffer))
				this.steps = FancyAmf.DeserializeDictionary<int, int>(new Dictionary<int, int>(), (AmfArray)buffer);
        }
    }
}
