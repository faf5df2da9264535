/*
 * Declares two events with no payload: data ready and scene-trigger data ready.
 */
using TalriTec.EventModel;

namespace Zallanex.Events
{
    public class DataReadyEvent : CompositeEvent
    {
    }

    public class LoadSceneTriggerDataReadyEvent : CompositeEvent
    {
    }
}
