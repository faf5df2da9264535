/*
 * Stores two int dialog ids for persisted calls and messages; both default to 0.
 */
using System;
using TalriTec.FancyAmf;

namespace Zallanex.DataLayer.Persistence
{
    [AmfObject]
    [Serializable]
    public class CallsData
    {
        public int SmsingDialog { get; set; }
        public int CallingDialog {get; set;}
    }
}
