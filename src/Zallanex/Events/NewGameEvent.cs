/*
 * Event with no payload, built on the non-generic CompositeEvent.
 */
using TalriTec.EventModel;
using Zallanex.Infrastructure;

namespace Zallanex.Events
{
    public class NewGameEvent : CompositeEvent
    {

    }
}
