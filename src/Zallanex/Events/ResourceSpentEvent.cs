/*
 * Payload of ResourceSpentEvent: which stat was spent, how much, and a Vector3 origin, all
 * settable.
 */
namespace Zallanex.Events
{
    using TalriTec.EventModel;
    using Zallanex.DataLayer.GeneratedAmf;
    using UnityEngine;

    public class ResourceSpentEventArgs
    {
        public Stats Stat { get; set; }
        public int Amount { get; set; }
        public Vector3 Origin { get; set; }
    }

    public class ResourceSpentEvent : CompositeEvent<ResourceSpentEventArgs>
    {
    }
}
