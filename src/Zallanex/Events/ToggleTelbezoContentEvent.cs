/*
 * Declares ToggleTelbezoContentEvent, an event with no argument data.
 */
namespace Zallanex.Events
{
    using TalriTec.EventModel;

    public class ToggleTelbezoContentEvent : CompositeEvent
    { }
}
