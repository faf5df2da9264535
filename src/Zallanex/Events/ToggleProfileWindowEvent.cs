/*
 * Event whose payload is typed only as object, so any value fits.
 */
namespace Zallanex.Events {
    using TalriTec.EventModel;

    public class ToggleProfileWindowEvent : CompositeEvent<object>
    {
    }
}
