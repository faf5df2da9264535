// Stand-in for Interlace's Interlace.Amf.AmfObject (an AMF3 object of a named class; no Interlace; see README).
using System.Collections.Generic;

namespace Interlace.Amf
{
    public class AmfObject
    {
        readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        // Sealed and dynamic members alike, by name.
        public Dictionary<string, object> Properties
        {
            get { return properties; }
        }
    }
}
