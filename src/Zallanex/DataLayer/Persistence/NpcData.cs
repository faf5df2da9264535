/*
 * Holds the saved state of one NPC. A new instance starts visible with a null Title until
 * GetNpcData fills it.
 */
using System;
using TalriTec.FancyAmf;

namespace Zallanex.DataLayer.Persistence
{
    [AmfObject]
    [Serializable]
    public class NpcData
    {
        public NpcData()
        {
            Visible = true;
        }

        public bool Visible { get; set; }
        public string Title { get; set; }
    }
}
