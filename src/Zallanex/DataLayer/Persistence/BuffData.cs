/*
 * Holds a stack size and a double timestamp for a persisted buff; both default to 0.
 */
using System;
using TalriTec.FancyAmf;

namespace Zallanex.DataLayer.Persistence
{
    [AmfObject]
    [Serializable]
    public class BuffData
    {
        public int StackSize { get; set; }
        public double Timestamp { get; set; }
    }
}
