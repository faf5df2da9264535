/*
 * Shapes precache.amf: a Files dictionary of PrecacheFile entries, each with a name and a numeric
 * timestamp.
 */
using System.Collections.Generic;
using TalriTec.FancyAmf;

namespace Zallanex.DataLayer.Amf
{
    [AmfObject("precache.amf")]
    public class Precache
    {
        public Precache()
        {
            // Starts empty, so Files is not null on a new instance.
            this.Files = new Dictionary<string, PrecacheFile>();
        }

        [AmfDictionary]
        public Dictionary<string, PrecacheFile> Files { get; set; }
    }

    [AmfObject]
    public class PrecacheFile
    {
        public PrecacheFile()
        {
        }

        public string Name { get; set; }

        public double Timestamp { get; set; }
    }
}
