/*
 * Holds the saved flags for one world object; a new instance starts both disabled and hidden.
 */
using System;
using TalriTec.FancyAmf;

namespace Zallanex.DataLayer.Persistence
{
    [AmfObject]
    [Serializable]
    public class IsometricObjectData
    {
        public IsometricObjectData()
        {
            Disabled = true;
            Hidden = true;
        }

        public bool Disabled { get; set; }
        public bool Hidden { get; set; }
    }
}
