/*
 * Plain data holders for a context's settings and file lists; each files dictionary carries an
 * AmfDictionary key that names its source entry.
 */
namespace TalriTec.FancyAmf
{
    using Data;
    using System.Collections.Generic;

    public class ContextConfig
    {
        public string infoPortalUri;
        [AmfDictionary("files")]
        public System.Collections.Generic.Dictionary<string, TalriTec.FancyAmf.Data.File> files;
        public string path;
        public string gameUri;
        public int timezoneOffset;
        public string lang;

        public string DataUri
        {
            get 
            {
                // The parts are joined with no separator, so gameUri "game/" and path "data/" give
                // "game/data/".
                return this.gameUri + this.path;
            }
        }
    }

    public class DataFilesAmf
    {
        [AmfDictionary("files")]
        public Dictionary<string, int> files;
    }
}
