/*
 * Event whose payload is typed only as object, so any value fits.
 */
using TalriTec.EventModel;

namespace Zallanex.Events
{

    public class HideCharacterEvent : CompositeEvent<object>
    { }
}
