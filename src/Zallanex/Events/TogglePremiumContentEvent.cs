/*
 * Declares TogglePremiumContentEvent, an event with no argument data.
 */
namespace Zallanex.Events
{
    using TalriTec.EventModel;

    public class TogglePremiumContentEvent : CompositeEvent
    { }
}
