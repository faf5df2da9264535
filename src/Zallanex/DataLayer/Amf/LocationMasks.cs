/*
 * Holds a location file name and a map from int keys to MovementMask entries; the constructor sets
 * both to empty values so neither is null right after construction.
 */
using System.Collections.Generic;

namespace Zallanex.DataLayer.Amf
{
    public class LocationMasks
    {
        public string locFileName
        {
            get;
            set;
        }

        public Dictionary<int, MovementMask> Masks
        {
            get;
            set;
        }

        public LocationMasks()
        {
            Masks = new Dictionary<int, MovementMask>();
            locFileName = string.Empty;
        }
    }
}
