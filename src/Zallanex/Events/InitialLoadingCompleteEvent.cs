/*
 * Event with no payload, built on the non-generic CompositeEvent.
 */
using TalriTec.EventModel;


namespace Zallanex.Events
{

    public class InitialLoadingCompleteEvent : CompositeEvent { }
}
