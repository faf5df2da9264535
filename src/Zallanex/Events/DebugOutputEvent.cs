/*
 * Event whose payload is a single bool with no wrapper class.
 */
using TalriTec.EventModel;

namespace Zallanex.Events
{

    public class DebugOutputEvent : CompositeEvent<bool>
    { }
}
