/*
 * Declares ShowContactsEvent, an argument-free event type.
 */
namespace Zallanex.Events
{
    using TalriTec.EventModel;

    public class ShowContactsEvent : CompositeEvent { }
}
