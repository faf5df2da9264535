/*
 * Defines a composite event that passes a work record to handlers, along with a flag saying
 * whether its cooldown is turned off; both are fixed at construction.
 */
using TalriTec.EventModel;
using Zallanex.DataLayer.GeneratedAmf;

namespace Zallanex.DataLayer.Amf
{
    public class WorkUpdatedEvent : CompositeEvent<WorkUpdateEventArgs>
    {
    }

    public class WorkUpdateEventArgs
    {
        public WorkUpdateEventArgs(Works work, bool cooldownDisabled)
        {
            Work = work;
            CooldownDisabled = cooldownDisabled;
        }

        public bool CooldownDisabled { get; private set; }
        public Works Work { get; private set; }
    }
}
