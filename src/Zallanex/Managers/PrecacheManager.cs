/*
 * Reads the precache file table from the Resources asset amf/precache.amf and answers whether a
 * path is listed and what its entry holds. If the asset is missing or empty, it logs an error and
 * uses a default Precache.
 */
using TalriTec.Assets;
using TalriTec.FancyAmf;
using UnityEngine;

namespace Zallanex.Managers
{
    public class PrecacheManager {
        private DataLayer.Amf.Precache precache_;

        public PrecacheManager() {
            var amf = Resources.Load<AmfAsset>("amf/precache.amf");
            if (amf != null && amf.Bytes != null && amf.Bytes.Length > 0)
            {
                precache_ = FancyAmf.Deserialize<DataLayer.Amf.Precache>(amf.Bytes);
                System.Log.Info("Loaded {0} precache entries", precache_.Files.Count);
            }
            else
            {
                System.Log.Error("Unable to load precache.amf");
                precache_ = new DataLayer.Amf.Precache();
            }
        }


        public bool IsPrecached(string path)
        {
            return precache_.Files.ContainsKey(path);
        }

        public DataLayer.Amf.PrecacheFile GetFileInfo(string path)
        {
            // Indexes Files directly, so call IsPrecached first for paths that may be absent.
            return precache_.Files[path];
        }
    }
}
