/*
 * Event whose payload is the Minigames value itself, without a wrapper.
 */
using TalriTec.EventModel;
using Zallanex.DataLayer.GeneratedAmf;

namespace Zallanex.Events
{
    public class MinigameStartedEvent : CompositeEvent<Minigames>
    { }
}
