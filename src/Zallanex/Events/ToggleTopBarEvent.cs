/*
 * Event whose payload is a plain bool rather than an argument class.
 */
namespace Zallanex.Events
{
    using TalriTec.EventModel;

    public class ToggleTopBarEvent : CompositeEvent<bool> { }
}
