/*
 * Event carrying a stat code, an amount and an origin Vector3, all assigned after construction
 * through public setters.
 */
using TalriTec.EventModel;
using UnityEngine;

namespace Zallanex.Events
{
    public class LootDroppedEventArgs
    {
        public LootDroppedEventArgs()
        {
        }

        public string StatCode { get; set; }

        public int Amount { get; set; }

        public Vector3 Origin { get; set; }
    }

    public class LootDroppedEvent : CompositeEvent<LootDroppedEventArgs>
    {
    }
}
