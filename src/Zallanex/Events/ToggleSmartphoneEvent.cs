/*
 * Declares ToggleSmartphoneEvent, an event with no argument data.
 */
namespace Zallanex.Events
{
    using TalriTec.EventModel;

    public class ToggleSmartphoneEvent : CompositeEvent
    { }
}
